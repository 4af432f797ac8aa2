/*
 * Serializes a browser widget into an XML node that carries either its URL or its command path. It
 * also embeds the rendered children and subscribes to URL refreshes. Each refresh logs an Event
 * node through the renderer passed as callback data, with the same URL or Command attribute.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATBrowser_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATBrowser browser = (CATBrowser)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			setURL(browser, node);
			Enumeration children = browser.getChildren();
			while (children.hasMoreElements())
			{
				node.addNode(CATXMLRenderer.render((CATDialog)children.nextElement(), iRenderer));
			}
			browser.addCallback(CATPrivate._refreshUrl, this, "onURLChanged", iRenderer);
			return node;
		}
		public virtual void onURLChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATBrowser browser = (CATBrowser)iDialog;
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", browser.getPath());
			setURL(browser, node);
			((CATXMLRenderer)iData).logMessage(node);
		}
		/// <summary>
		/// When a URL is set it is written as URL. Otherwise Command receives the path of the
		/// browser's command. Each node built here therefore carries exactly one of the two
		/// attributes.
		/// </summary>
		private void setURL(CATBrowser iBrowser, CATXMLNode oNode)
		{
			if (iBrowser.getURL() != null)
			{
				oNode.setAttr("URL", iBrowser.getURL());
			}
			else
			{
				oNode.setAttr("Command", iBrowser.getCommand().getPath());
			}
		}
	}
}
