/*
 * Renders a dialog box with its children and reports three kinds of change. Style and title
 * refreshes both go to onChanged, which logs the title and numeric style together. Button-area
 * refreshes log the OK, Apply and Cancel buttons as Change children. Incoming messages carry a
 * Type that selects which button click to simulate or whether to request destruction.
 */
using System;
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATDialogBox_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATXMLNode node = base.get(iDialog, iRenderer);
			Enumeration children = iDialog.getChildren();
			while (children.hasMoreElements())
			{
				node.addNode(CATXMLRenderer.render((CATDialog)children.nextElement(), iRenderer));
			}
			// Both registrations target the same handler, so a change to either the style or the
			// title resends both values.
			iDialog.addCallback(CATPrivate._refreshStyle, this, "onChanged", iRenderer);
			iDialog.addCallback(CATPrivate._refreshTitle, this, "onChanged", iRenderer);
			iDialog.addCallback(CATPrivate._refreshButtonArea, this, "onButtonAreaChanged", iRenderer);
			return node;
		}
		public virtual void onChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			node.setAttr("Title", ((CATDialogBox)iDialog).getTitle());
			// The integer style is boxed in java.lang.Integer to get its decimal text.
			node.setAttr("Style", new java.lang.Integer(((CATDialogBox)iDialog).getStyle()).ToString());
			((CATXMLRenderer)iData).logMessage(node);
		}
		/// <summary>
		/// Appends three Change nodes in the fixed order OK, Apply, Cancel. Each has Name, its
		/// current Title, and Enable as "true" or "false".
		/// </summary>
		public virtual void onButtonAreaChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			CATXMLNode buttonok = new CATXMLNode("Change");
			buttonok.setAttr("Name", "OK");
			buttonok.setAttr("Title", ((CATDialogBox)iDialog).getOKTitle());
			buttonok.setAttr("Enable", !((CATDialogBox)iDialog).getOKEnable() ? "false" : "true");
			CATXMLNode buttonapply = new CATXMLNode("Change");
			buttonapply.setAttr("Name", "Apply");
			buttonapply.setAttr("Title", ((CATDialogBox)iDialog).getAPPLYTitle());
			buttonapply.setAttr("Enable", !((CATDialogBox)iDialog).getAPPLYEnable() ? "false" : "true");
			CATXMLNode buttoncancel = new CATXMLNode("Change");
			buttoncancel.setAttr("Name", "Cancel");
			buttoncancel.setAttr("Title", ((CATDialogBox)iDialog).getCANCELTitle());
			buttoncancel.setAttr("Enable", !((CATDialogBox)iDialog).getCANCELEnable() ? "false" : "true");
			node.addNode(buttonok);
			node.addNode(buttonapply);
			node.addNode(buttoncancel);
			((CATXMLRenderer)iData).logMessage(node);
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			// The == operator on System.String compares by value. A Type matching none of the five
			// names, including the "" fallback, runs no branch, and the message has no effect.
			System.String type = iMessage.getAttr("Type", "");
			CATDialogBox dialogbox = (CATDialogBox)iDialog;
			if (type == "OK")
			{
				dialogbox._internalClickOK(iNotifications);
			}
			else if (type == "CANCEL")
			{
				// The CANCEL branch fires close before cancel, while the CLOSE branch runs the
				// same pair in the opposite order. Keep each order when editing, because the
				// notifications are added to iNotifications in that sequence.
				dialogbox._internalClickCLOSE(iNotifications);
				dialogbox._internalClickCANCEL(iNotifications);
			}
			else if (type == "APPLY")
			{
				dialogbox._internalClickAPPLY(iNotifications);
			}
			else if (type == "CLOSE")
			{
				dialogbox._internalClickCANCEL(iNotifications);
				dialogbox._internalClickCLOSE(iNotifications);
			}
			else if (type == "InternalCLOSE")
			{
				// InternalCLOSE sends no button notifications and only requests destruction of the
				// box.
				dialogbox.requestDestruction();
			}
		}
	}
}
