// Stand-in for the dialog framework's session manager, document manager and theme lookup
// (com.quavanex.catjdialog, com.quavanex.catjdialog.theme).
using System;
using java.io;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
  public class CATDocumentManager : CATDialog
  {
    public CATDocumentManager(String iName, CATSession iSession) : base(null, iName)
      {
        _session=iSession;
      }

    public static CATDocumentManager getDocumentManager(CATDialog iDialog)
      {
        while (iDialog!=null && !(iDialog is CATDocumentManager)) iDialog=iDialog._parent;
        return (CATDocumentManager)iDialog;
      }

    public virtual Reader getResource(String iPath)
      {
        File file=CATUtilities.searchFile(getSession().getEnv().getValue("CATInstallPath", null), iPath);
        if (file==null) throw new IOException();
        return new InputStreamReader(new FileInputStream(file));
      }

    public virtual void activate(String iCommand, String iDocument) { _internalDoActivate(false, iCommand, iDocument); }

    public virtual void _internalDoActivate(bool iInternal, String iCommand, String iDocument)
      {
        foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
          {
            Type command=assembly.GetType(iCommand);
            if (command!=null && command.IsSubclassOf(typeof(CATDialog)))
              {
                Activator.CreateInstance(command, this, iCommand);
                return;
              }
          }
      }
  }

  public class CATSessionManager : CATCallbackSource
  {
    public CATSessionManager(object iBrowserProperties, CATSession iSession)
      {
        _session=iSession;
      }

    public static CATSessionManager getSessionManager(CATSession iSession) { return (CATSessionManager)iSession.getProperty("CATSessionManager"); }

    public static void setSessionManager(CATSession iSession, CATSessionManager iManager) { iSession.setProperty("CATSessionManager", iManager); }

    public virtual CATDocumentManager newCommandWindow(String iID, bool iActivate)
      {
        CATDocumentManager documentManager = new CATDocumentManager(iID, _session);
        _windows.put(iID, documentManager);
        return documentManager;
      }

    public virtual CATDocumentManager getCommandWindow(String iID) { return (CATDocumentManager)_windows.get(iID); }

    public virtual object getRenderer(CATDocumentManager iDocumentManager, String iType) { return _renderers.get(iDocumentManager.getName() + "/" + iType); }

    public virtual void setRenderer(CATDocumentManager iDocumentManager, String iType, object iRenderer) { _renderers.put(iDocumentManager.getName() + "/" + iType, iRenderer); }

    public virtual String getClipboard() { return _clipboard; }

    public virtual void _internalSetClipboard(CATNotificationList iNotifications, String iValue)
      {
        _clipboard=iValue;
        dispatchCallbacks(CATPrivate._clipboardChanged);
      }

    private CATSession _session;
    private Hashtable _windows = new Hashtable();
    private Hashtable _renderers = new Hashtable();
    private String _clipboard;
  }
}

namespace com.quavanex.catjdialog.theme
{
  public class CATTheme
  {
    public static String getThemeName(CATDialog iDialog) { return iDialog.getSession().getEnv().getValue("CATTheme", "Default"); }
  }
}
