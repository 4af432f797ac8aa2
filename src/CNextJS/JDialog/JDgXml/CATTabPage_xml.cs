/*
 * Renders a tab container. For each child page it appends the rendered page, followed by a Title
 * node that pairs the page name with its tab title. Selection refreshes are then logged as Event
 * nodes carrying the current selection.
 */
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATTabPage_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATTabPage tab = (CATTabPage)iDialog;
			CATXMLNode node = base.get(iDialog, iRenderer);
			Enumeration children = tab.getChildren();
			CATDialog child;
			CATXMLNode title;
			while (children.hasMoreElements())
			{
				child = (CATDialog)children.nextElement();
				node.addNode(CATXMLRenderer.render(child, iRenderer));
				// Each Title node directly follows its page's node, so page and title nodes
				// alternate in child order.
				title = new CATXMLNode("Title");
				title.setAttr("Name", child.getName());
				title.setAttr("NLS", tab.getTabTitle(child.getName()));
				node.addNode(title);
			}
			tab.addCallback(CATPrivate._refreshSelection, this, "onSelectionChanged", iRenderer);
			return node;
		}
		public virtual void onSelectionChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATTabPage tab = (CATTabPage)iDialog;
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", tab.getPath());
			node.setAttr("Selection", tab.getSelection());
			((CATXMLRenderer)iData).logMessage(node);
		}
	}
}
