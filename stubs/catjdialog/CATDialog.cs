// Stand-in for the dialog framework's dialog tree (com.quavanex.catjdialog): CATDialog with its paths, search,
// property table, renderer lookup and deferred destruction, the notification list, and the empty namespaces
// that the back end imports.
using System;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
  public class CATPrivate
  {
    public static readonly CATNotification _refreshVisibility = new CATNotification();
    public static readonly CATNotification _refreshUrl = new CATNotification();
    public static readonly CATNotification _refreshTitle = new CATNotification();
    public static readonly CATNotification _refreshState = new CATNotification();
    public static readonly CATNotification _refreshSelection = new CATNotification();
    public static readonly CATNotification _refreshContent = new CATNotification();
    public static readonly CATNotification _refreshStyle = new CATNotification();
    public static readonly CATNotification _refreshButtonArea = new CATNotification();
    public static readonly CATNotification _refreshLayout = new CATNotification();
    public static readonly CATNotification _refreshImage = new CATNotification();
    public static readonly CATNotification _refreshModel = new CATNotification();
    public static readonly CATNotification _refreshText = new CATNotification();
    public static readonly CATNotification _refreshTree = new CATNotification();
    public static readonly CATNotification _refreshWizard = new CATNotification();
    public static readonly CATNotification _asynchronousRefresh = new CATNotification();
    public static readonly CATNotification _clipboardChanged = new CATNotification();

    public static void fireEndOfEventProcessing(CATSession iSession)
      {
        Vector requested=(Vector)iSession.getProperty(DESTRUCTIONS);
        iSession.setProperty(DESTRUCTIONS, null);
        if (requested==null) return;
        Enumeration dialogs=requested.elements();
        while (dialogs.hasMoreElements())
          ((CATDialog)dialogs.nextElement()).destroy();
      }

    internal const String DESTRUCTIONS = "CATPrivate.destructions";
  }

  public class CATNotificationList
  {
    public virtual void add(CATDialog iDialog, CATNotification iNotification)
      {
        _queue.addElement(new object[] { iDialog, iNotification });
      }

    public virtual void flush()
      {
        Enumeration queued=_queue.elements();
        _queue=new Vector();
        while (queued.hasMoreElements())
          {
            object[] entry=(object[])queued.nextElement();
            ((CATDialog)entry[0]).dispatchCallbacks((CATNotification)entry[1]);
          }
      }

    private Vector _queue = new Vector();
  }

  public class CATDialog : CATCallbackSource
  {
    public CATDialog(CATDialog iParent, String iName)
      {
        _parent=iParent;
        _name=iName;
        setProperty("Visibility", new java.lang.Boolean(true));
        if (_parent!=null)
          {
            _parent._children.addElement(this);
            _parent.dispatchCallbacks(_parent.getNewChildNotification());
          }
      }

    public virtual String getName() { return _name; }

    public virtual String getPath() { return (_parent==null ? "" : _parent.getPath()) + "/" + _name; }

    public virtual Enumeration getChildren() { return _children.elements(); }

    public virtual CATDialog search(String iPath)
      {
        if (iPath==null) return null;
        CATDialog dialog=this;
        while (dialog._parent!=null) dialog=dialog._parent;
        String[] names=iPath.Split('/');
        if (names.Length<2 || names[0].Length>0 || !names[1].Equals(dialog._name)) return null;
        for (int i=2;i<names.Length && dialog!=null;i++)
          {
            Enumeration children=dialog.getChildren();
            dialog=null;
            while (children.hasMoreElements() && dialog==null)
              {
                CATDialog child=(CATDialog)children.nextElement();
                if (child._name.Equals(names[i])) dialog=child;
              }
          }
        return dialog;
      }

    public virtual CATSession getSession() { return _parent==null ? _session : _parent.getSession(); }

    public virtual object[][] getProperties()
      {
        lock (_propertyNames) return _propertyNames.ConvertAll(name => new object[] { name }).ToArray();
      }

    public virtual object getProperty(String iName) { return _properties.get(iName); }

    protected void setProperty(String iName, object iValue)
      {
        lock (_propertyNames) if (!_propertyNames.Contains(iName)) _propertyNames.Add(iName);
        _properties.put(iName, iValue);
      }

    protected void setProperty(String iName, object iValue, CATNotification iRefresh)
      {
        setProperty(iName, iValue);
        refresh(iRefresh);
      }

    protected void refresh(CATNotification iRefresh)
      {
        dispatchCallbacks(iRefresh);
        if (_asyncRefreshable) dispatchCallbacks(CATPrivate._asynchronousRefresh);
      }

    protected String getString(String iName) { return (String)getProperty(iName); }

    protected bool getBoolean(String iName) { return ((java.lang.Boolean)getProperty(iName)).booleanValue(); }

    public virtual bool getVisibility() { return getBoolean("Visibility"); }

    public virtual void setVisibility(bool iVisibility) { setProperty("Visibility", new java.lang.Boolean(iVisibility), CATPrivate._refreshVisibility); }

    public virtual bool getAsyncRefreshable() { return _asyncRefreshable; }

    public virtual void setAsyncRefreshable(bool iAsyncRefreshable) { _asyncRefreshable=iAsyncRefreshable; }

    public virtual CATNotification getDestroyNotification() { return _destroyNotification; }

    public virtual CATNotification getNewChildNotification() { return _newChildNotification; }

    public virtual String getNLS(String iKey, String iDefault)
      {
        CATSession session=getSession();
        return session!=null && session.getMessageCatalog().isVirtualNls() ? _name + "." + iKey : iDefault;
      }

    public virtual void requestDestruction()
      {
        CATSession session=getSession();
        lock (session)
          {
            Vector requested=(Vector)session.getProperty(CATPrivate.DESTRUCTIONS);
            if (requested==null) session.setProperty(CATPrivate.DESTRUCTIONS, requested=new Vector());
            requested.addElement(this);
          }
      }

    internal void destroy()
      {
        Enumeration children=getChildren();
        while (children.hasMoreElements())
          ((CATDialog)children.nextElement()).destroy();
        dispatchCallbacks(_destroyNotification);
        if (_parent!=null) _parent._children.removeElement(this);
      }

    public virtual object getExtension(String iName)
      {
        lock (_extensions)
          {
            for (Type type=GetType(); type!=typeof(CATCallbackSource); type=type.BaseType)
              {
                String className="com.quavanex.catjdialog.catjdg" + iName + "." + type.Name + "_" + iName;
                object extension=_extensions.get(className);
                if (extension==null)
                  {
                    Type extensionType=typeof(CATDialog).Assembly.GetType(className);
                    if (extensionType==null) continue;
                    _extensions.put(className, extension=Activator.CreateInstance(extensionType));
                  }
                return extension;
              }
            return null;
          }
      }

    internal CATSession _session;
    internal CATDialog _parent;
    private String _name;
    private Vector _children = new Vector();
    private System.Collections.Generic.List<String> _propertyNames = new System.Collections.Generic.List<String>();
    private Hashtable _properties = new Hashtable();
    private bool _asyncRefreshable;
    private CATNotification _destroyNotification = new CATNotification();
    private CATNotification _newChildNotification = new CATNotification();
    private static Hashtable _extensions = new Hashtable();
  }
}

namespace com.quavanex.catjdialog.catjdpublic
{
}

namespace com.quavanex.catjdialog.catjdgtheme
{
}

namespace com.quavanex.catjdialog.catjdgtheme.cathtml
{
}

namespace com.quavanex.catjdialog.catjdgxml.cathtml
{
}

namespace com.quavanex.catjsystem.cathtml
{
}
