/*
 * Turns a dialog widget into an XML node and then reports the widget's later changes to the
 * renderer. get names the node after the dialog's class and copies the dialog's name and its
 * string, integer or boolean properties into attributes. It also registers three callbacks that
 * receive the renderer as their data. Those callbacks build small messages keyed by the dialog's
 * path, so get must run before any of them can fire.
 */
using System;
using com.quavanex.catjsystem;
using com.ms.vjsharp.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
    public abstract class CATXMLWidgetRenderer
    {
		public virtual CATXMLNode get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATXMLNode node = new CATXMLNode(ObjectImpl.getClass(iDialog).getName());
			node.setAttr("Name", iDialog.getName());
			// Each entry keeps the property name in its first slot; no other slot is read.
			object[][] properties = iDialog.getProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				object[] property = properties[i];
				string name = __n214b0f1c28eed475ce67c68b.genCastToString(property[0]);
				object value = null;
				try
				{
					value = iDialog.getProperty(name);
				}
				catch (Exception thrownValue)
				{
					ThrowableWrapper.wrapThrowable(thrownValue);
				}
				// Null values add no attribute, including when the exception handler returns and
				// value is still null.
				if (value == null)
				{
					continue;
				}
				// Types other than strings, Integers and Booleans are dropped without any
				// attribute; Booleans become lowercase "true" or "false".
				if (__n214b0f1c28eed475ce67c68b.isInstanceOfString(value) || value is java.lang.Integer)
				{
					node.setAttr(name, value.ToString());
				}
				else if (value is java.lang.Boolean)
				{
					node.setAttr(name, (!((java.lang.Boolean)value).booleanValue()) ? "false" : "true");
				}
			}
			// Each handler casts iData back to CATXMLRenderer, so the renderer passed here must be
			// that type.
			iDialog.addCallback(iDialog.getDestroyNotification(), this, "onDestroy", iRenderer);
			iDialog.addCallback(iDialog.getNewChildNotification(), this, "onNewChild", iRenderer);
			iDialog.addCallback(CATPrivate._refreshVisibility, this, "onVisibilityChanged", iRenderer);
			return node;
		}

		public virtual void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
		}

		public virtual void onDestroy(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("DestroyComponent");
			node.setAttr("Source", iDialog.getPath());
			((CATXMLRenderer)iData).logMessage(node);
		}

		public virtual void onNewChild(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			java.util.Enumeration children = iDialog.getChildren();
			while (children.hasMoreElements())
			{
				CATDialog child = (CATDialog)children.nextElement();
				// Only the child that the enumeration returns last is logged; a dialog with no
				// children logs nothing.
				if (!children.hasMoreElements())
				{
					((CATXMLRenderer)iData).logCreation(child);
				}
			}
		}

		public virtual void onVisibilityChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode node = new CATXMLNode("Event");
			node.setAttr("Source", iDialog.getPath());
			node.setAttr("Visibility", (!iDialog.getVisibility()) ? "false" : "true");
			((CATXMLRenderer)iData).logMessage(node);
		}

		public new virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
