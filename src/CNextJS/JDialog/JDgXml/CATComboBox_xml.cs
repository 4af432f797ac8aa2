/*
 * Renders a combo box with a listener flag and its items as Item children, then keeps the client
 * in step through two callbacks. Selection refreshes log the new selection. Content refreshes log
 * the whole item list again under Modify="Items". Incoming messages select the value named in
 * their Selection attribute.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATComboBox_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATComboBox combo = (CATComboBox)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			node.setAttr("HasComboBoxListeners", !combo.hasCallback(combo.getComboActivatedNotification()) ? "false" : "true");
			// Items are written in enumeration order, each titled with its ToString() text. An
			// empty combo yields a node with no Item children.
			Enumeration items = combo.getItems();
			CATXMLNode item;
			while (items.hasMoreElements())
			{
				item = new CATXMLNode("Item");
				item.setAttr("Title", items.nextElement().ToString());
				node.addNode(item);
			}
			combo.addCallback(CATPrivate._refreshSelection, this, "onSelectionChanged", iRenderer);
			combo.addCallback(CATPrivate._refreshContent, this, "onContentChanged", iRenderer);
			return node;
		}
		public virtual void onSelectionChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			node.setAttr("Selection", ((CATComboBox)iDialog).getSelection());
			((CATXMLRenderer)iData).logMessage(node);
		}
		public virtual void onContentChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATComboBox combo = (CATComboBox)iDialog;
			Enumeration items = combo.getItems();
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			// Every content refresh resends the full item list, not only the items that changed.
			node.setAttr("Modify", "Items");
			CATXMLNode item;
			while (items.hasMoreElements())
			{
				item = new CATXMLNode("Item");
				item.setAttr("Title", items.nextElement().ToString());
				node.addNode(item);
			}
			((CATXMLRenderer)iData).logMessage(node);
		}
		/// <summary>
		/// The Selection attribute is read with "" as the fallback value passed to getAttr.
		/// </summary>
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			((CATComboBox)iDialog)._internalSetSelection(iNotifications, iMessage.getAttr("Selection", ""));
		}
	}
}
