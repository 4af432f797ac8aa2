/*
 * Renders a dialog frame as a node that holds its rendered children. Any message processed for the
 * frame requests its destruction, whatever the message contains. No callbacks are registered here,
 * so later changes to the frame are not logged by this renderer.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATDialogFrame_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATXMLNode node = base.get(iDialog, iRenderer);
			Enumeration children = iDialog.getChildren();
			while (children.hasMoreElements())
			{
				node.addNode(CATXMLRenderer.render((CATDialog)children.nextElement(), iRenderer));
			}
			return node;
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			CATDialogFrame dialogframe = (CATDialogFrame)iDialog;
			dialogframe.requestDestruction();
		}
	}
}
