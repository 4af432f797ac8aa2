/*
 * Renders a button with a flag telling whether anything listens to its activation, and logs title
 * refreshes as Event nodes. Any incoming message for the button becomes an activation, whatever
 * the message contains.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATButton_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATButton button = (CATButton)iDialog;
			CATXMLNode node = base.get(button, iRenderer);
			// The flag reflects the callbacks registered at render time only, as "true" or
			// "false".
			node.setAttr("HasButtonListeners", !button.hasCallback(button.getButtonActivatedNotification()) ? "false" : "true");
			button.addCallback(CATPrivate._refreshTitle, this, "onTitleChanged", iRenderer);
			return node;
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			((CATButton)iDialog)._internalActivate(iNotifications);
		}
		public virtual void onTitleChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			node.setAttr("Title", ((CATButton)iDialog).getTitle());
			((CATXMLRenderer)iData).logMessage(node);
		}
	}
}
