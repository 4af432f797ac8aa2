/*
 * Renders a document manager with its rendered children. Incoming messages are forwarded to its
 * activation with their Command and Document attributes, each defaulting to "".
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATDocumentManager_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATDocumentManager dm = (CATDocumentManager)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			Enumeration children = dm.getChildren();
			CATDialog child;
			// The null check lets a manager whose getChildren returns null produce a node without
			// children.
			while (children != null && children.hasMoreElements())
			{
				child = (CATDialog)children.nextElement();
				// Title is set on the manager's own node once per child, so each child overwrites
				// the previous value. The last child's NLS title remains, read with its name as
				// the default argument.
				node.setAttr("Title", child.getNLS("Title", child.getName()));
				node.addNode(CATXMLRenderer.render(child, iRenderer));
			}
			return node;
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			CATDocumentManager dm = (CATDocumentManager)iDialog;
			dm._internalDoActivate(true, iMessage.getAttr("Command", ""), iMessage.getAttr("Document", ""));
		}
	}
}
