// Stand-in for the dialog framework's session, environment, message catalog, monitor and trace
// (com.quavanex.catjsystem, catjsyenv.CATEnvironment, catjsymonitor.CATIMonitor).
using System;
using java.util;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.catjsystem.catjsyenv
{
  public class CATEnvironment
  {
    public virtual String[] getVariables() { lock (_names) return _names.ToArray(); }

    public virtual String getValue(String iName, String iDefault)
      {
        String value=(String)_values.get(iName);
        return value==null ? iDefault : value;
      }

    public virtual void setValue(String iName, String iValue)
      {
        lock (_names) if (!_names.Contains(iName)) _names.Add(iName);
        _values.put(iName, iValue);
      }

    private System.Collections.Generic.List<String> _names = new System.Collections.Generic.List<String>();
    private Hashtable _values = new Hashtable();
  }
}

namespace com.quavanex.catjsystem.catjsymonitor
{
  public interface CATIMonitor
  {
    void traceText(String iText);
    bool isTracing(int iLevel);
  }
}

namespace com.quavanex.catjsystem
{
  public class CATSession
  {
    public CATSession(String iID, CATEnvironment iEnv)
      {
        _id=iID;
        _env=iEnv;
      }

    public virtual String getID() { return _id; }

    public virtual object getProperty(String iName) { return _properties.get(iName); }

    public virtual void setProperty(String iName, object iValue) { _properties.put(iName, iValue); }

    public virtual CATEnvironment getEnv() { return _env; }

    public virtual CATMessageCatalog getMessageCatalog() { return _catalog; }

    private String _id;
    private CATEnvironment _env;
    private Hashtable _properties = new Hashtable();
    private CATMessageCatalog _catalog = new CATMessageCatalog();
  }

  public class CATMessageCatalog
  {
    public virtual void forceVirtualNls() { _virtualNls=true; }

    public virtual bool isVirtualNls() { return _virtualNls; }

    private bool _virtualNls;
  }

  public class CATTrace : CATIMonitor
  {
    public CATTrace(String iName)
      {
        _name=iName;
      }

    public virtual void traceText(String iText)
      {
        if (isTracing(1)) System.Console.Error.WriteLine(_name + ": " + iText);
      }

    public virtual bool isTracing(int iLevel) { return _level>=iLevel; }

    private String _name;
    private static readonly int _level = int.TryParse(System.Environment.GetEnvironmentVariable("CATTrace"), out _level) ? _level : 0;
  }
}
