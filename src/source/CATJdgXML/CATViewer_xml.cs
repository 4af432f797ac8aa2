/*
 * Renders a viewer widget as an XML node. When its URL refresh notification fires, it logs an
 * Event through the renderer passed as callback data, listing the viewer's current documents as
 * Document children.
 */
using System;
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using java.util;
using com.quavanex.catjdialog.catjdgxml;
using cathtml2     = com.quavanex.catjdialog.catjdgxml.cathtml;
using com.quavanex.catjdialog.catjdgtheme;
using catjdgthtml2 = com.quavanex.catjdialog.catjdgtheme.cathtml;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATViewer_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATViewer viewer = (CATViewer)iDialog;

        CATXMLNode viewerNode = base.get(iDialog, iRenderer);

        // register the callback for the widget refresh
        viewer.addCallback(CATPrivate._refreshUrl, this, "onURLChanged", iRenderer);

        return viewerNode;
    }

    public virtual void onURLChanged(CATDialog iDialog, CATNotification iNotification, System.Object iData)
    {
        CATViewer viewer = (CATViewer)iDialog;

        CATXMLNode	eventNode = new CATXMLNode("Event");
        eventNode.setAttr ("Source", viewer.getPath());

        // getDocuments is expected to return an array; an empty one yields an Event with no
        // Document children. The Event carries only Source and no Type attribute.
        String[] urls = viewer.getDocuments();
        for(int i=0; i<urls.Length; i++)
        {
            CATXMLNode urlNode = new CATXMLNode("Document");
            urlNode.setAttr ("URL", urls[i]);
            eventNode.addNode(urlNode);
        }

        CATXMLRenderer xmlrenderer = (CATXMLRenderer)iData;
        xmlrenderer.logMessage( eventNode );
    }
}
}
