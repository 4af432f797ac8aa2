using System;
using com.quavanex.catjsystem;
using com.ms.vjsharp.lang;

namespace com.quavanex.catjdialog.catjdgxml
{
    public abstract class CATXMLWidgetRenderer
    {
		public virtual CATXMLNode @get(CATDialog iDialog, CATXMLRenderer iRenderer)
		{
			CATXMLNode cATXMLNode = new CATXMLNode(ObjectImpl.getClass(iDialog).getName());
			cATXMLNode.setAttr("Name", iDialog.getName());
			object[][] properties = iDialog.getProperties();
			object[][] array = (object[][])properties;
			for (int i = 0; i < array.Length; i++)
			{
				object[] array2 = (object[])array[i];
				string text = __n214b0f1c28eed475ce67c68b.genCastToString(array2[0]);
				object obj = null;
				try
				{
					obj = iDialog.getProperty(text);
				}
				catch (Exception thrownValue)
				{
					ThrowableWrapper.wrapThrowable(thrownValue);
				}
				if (obj == null)
				{
					continue;
				}
				if (__n214b0f1c28eed475ce67c68b.isInstanceOfString(obj) || obj is java.lang.Integer)
				{
					cATXMLNode.setAttr(text, obj.ToString());
				}
				else if (obj is java.lang.Boolean)
				{
					cATXMLNode.setAttr(text, (!((java.lang.Boolean)obj).booleanValue()) ? "false" : "true");
				}
			}
			((CATCallbackSource)iDialog).addCallback(iDialog.getDestroyNotification(), this, "onDestroy", iRenderer);
			((CATCallbackSource)iDialog).addCallback(iDialog.getNewChildNotification(), this, "onNewChild", iRenderer);
			((CATCallbackSource)iDialog).addCallback(CATPrivate._refreshVisibility, this, "onVisibilityChanged", iRenderer);
			return cATXMLNode;
		}

		public virtual void process(CATNotificationList iNotifications, CATDialog iDialog, CATXMLNode iMessage, CATXMLRenderer iRenderer)
		{
		}

		public virtual void onDestroy(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode cATXMLNode = new CATXMLNode("DestroyComponent");
			cATXMLNode.setAttr("Source", iDialog.getPath());
			((CATXMLRenderer)iData).logMessage(cATXMLNode);
		}

		public virtual void onNewChild(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			java.util.Enumeration enumeration = iDialog.getChildren();
			while (enumeration.hasMoreElements())
			{
				CATDialog iDialog2 = (CATDialog)enumeration.nextElement();
				if (!enumeration.hasMoreElements())
				{
					((CATXMLRenderer)iData).logCreation(iDialog2);
				}
			}
		}

		public virtual void onVisibilityChanged(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATXMLNode cATXMLNode = new CATXMLNode("Event");
			cATXMLNode.setAttr("Source", iDialog.getPath());
			cATXMLNode.setAttr("Visibility", (!iDialog.getVisibility()) ? "false" : "true");
			((CATXMLRenderer)iData).logMessage(cATXMLNode);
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
