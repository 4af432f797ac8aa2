// Stand-in for the dialog framework's utilities (com.quavanex.catjsystem): file search, base64, ID encoding,
// message queues and the asynchronous callback server.
using System;
using System.Collections.Concurrent;
using java.io;
using com.quavanex.catjsystem.catjsyenv;

namespace com.quavanex.catjsystem
{
  public class CATUtilities
  {
    public static File searchFile(String iPathList, String iRelativePath)
      {
        if (iPathList==null) return null;
        foreach (String path in iPathList.Split(System.IO.Path.PathSeparator))
          {
            String full=System.IO.Path.Combine(path, iRelativePath);
            if (System.IO.File.Exists(full)) return new File(full);
          }
        return null;
      }

    public static String encodeBinary(sbyte[] iData) { return Convert.ToBase64String((byte[])(Array)iData); }

    public static sbyte[] decodeBinary(String iData) { return (sbyte[])(Array)Convert.FromBase64String((iData ?? "").Trim()); }

    public static String encode(char iSpecial, char[][] iTable, String iString)
      {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        foreach (char c in iString)
          {
            String code=find(iTable, c);
            if (code!=null) result.Append(iSpecial).Append(code);
            else if (c==iSpecial) result.Append(iSpecial).Append(iSpecial);
            else result.Append(c);
          }
        return result.ToString();
      }

    public static String decode(char iSpecial, char[][] iTable, String iString)
      {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        for (int i=0;i<iString.Length;i++)
          {
            if (iString[i]!=iSpecial) result.Append(iString[i]);
            else if (iString[i+1]==iSpecial) result.Append(iString[++i]);
            else
              {
                result.Append(iTable[iString[i+1]-'0'][iString[i+2]-'0']);
                i+=2;
              }
          }
        return result.ToString();
      }

    private static String find(char[][] iTable, char c)
      {
        for (int row=0;row<iTable.Length;row++)
          {
            int column=Array.IndexOf(iTable[row], c);
            if (column>=0) return row.ToString() + column;
          }
        return null;
      }
  }

  public class CATMessageQueue
  {
    public static CATMessageQueue newQueue(String iName) { return new CATMessageQueue(); }

    public virtual object waitMessage(int iMilliseconds)
      {
        object message;
        return _messages.TryTake(out message, iMilliseconds) ? message : null;
      }

    public virtual void sendMessage(object iMessage) { _messages.Add(iMessage); }

    private BlockingCollection<object> _messages = new BlockingCollection<object>();
  }

  public class CATServerManager
  {
    public static object getServer(CATEnvironment iEnv, String iName)
      {
        return iName.Equals("CATAsyncCallback") ? new CATAsyncCallbackServer(iEnv) : null;
      }
  }

  public class CATAsyncCallbackServer
  {
    public CATAsyncCallbackServer(CATEnvironment iEnv)
      {
        _interval=int.Parse(iEnv.getValue("CATAsyncCallbackInterval", "30000"));
      }

    public virtual int getInterval() { return _interval; }

    private int _interval;
  }
}
