// Stand-in for the dialog framework's servlet layer (com.quavanex.catjsystem): the servlet, its request,
// and the servlet manager.
using System;
using java.io;
using java.util;

namespace com.quavanex.catjsystem
{
  public class CATServlet
  {
    public virtual void request(String iPathInfo, CATSession iSession, CATServletRequest iRequest)
      {
      }
  }

  public class CATServletRequest
  {
    public CATServletRequest(Hashtable iParameters, InputStream iInput, OutputStream iOutput, object iBrowserProperties)
      {
        _parameters=iParameters;
        _input=iInput;
        _output=iOutput;
        _browserProperties=iBrowserProperties;
      }

    public virtual Hashtable getParameters() { return _parameters; }

    public virtual InputStream getInput() { return _input; }

    public virtual OutputStream getOutput() { return _output; }

    public virtual object getBrowserProperties() { return _browserProperties; }

    public virtual void setContentType(String iContentType) { _contentType=iContentType; }

    public virtual String getContentType() { return _contentType; }

    private Hashtable _parameters;
    private InputStream _input;
    private OutputStream _output;
    private object _browserProperties;
    private String _contentType;
  }

  public class CATServletManager
  {
    public static String getURI(CATSession iSession, String iServlet) { return "/" + iServlet; }
  }
}
