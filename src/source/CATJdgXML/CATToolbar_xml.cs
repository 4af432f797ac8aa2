/*
 * Renders a toolbar as an XML node with one Item child for each top-level item of its model.
 * process turns a client message that names an item into an activation of that item.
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
public class CATToolbar_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATToolbar toolbar = (CATToolbar)iDialog;

        CATXMLNode toolbarNode = base.get(iDialog, iRenderer);

        // A null menu ID and a null context ask the model for its top-level items. Each element is
        // an item ID string, which is also used to look up the item's label and icon.
        Enumeration enumItems = toolbar.getModel().getItems((String)null, null);
        while (enumItems.hasMoreElements())
        {
            String itemAsString = (String) enumItems.nextElement();
            CATXMLNode	itemNode = new CATXMLNode("Item");
            itemNode.setAttr ("Item",  itemAsString);
            itemNode.setAttr ("Label", toolbar.getModel().getItemLabel(itemAsString, null));
            itemNode.setAttr ("Image", toolbar.getModel().getItemIcon(itemAsString, null));

            // Add item to toolbar node
            toolbarNode.addNode(itemNode);
        }

        return toolbarNode;
    }

    /// <summary>
    /// A message without an Item attribute activates the empty item ID.
    /// </summary>
    public override void process(CATNotificationList iNotifications,CATDialog iDialog,CATXMLNode iMessage,CATXMLRenderer iRenderer)
    {
        // Default values
        String item = iMessage.getAttr("Item", "");

        ((CATToolbar) iDialog)._internalActivate(iNotifications, item);
    }
}
}
