// Stand-in for the dialog framework's servlet layer (com.quavanex.catjsystem): the servlet, its request,
// and the servlet manager with its servlet engine (an HttpListener on 127.0.0.1, sessions by a cookie).
using System;
using System.Net;
using System.Threading;
using java.io;
using java.util;
using com.quavanex.catjsystem.catjsyenv;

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
    public CATServletManager(CATEnvironment iEnv)
      {
        _env=iEnv;
      }

    public static String getURI(CATSession iSession, String iServlet) { return "/" + iServlet; }

    public virtual void register(String iName, CATServlet iServlet) { _servlets.put(iName, iServlet); }

    public virtual void start(int iPort)
      {
        _listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
        _listener.Start();
        new Thread(accept) { IsBackground=true }.Start();
      }

    public virtual void stop() { _listener.Close(); }

    private void accept()
      {
        try
          {
            while (true)
              {
                HttpListenerContext context=_listener.GetContext();
                new Thread(() => serve(context)) { IsBackground=true }.Start();
              }
          }
        catch (Exception)
          {
            // the listener was stopped
          }
      }

    // The first path segment names the servlet; the query is its parameters, the body its input.
    private void serve(HttpListenerContext iContext)
      {
        HttpListenerRequest request=iContext.Request;
        HttpListenerResponse response=iContext.Response;
        String[] path=request.Url.AbsolutePath.Split('/', 3);
        CATServlet servlet=(CATServlet)_servlets.get(path[1]);
        if (servlet==null)
          {
            response.StatusCode=404;
            response.Close();
            return;
          }
        Cookie cookie=request.Cookies["CATSession"];
        CATSession session=cookie==null ? null : (CATSession)_sessions.get(cookie.Value);
        if (session==null)
          {
            session=new CATSession(Guid.NewGuid().ToString("N"), _env);
            _sessions.put(session.getID(), session);
            response.SetCookie(new Cookie("CATSession", session.getID(), "/"));
          }
        Hashtable parameters=new Hashtable();
        foreach (String name in request.QueryString.AllKeys)
          if (name!=null) parameters.put(name, request.QueryString[name]);
        Hashtable headers=new Hashtable();
        foreach (String name in request.Headers.AllKeys) headers.put(name, request.Headers[name]);
        System.IO.MemoryStream output=new System.IO.MemoryStream();
        CATServletRequest servletRequest=new CATServletRequest(parameters, new InputStream(request.InputStream), new OutputStream(output), headers);
        try
          {
            servlet.request(path.Length>2 ? "/" + path[2] : "", session, servletRequest);
            response.ContentType=servletRequest.getContentType();
          }
        catch (Exception e)
          {
            Console.Error.WriteLine(e);
            response.StatusCode=500;
          }
        response.ContentLength64=output.Length;
        output.WriteTo(response.OutputStream);
        response.Close();
      }

    private CATEnvironment _env;
    private Hashtable _servlets = new Hashtable();
    private Hashtable _sessions = new Hashtable();
    private HttpListener _listener = new HttpListener();
  }
}
