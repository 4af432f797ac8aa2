/*
 * Renders a radio button with a HasListeners flag and mirrors its state in both directions. State
 * refreshes log an Event with State "true" or "false". Incoming messages set the state by
 * comparing their State attribute with "true".
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATRadioButton_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATRadioButton radiobutton = (CATRadioButton)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			// The flag is computed once, from the state-changed callbacks registered at render
			// time.
			node.setAttr("HasListeners", !radiobutton.hasCallback(radiobutton.getStateChangedNotification()) ? "false" : "true");
			radiobutton.addCallback(CATPrivate._refreshState, this, "onStateChanged", iRenderer);
			return node;
		}
		public virtual void onStateChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			node.setAttr("State", !((CATRadioButton)iDialog).getState() ? "false" : "true");
			((CATXMLRenderer)iData).logMessage(node);
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			((CATRadioButton)iDialog)._internalSetState(iNotifications, iMessage.attrIs("State", "true"));
		}
	}
}
