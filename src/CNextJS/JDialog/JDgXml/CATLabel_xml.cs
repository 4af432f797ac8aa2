/*
 * Renders a label and logs each title refresh as an Event with the label's path and current title.
 * The event goes through the renderer given as callback data. Incoming messages are handled by the
 * inherited process.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATLabel_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATLabel label = (CATLabel)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			label.addCallback(CATPrivate._refreshTitle, this, "onTitleChanged", iRenderer);
			return node;
		}
		public virtual void onTitleChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATLabel label = (CATLabel)iDialog;
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", label.getPath());
			node.setAttr("Title", label.getTitle());
			((CATXMLRenderer)iData).logMessage(node);
		}
	}
}
