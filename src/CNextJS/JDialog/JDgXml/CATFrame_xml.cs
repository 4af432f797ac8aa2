/*
 * Renders a layout frame: its name, an optional default button name, its rendered children, and
 * the grid data built by renderLayout. onLayoutChanged reuses renderLayout, so a layout refresh
 * logs an Event carrying the same GC, Column and Row nodes as the first render.
 */
using System;
using com.quavanex.catjsystem;
using java.io;
using java.util.zip;
using java.util;
namespace com.quavanex.catjdialog.catjdgxml
{
	public class CATFrame_xml : CATXMLWidgetRenderer
	{
		public override CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATXMLNode node = base.get(iDialog, iRenderer);
			CATFrame frame = (CATFrame)iDialog;
			frame.addCallback(CATPrivate._refreshLayout, this, "onLayoutChanged", iRenderer);
			node.setAttr("Name", iDialog.getName());
			if (frame.getDefaultButton() != null)
			{
				node.setAttr("DefaultButton", frame.getDefaultButton().getName());
			}
			Enumeration children = frame.getChildren();
			CATDialog child;
			while (children != null && children.hasMoreElements())
			{
				child = (CATDialog)children.nextElement();
				node.addNode(CATXMLRenderer.render(child, iRenderer));
			}
			renderLayout(frame, node);
			return node;
		}
		/// <summary>
		/// Emits one GC node for each child that has constraints, giving position, size and
		/// letter-coded flags. Then it emits Column and Row nodes for the resizable indices up to
		/// the largest X and Y seen. Children without constraints add no node and do not extend the
		/// ranges.
		/// </summary>
		private void renderLayout(CATFrame iFrame, CATXMLNode oNode)
		{
			int xsize = 0;
			int ysize = 0;
			Enumeration children = iFrame.getChildren();
			while (children != null && children.hasMoreElements())
			{
				CATDialog child = (CATDialog)children.nextElement();
				GC gc = iFrame.getConstraints(child.getName());
				if (gc != null)
				{
					CATXMLNode node = new CATXMLNode("GC");
					node.setAttr("Name", child.getName());
					node.setAttr("X", new java.lang.Integer(gc._x).ToString());
					node.setAttr("Y", new java.lang.Integer(gc._y).ToString());
					node.setAttr("H", new java.lang.Integer(gc._h).ToString());
					node.setAttr("W", new java.lang.Integer(gc._w).ToString());
					// Bit 1 of _justify adds H and bit 2 adds V. For example, 3 gives "HV" and 0
					// gives "".
					node.setAttr("J", ((gc._justify & 1) == 0 ? "" : "H") + ((gc._justify & 2) == 0 ? "" : "V"));
					// Letters are appended in the fixed order T, B, L, R from bits 4, 8, 1 and 2.
					// For example, an _align of 6 (bits 4 and 2) gives "TR".
					node.setAttr("A", ((gc._align & 4) == 0 ? "" : "T") + ((gc._align & 8) == 0 ? "" : "B") + ((gc._align & 1) == 0 ? "" : "L") + ((gc._align & 2) == 0 ? "" : "R"));
					oNode.addNode(node);
					// The ranges track the largest starting X and Y only. Widths and heights are
					// not added to them.
					xsize = gc._x > xsize ? gc._x : xsize;
					ysize = gc._y > ysize ? gc._y : ysize;
				}
			}
			// The bound is inclusive. With children at _x 0 and 2, columns 0, 1 and 2 are checked,
			// and a Column node is emitted only where getColumnResizable is non-zero; rows follow
			// the same rule.
			for (int i = 0; i <= xsize; i++)
			{
				if (iFrame.getColumnResizable(i) != 0)
				{
					CATXMLNode node = new CATXMLNode("Column");
					node.setAttr("X", new java.lang.Integer(i).ToString());
					node.setAttr("W", new java.lang.Integer(iFrame.getColumnResizable(i)).ToString());
					oNode.addNode(node);
				}
			}
			for (int i = 0; i <= ysize; i++)
			{
				if (iFrame.getRowResizable(i) != 0)
				{
					CATXMLNode node = new CATXMLNode("Row");
					node.setAttr("Y", new java.lang.Integer(i).ToString());
					node.setAttr("W", new java.lang.Integer(iFrame.getRowResizable(i)).ToString());
					oNode.addNode(node);
				}
			}
		}
		public virtual void onLayoutChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATFrame frame = (CATFrame)iDialog;
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", frame.getPath());
			renderLayout(frame, node);
			((CATXMLRenderer)iData).logMessage(node);
		}
	}
}
