/*
 * Mirrors a tree widget to an XML client. get emits the widget node with a Create event that holds
 * the currently expanded part of the tree, which renderTree walks recursively from the root key.
 * The registered callbacks log Refresh and Selection events through the renderer passed as
 * callback data. process dispatches client messages on their Type attribute to selection, popup
 * menu, command and expand handling. The expand case answers with an Expand event that lists one
 * level of children.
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
public class CATTree_xml : CATXMLWidgetRenderer
{
    public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
    {
        CATTree theTree = (CATTree) iDialog;

        // register the callback for the widget refresh
        theTree.addCallback(CATPrivate._refreshTree, this, "onModelChanged", iRenderer);
        theTree.addCallback (theTree.getSelectionNotification(), this, "onSelection", iRenderer);

        CATXMLNode widgetNode = base.get(iDialog, iRenderer);

		if(theTree.hasCallback( theTree.getSelectionNotification() ))
        {
            widgetNode.setAttr("HasCallbackOnSelect", "true");
        }
        if (theTree.hasMenu())
        {
            widgetNode.setAttr("HasPopup", "true");
        }

		// HasPopup is repeated on the Create event. The event always carries DisplayRoot as true
		// or false and, through renderTree, the visible nodes.
		CATXMLNode eventNode = new CATXMLNode("Event");
		eventNode.setAttr ("Source", theTree.getPath());
		eventNode.setAttr ("Type", "Create");

		if(theTree.hasMenu())
		{
			eventNode.setAttr ("HasPopup", "true");
		}
		if(theTree.getDisplayRoot())
		{
			eventNode.setAttr ("DisplayRoot", "true");
		}
		else
		{
			eventNode.setAttr ("DisplayRoot", "false");
		}

        // The walk starts from a one-element key path that holds the model's root key.
        this.renderTree(theTree, new String[1] {theTree.getKeyPathModel().getRootKey(theTree)}, eventNode);

		widgetNode.addNode(eventNode);

        return widgetNode;
    }
    /// <summary>
    /// Appends one Node or Leaf element for iKeyPath to iRc. The children of an expanded,
    /// expandable node are appended to that element first, so the XML nests like the tree. A null
    /// node info drops the node and its whole subtree. Example: root R, expanded, with children A
    /// and B gives the paths [R,A] and then [R,B]; both are rendered before R's element is added to
    /// iRc.
    /// </summary>
    private void renderTree(CATTree iTree, String[] iKeyPath, CATXMLNode iRc)
    {
        bool expand = iTree.isKeyPathExpanded(iKeyPath);
        CATTreeNodeInfo info = iTree.getKeyPathModel().getNodeInfo(iTree, iKeyPath, expand);

        if (info == null)
        {
            return;
        }

        CATXMLNode node = new CATXMLNode(info.isExpandable() ? "Node" : "Leaf");
        node.setAttr("Label", info.getLabel());
        node.setAttr("Icon" , info.getIcon ());
        // Key holds only the last segment of the key path.
        node.setAttr("Key"  , iKeyPath[iKeyPath.Length-1]);

        if(info.isExpandable())
        {
            if (expand)
            {
                String[] childrenKeys = info.getChildrenKeys();
                if (childrenKeys != null)
                {
                    // A single array, one element longer than the parent path, is shared by all
                    // the children, with its last slot overwritten for each child. Each deeper
                    // call allocates its own array, so siblings do not disturb each other.
                    String[] keyPath = new String[iKeyPath.Length + 1];
                    java.lang.System.arraycopy(iKeyPath, 0, keyPath, 0, iKeyPath.Length);
                    for(int i=0; i<childrenKeys.Length; i++)
                    {
                        keyPath[keyPath.Length - 1] = childrenKeys[i];
                        renderTree(iTree, keyPath, node);
                    }
                }
            }
        }

        iRc.addNode(node);
    }

    public virtual void onModelChanged(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
        CATXMLNode eventNode = new CATXMLNode("Event");
        eventNode.setAttr ("Source", iDialog.getPath());
        eventNode.setAttr ("Type", "Refresh");
        CATXMLRenderer xmlrenderer = (CATXMLRenderer)iData;
        xmlrenderer.logMessage( eventNode );
    }
    public virtual void onSelection(CATDialog iDialog,CATNotification iNotification,System.Object iData)
    {
        CATTree theTree = (CATTree) iDialog;

        CATXMLNode eventNode = new CATXMLNode("Event");
        eventNode.setAttr("Source", iDialog.getPath());
        eventNode.setAttr("Type", "Selection");
        eventNode.setAttr("Selection", theTree.getSelectedKey());
        CATXMLRenderer xmlrenderer = (CATXMLRenderer)iData;
        xmlrenderer.logMessage( eventNode );
    }

    /// <summary>
    /// A missing Type, or any value other than the four named ones, is treated as an expand
    /// request. A missing Node attribute defaults to the key "0".
    /// </summary>
    public override void process(CATNotificationList iNotifications,CATDialog iDialog,CATXMLNode iMessage,CATXMLRenderer iRenderer)
    {
        CATTree theTree = (CATTree) iDialog;

        String messageType = iMessage.getAttr("Type", "");
        if(messageType.Equals("SingleSelect"))
        {
            String keyPath = iMessage.getAttr("Node", "0");
            theTree._internalSetSelectedKey(iNotifications, keyPath);
        }
        else if(messageType.Equals("MultiSelect"))
		{
            String keyPath = iMessage.getAttr("Node", "0");
			// MultiSelect passes the single Node key as a one-element array.
			theTree._internalSetSelectedKeys(iNotifications, new String[1] {keyPath});
        }
        else if(messageType.Equals("Popup"))
        {
            String keyPath = iMessage.getAttr("Node", "0");
            CATMenuModel menu = theTree.getMenu(keyPath);

            CATXMLNode eventNode = new CATXMLNode("Event");
            eventNode.setAttr("Source", theTree.getPath());

            eventNode.setAttr("Node", iMessage.getAttr("Node", "0"));
            eventNode.setAttr("Type", "DisplayPopup");

            // A null menu ID renders the node's whole menu from its top level, with the node key
            // passed as the model context.
            eventNode.addNode(CATXMLMenuModelHelper.renderMenu(menu, null, keyPath));

            if(eventNode != null)
            {
                iRenderer.logMessage(eventNode);
            }
        }
        else if(messageType.Equals("Command"))
        {
            String node = iMessage.getAttr("Node", "0");
            String id = iMessage.getAttr("ID", null);

            // Without an ID, the first plain item of the node's menu, found depth first, is fired.
            // If the menu has no such item, nothing is fired.
            if(id == null)
            {
                CATMenuModel menu = theTree.getMenu(node);
                id = CATXMLMenuModelHelper.findFirstItem(menu, null, node);
                if(id == null)
                {
                    return;
                }
            }

            theTree._internalFireCommand(node, id);
        }
        else
        {
            String keyPath = iMessage.getAttr("Node", "0");
            theTree._internalExpand(iNotifications, keyPath);

            // The expanded node is looked up by its key alone, as a one-element path, and its info
            // is expected to be non-null.
            CATTreeNodeInfo info = theTree.getKeyPathModel().getNodeInfo(theTree, new String[1] {keyPath}, true);

            CATXMLNode eventNode = new CATXMLNode("Event");
            eventNode.setAttr ("Source", iDialog.getPath());
            eventNode.setAttr("Type", "Expand");
            eventNode.setAttr("Key", keyPath);

            String[] childKeys = info.getChildrenKeys();
            if (childKeys != null)
            {
                for(int i=0; i<childKeys.Length; i++)
                {
                    // Each child is fetched with expand set to false and emitted without
                    // grandchildren, so the client receives exactly one new level.
                    CATTreeNodeInfo nodeInfo = theTree.getKeyPathModel().getNodeInfo(theTree, new String[1] {childKeys[i]}, false);

                    CATXMLNode node = new CATXMLNode(nodeInfo.isExpandable() ? "Node" : "Leaf");
                    node.setAttr("Label", nodeInfo.getLabel());
                    node.setAttr("Icon" , nodeInfo.getIcon ());
                    node.setAttr("Key"  , childKeys[i]);

                    eventNode.addNode(node);
                }
            }

            iRenderer.logMessage(eventNode);
        }
    }
}
}
