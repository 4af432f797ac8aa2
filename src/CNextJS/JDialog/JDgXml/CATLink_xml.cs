/*
 * Renders a link and logs image refreshes as Event nodes carrying the new Image value. Any
 * incoming message becomes a navigation on the link, without reading the message's attributes.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATLink_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATLink link = (CATLink)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			// Only image refreshes are observed here, so title or other changes to the link are
			// not reported by this renderer.
			link.addCallback(CATPrivate._refreshImage, this, "onImageChanged", iRenderer);
			return node;
		}
		public override void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
			((CATLink)iDialog)._internalNavigate(iNotifications);
		}
		public virtual void onImageChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATLink link = (CATLink)iDialog;
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", link.getPath());
			node.setAttr("Image", link.getImage());
			((CATXMLRenderer)iData).logMessage(node);
		}
	}
}
