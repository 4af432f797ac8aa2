/*
 * Main reads an optional port from the first argument and hands it to serve, which fills an
 * environment with the install path, registers three servlets by name on a manager and starts it
 * at that port. Main then sleeps forever. HelloCommand builds a label, a text field and a button
 * in its constructor, and hooks the button's activation to onCopy.
 */
using System;
using System.Threading;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

namespace Example
{
  public class Program
  {
    // Serves the back end's three servlets on 127.0.0.1 at the port of the first argument (default 8080).
    public static void Main(String[] args)
      {
        // int.Parse throws on a first argument that is not a number, and the port's range is not
        // checked here.
        int port = args.Length>0 ? int.Parse(args[0]) : 8080;
        serve(port);
        Console.WriteLine("Back end serving on http://127.0.0.1:" + port + "/");
        // An infinite sleep keeps Main from returning once serve has started the manager.
        Thread.Sleep(Timeout.Infinite);
      }

    public static CATServletManager serve(int iPort)
      {
        CATEnvironment env = new CATEnvironment();
        // The install path is set to the program's base directory before env is handed to the
        // manager.
        env.setValue("CATInstallPath", AppContext.BaseDirectory);
        CATServletManager manager = new CATServletManager(env);
        manager.register("xml", new CATXMLServlet());
        manager.register("xml2", new CATXMLServlet2());
        manager.register("callback", new CATXMLCallbackServlet());
        manager.start(iPort);
        return manager;
      }
  }

  // The command, activated by its class name: its button copies the text field's text into the label.
  public class HelloCommand : CATDialogFrame
  {
    public HelloCommand(CATDialog iParent, String iName) : base(iParent, iName)
      {
        setTitle("Hello");
        _label = new CATLabel(this, "Label");
        _label.setTitle("Type a text and click Copy");
        _field = new CATTextField(this, "Field");
        CATButton button = new CATButton(this, "Button");
        button.setTitle("Copy");
        // The callback names onCopy as a string and passes null as its data, so onCopy's name and
        // parameters must match what is given here.
        button.addCallback(button.getButtonActivatedNotification(), this, "onCopy", null);
      }

    public virtual void onCopy(CATDialog iDialog, CATNotification iNotification, object iData)
      {
        // onCopy uses both fields, which the constructor sets, so it relies on construction having
        // finished.
        _label.setTitle(_field.getText());
      }

    private CATLabel _label;
    private CATTextField _field;
  }
}
