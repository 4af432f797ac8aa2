// Stand-in for the dialog framework's notifications and callbacks (com.quavanex.catjsystem):
// a callback is target.methodName(CATDialog source, CATNotification, Object data), called by reflection.
using System;
using java.util;
using com.quavanex.catjdialog;

namespace com.quavanex.catjsystem
{
  public class CATNotification
  {
  }

  public class CATCallbackSource
  {
    public virtual void addCallback(CATNotification iNotification, object iTarget, String iMethod, object iData)
      {
        lock (_callbacks)
          {
            if (find(iNotification, iTarget, iMethod, iData)<0)
              _callbacks.Add(new object[] { iNotification, iTarget, iMethod, iData });
          }
      }

    public virtual void removeCallback(CATNotification iNotification, object iTarget, String iMethod, object iData)
      {
        lock (_callbacks)
          {
            int index=find(iNotification, iTarget, iMethod, iData);
            if (index>=0) _callbacks.RemoveAt(index);
          }
      }

    public virtual bool hasCallback(CATNotification iNotification)
      {
        lock (_callbacks) return _callbacks.Exists(c => c[0]==iNotification);
      }

    public virtual void dispatchCallbacks(CATNotification iNotification)
      {
        object[][] callbacks;
        lock (_callbacks) callbacks=_callbacks.FindAll(c => c[0]==iNotification).ToArray();
        foreach (object[] c in callbacks)
          c[1].GetType().GetMethod((String)c[2]).Invoke(c[1], new object[] { this as CATDialog, iNotification, c[3] });
      }

    private int find(CATNotification iNotification, object iTarget, String iMethod, object iData)
      {
        return _callbacks.FindIndex(c => c[0]==iNotification && c[1]==iTarget && c[2].Equals(iMethod) && Equals(c[3], iData));
      }

    private System.Collections.Generic.List<object[]> _callbacks = new System.Collections.Generic.List<object[]>();
  }
}
