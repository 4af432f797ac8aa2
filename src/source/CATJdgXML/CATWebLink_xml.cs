/*
 * Renders a web link as an XML node and subscribes onTitleChanged to its title refresh. That
 * handler logs an Event with the current title, plus the image when there is one.
 */
using System;
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using java.util;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjdialog.catjdgtheme;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATWebLink_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATWebLink link = (CATWebLink)iDialog;

        CATXMLNode linkNode = base.get(iDialog, iRenderer);

        // register the callback for the widget refresh
        link.addCallback(CATPrivate._refreshTitle, this, "onTitleChanged", iRenderer);

        return linkNode;
    }

    public virtual void onTitleChanged(CATDialog iDialog, CATNotification iNotification, System.Object iData)
    {
        // Title and image are read through the CATLabel type.
        CATLabel textField = (CATLabel)iDialog;

        CATXMLNode	eventNode = new CATXMLNode("Event");
        eventNode.setAttr ("Source", iDialog.getPath());

        eventNode.setAttr ("Title", textField.getTitle());

        // The Image attribute is added only when the image is not the empty string.
        if( textField.getImage() != "" )
        {
            eventNode.setAttr ("Image", textField.getImage());
        }

        CATXMLRenderer xmlrenderer = (CATXMLRenderer)iData;
        xmlrenderer.logMessage( eventNode );
    }
}
}
