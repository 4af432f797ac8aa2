/*
 * Renders a table as a compact XML block built by getListContent: the row window, counts, column
 * headers, selected keys, an optional toolbar and the cells of the windowed rows. get creates a
 * second CATTable_xml that stores the renderer in _renderer and receives the content and model
 * refresh callbacks. Each refresh logs an Event whose UpdateRegion is rebuilt from row 0.
 */
using System;
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATTable_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			// The callbacks are registered on this fresh instance, not on the one running get, so
			// _renderer must be set on it for onContentChanged to log anything.
			CATTable_xml table_xml = new CATTable_xml();
			CATTable table = (CATTable)iDialog;
			CATKeyTableModel model = table.getKeyModel();
			table_xml._renderer = iRenderer;
			CATXMLNode node = base.get(iDialog, iRenderer);
			// Without a key model no content is written. The model-refresh callback below is still
			// registered, and its handler attaches to whichever model exists when it runs.
			if (model != null)
			{
				model.addCallback(CATPrivate._refreshContent, table_xml, "onContentChanged", table);
				getListContent(table, node, 0);
			}
			table.addCallback(CATPrivate._refreshModel, table_xml, "onContentChanged", table);
			// Both selection notifications set the same HasCallbacks flag, while cell actions get
			// HasActionCallbacks.
			if (table.hasCallback(table.getCellSelectNotification()))
				node.setAttr("HasCallbacks", "true");
			if (table.hasCallback(table.getRowSelectNotification()))
				node.setAttr("HasCallbacks", "true");
			if (table.hasCallback(table.getCellActionNotification()))
				node.setAttr("HasActionCallbacks", "true");
			return node;
		}
		/// <summary>
		/// Writes F and L for the row window, B for an optional toolbar, D for the key count, M for
		/// the column count, T for the headers and S for the selected keys, then one R per row in
		/// [F, L). The window starts 25 rows before iLine when that stays above 0 and spans at most
		/// 75 rows. For example, iLine 100 with 500 keys gives F 75 and L 150, and iLine 0 gives L
		/// as the smaller of 75 and the key count.
		/// </summary>
		private void getListContent(CATTable iTable, CATXMLNode iNode, int iLine)
		{
			CATKeyTableModel model = iTable.getKeyModel();
			// The model is activated with the table's session before any key or cell is read.
			model.activate(iTable.getSession());
			CATMenuModel menubar = iTable.getToolbar();
			// All keys are fetched, although only the rows inside the window are emitted as cells.
			System.String[] keys = new System.String[model.getKeyCount()];
			model.getKeys(0, keys);
			int first = iLine, last = iLine;
			if (first - 25 > 0)
				first -= 25;
			if (first + 75 < keys.Length)
				last = first + 75;
			else
				last = keys.Length;
			CATXMLNode first_node = new CATXMLNode("F");
			first_node.setContent(java.lang.Integer.toString(first));
			iNode.addNode(first_node);
			CATXMLNode last_node = new CATXMLNode("L");
			last_node.setContent(java.lang.Integer.toString(last));
			iNode.addNode(last_node);
			if (menubar != null)
			{
				CATXMLNode bars = new CATXMLNode("B");
				Enumeration items = menubar.getItems(null, iTable);
				System.String id;
				System.String content;
				// Each toolbar item becomes an X node whose Y attribute holds the item's label.
				// The item ids themselves are not written.
				while (items.hasMoreElements())
				{
					id = items.nextElement().ToString();
					content = menubar.getItemLabel(id, iTable);
					CATXMLNode bar = new CATXMLNode("X");
					bar.setAttr("Y", content);
					bars.addNode(bar);
				}
				iNode.addNode(bars);
			}
			CATXMLNode rows = new CATXMLNode("D");
			rows.setContent(java.lang.Integer.toString(keys.Length));
			iNode.addNode(rows);
			CATXMLNode cols = new CATXMLNode("M");
			cols.setContent(java.lang.Integer.toString(model.getColumnCount()));
			iNode.addNode(cols);
			CATXMLNode titles = new CATXMLNode("T");
			iNode.addNode(titles);
			for (int i = 0; i < model.getColumnCount(); i++)
			{
				CATXMLNode col = new CATXMLNode("C");
				col.setAttr("V", model.getColumnTitle(i));
				col.setAttr("S", !model.isColumnSortable(i) ? "0" : "1");
				// The same last-sort direction is written as O on every column header, not only on
				// the sorted column.
				if (iTable.getLastSort() != null)
					col.setAttr("O", !iTable.getLastSort()._ascending ? "0" : "1");
				titles.addNode(col);
			}
			CATXMLNode selected = new CATXMLNode("S");
			System.String select = CATXMLUtilities.encodeIDArray(iTable.getSelectedKeys());
			// A ";" is appended after the encoded keys, even when no key is selected.
			selected.setContent(select + ";");
			iNode.addNode(selected);
			for (int i = first; i < last; i++)
			{
				CATXMLNode row = new CATXMLNode("R");
				iNode.addNode(row);
				for (int j = 0; j < model.getColumnCount(); j++)
				{
					CATXMLNode col = new CATXMLNode("C");
					row.addNode(col);
					col.setAttr("V", model.getCell(keys[i], j));
					col.setAttr("K", keys[i]);
					int type = model.getType(keys[i], j);
					if ((type & 16) != 0)
						col.setAttr("E", "true");
					if ((type & 1) != 0)
						col.setAttr("I", model.getImage(keys[i], j));
					else if ((type & 2) != 0)
						col.setAttr("C", !model.getState(keys[i], j) ? "false" : "true");
					else if ((type & 8) != 0)
						col.setAttr("R", !model.getState(keys[i], j) ? "false" : "true");
					else if ((type & 32) != 0)
						col.setAttr("S", model.get3State(keys[i], j));
					else if ((type & 4) != 0)
						col.setAttr("L", model.getLink(keys[i], j));
				}
			}
		}
		/// <summary>
		/// Set only on the instance created inside get, and read by onContentChanged to log
		/// updates.
		/// </summary>
		private CATXMLRenderer _renderer;
		/// <summary>
		/// Wraps fresh content in an UpdateRegion under an Event. Because the content is built from
		/// row 0, it always covers F 0 up to at most L 75.
		/// </summary>
		private CATXMLNode renderTableContent(CATTable table)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", table.getPath());
			if (table.hasCallback(table.getCellSelectNotification()))
				node.setAttr("HasCallbacks", "true");
			CATXMLNode content = new CATXMLNode("UpdateRegion");
			getListContent(table, content, 0);
			node.addNode(content);
			return node;
		}
		/// <summary>
		/// iData is the table passed at registration. The handler registers again on the current
		/// key model each time, so after a model swap the new model's content refreshes also reach
		/// it.
		/// </summary>
		public virtual void onContentChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATTable table = (CATTable)iData;
			if (table.getKeyModel() != null)
				table.getKeyModel().addCallback(CATPrivate._refreshContent, this, "onContentChanged", table);
			_renderer.logMessage((this.renderTableContent(table)));
		}
	}
}
