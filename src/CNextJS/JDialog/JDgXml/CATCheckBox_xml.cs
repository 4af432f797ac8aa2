/*
 * Renders a check box with a HasListeners flag and mirrors its state in both directions. State
 * refreshes are logged as Event nodes with State "true" or "false". Incoming messages set the
 * state from their State attribute.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATCheckBox_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATCheckBox checkbox = (CATCheckBox)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			node.setAttr("HasListeners", !checkbox.hasCallback(checkbox.getStateChangedNotification()) ? "false" : "true");
			checkbox.addCallback(CATPrivate._refreshState, this, "onStateChanged", iRenderer);
			return node;
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			((CATCheckBox)iDialog)._internalSetState(iNotifications, iMessage.attrIs("State", "true"));
		}
		public virtual void onStateChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			node.setAttr("State", !((CATCheckBox)iDialog).getState() ? "false" : "true");
			((CATXMLRenderer)iData).logMessage(node);
		}
	}
}
