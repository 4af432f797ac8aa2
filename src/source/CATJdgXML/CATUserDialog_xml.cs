/*
 * Renders a user dialog as an XML node named after the CATUserDialog class name, holding each
 * child as rendered through CATXMLRenderer. It also subscribes handlers named onDestroy and
 * onNewChild to the dialog's destroy and new-child notifications.
 */
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using java.util;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjdialog.catjdgtheme;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
public class CATUserDialog_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        // base.get is not called here, so the node carries only the Name attribute and the
        // rendered children.
        CATXMLNode userDialogNode = new CATXMLNode( Class.FromType(typeof( CATUserDialog )).getName() );
		userDialogNode.setAttr ("Name", iDialog.getName());

        Enumeration e = iDialog.getChildren();
        while( e.hasMoreElements() )
        {
            CATDialog child    = (CATDialog) e.nextElement();
            CATXMLNode childNode = CATXMLRenderer.render(child, iRenderer);
            userDialogNode.addNode( childNode );
        }

        iDialog.addCallback(iDialog.getDestroyNotification(),  this, "onDestroy",  iRenderer);
        iDialog.addCallback(iDialog.getNewChildNotification(), this, "onNewChild", iRenderer);

        return userDialogNode;
    }
}
}
