/*
 * Serves a browser-side dialog client over XML. The servlets pass each posted EventLog document to
 * a renderer, and the renderer returns an EventLog of actions. The renderer parses the input and
 * sends each child event either to built-in handling (connection, clipboard, command windows) or
 * to the xml extension of the target dialog. It then renders every dialog queued through
 * logCreation as a CreateComponent node. Messages from event handling, creations and asynchronous
 * senders collect in the renderer's _log node, which is streamed after the XML header and then
 * cleared, so anything logged between requests goes out with the next response that writes the
 * log. CATXMLRenderer works from one root dialog set by setComponent, while CATXMLRenderer2 routes
 * events to command windows named by the first segment of each source path; CATXMLUtilities
 * measures strings with cached per-font widths and encodes ID lists.
 */
using System;
using System.Text;
using java.io;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjdialog.theme;

namespace com.quavanex.catjdialog.catjdgxml
{
/// <summary>
/// Renders one root dialog, given through setComponent, for the CATXMLServlet path; all pending
/// output lives in _log and _creation until processMessage streams it.
/// </summary>
public class CATXMLRenderer
{
    /// <summary>
    /// Queues a node for the next response; the EventLog root is created lazily here and set back
    /// to null once streamed, so each response carries only messages logged since the previous one.
    /// </summary>
    public	virtual void logMessage(CATXMLNode iNode)
      {
        if (_log==null) _log = new CATXMLNode("EventLog");
        _log.addNode(iNode);
      }

    /// <summary>
    /// Handles one request: parses the EventLog, dispatches its events, renders pending creations,
    /// then writes the accumulated log; setComponent must have been called first.
    /// </summary>
    public virtual void processMessage(InputStream iStream, OutputStream oStream, String iRoot)
      {	
        _trace.traceText("CATXMLRenderer.processMessage(" + iRoot + ")");
        // Without a root dialog the request is dropped and nothing, not even the XML header, is
        // written to the output.
        if (_dialog==null) return;
        OutputStreamWriter writer = new OutputStreamWriter(oStream, "UTF8");

        CATXMLNode input=null;
        // Parse failures are swallowed and leave input null, which falls through to the no-message
        // branch instead of raising an error.
        try
          {
            input=CATXMLNode.createNode(new InputStreamReader(iStream));
          }
        catch(System.Exception)
          {
          }
        _trace.traceText(" - input: [" + (input!=null?input.getTag():"null") + "]");
        // Any other root tag, or unparsable input, writes nothing and leaves queued messages in
        // _log for a later request.
        if (input!=null && input.tagIs("EventLog"))	// XML Event to interpret
          {
            CATNotificationList targets = new CATNotificationList();
            
            // Analysing events
            java.util.Enumeration eventMsgs=input.getChildren();
            while(eventMsgs.hasMoreElements())	// Event loop (there may be several of them)
              {
                CATXMLNode eventMsg=(CATXMLNode)eventMsgs.nextElement();
                _trace.traceText(eventMsg.getTag());
                // A Connection event sends back every session environment variable as Name/Value
                // pairs, followed by the stylesheet resource for the dialog's current theme.
                if (eventMsg.tagIs("Connection"))
                  {
                    CATEnvironment env=_dialog.getSession().getEnv();
                    CATXMLNode env2=new CATXMLNode("Environment");
                    String[] variables = env.getVariables();
                    for(int i=0;i<variables.Length;i++)
                      {
                        CATXMLNode env2node=new CATXMLNode("Variable");
                        env2node.setAttr("Name",variables[i]);
                        // Variables with no value are reported with an empty string rather than
                        // being skipped.
                        env2node.setAttr("Value",env.getValue(variables[i],""));
                        env2.addNode(env2node);
                      }
                    logMessage(env2);
                    logMessage(CATXMLNode.createNode(CATDocumentManager.getDocumentManager(_dialog).getResource("resources/stylesheets/"+CATTheme.getThemeName(_dialog)+".XMLTheme")));
                  }
                else if (eventMsg.tagIs("VirtualNLS"))
                  {
                    // Only the exact attribute value "true" forces virtual NLS on the session's
                    // message catalog; any other value or a missing attribute leaves it unchanged.
                    if (eventMsg.getAttr("VirtualNLS","false").Equals("true")) _dialog.getSession().getMessageCatalog().forceVirtualNls();
                  }
                else if (eventMsg.tagIs("Clipboard"))
                  {
                     java.lang.System.@out.println("On va changer la valeur du clipboard");
                    // Stores the client's clipboard value in the session manager; a missing Value
                    // attribute passes null.
                    CATSessionManager.getSessionManager(_dialog.getSession())._internalSetClipboard(null,eventMsg.getAttr("Value",null));
                  }
                else
                  { // Redirecting to concerned dialog agent
                    String iPath=eventMsg.getAttr("Source",null);	// Getting source path of the event
                    _trace.traceText("Event on [" + iPath + "]");
                
                    CATDialog dlgTarget=null;
                    // Resolves the target from the optional Root parameter and the event's Source:
                    // with neither it is the root dialog, with one it is that path, and with both
                    // the Source is appended to Root's parent path.
                    if (iRoot==null)
                      if (iPath==null)
                        dlgTarget=_dialog;
                      else
                        dlgTarget=_dialog.search(iPath);
                    else
                      if (iPath==null)
                        dlgTarget=_dialog.search(iRoot);
                      else
                      {
                        // For example, Root "/A/B" and Source "/C" give "/A" + "/C" = "/A/C"; Root
                        // must contain a '/', since LastIndexOf returning -1 makes Substring
                        // throw.
                        String path=iRoot.Substring(0,iRoot.LastIndexOf('/'))+iPath;
                        dlgTarget=_dialog.search(path);
                      }
                    
                    // When no dialog matches, a DestroyAll action carrying the Source path is
                    // queued for the client instead of dispatching the event.
                    if (dlgTarget==null)
                      {
                        _trace.traceText("Target not found !");
                        CATXMLNode actionMsg=new CATXMLNode("DestroyAll");
                        actionMsg.setAttr("Source",iPath);
                        logMessage(actionMsg);
                      }
                    else
                      {
                        // Dialogs without an xml extension silently ignore the event; otherwise
                        // the extension processes it and may add to targets or log creations.
                        System.Object extension=dlgTarget.getExtension("xml");
                        if (extension!=null)
                          ((CATXMLWidgetRenderer)extension).process(targets,dlgTarget,eventMsg,this);
                      }
                  }
                // In this class pending notifications are flushed and end-of-processing is fired
                // after every single event, not once per request.
                targets.flush();
                CATPrivate.fireEndOfEventProcessing(_dialog.getSession());
              }


            // New dialog creation
            while(_creation.size()>0)
              {
                CATDialog iElt;
    
                // The vector is swapped out before rendering because render can call logCreation
                // for more dialogs; those land in the fresh vector and are handled on the next
                // pass, until a pass adds nothing.
                java.util.Vector creation=_creation;
                _creation=new java.util.Vector();
                java.util.Enumeration iterator=creation.elements();
                while(iterator.hasMoreElements())
                  {
                    iElt=(CATDialog)iterator.nextElement();
                    // The destroy callback is removed because the dialog is no longer pending; it
                    // is rendered now and leaves the creation queue.
                    iElt.removeCallback(iElt.getDestroyNotification(),this,"onNewWidgetDestroy",null);
                    CATXMLNode actionMsg=new CATXMLNode("CreateComponent");
                    actionMsg.setAttr("Source",iElt.getPath());
                    actionMsg.addNode(render(iElt,this));
                    logMessage(actionMsg);
                  }
              }
            // Updates are being returned to the client
            writer.write("<?xml version=\"1.0\"?>\n");
            // With nothing logged, the response is just the XML header.
            if (_log!=null)
              {
                _log.streamNode(writer);
                // At trace level 1 the same log is serialized a second time into a string so it
                // can be traced, which doubles the serialization cost.
                if (_trace.isTracing(1))
                  {
                    StringWriter tempWriter = new StringWriter();
                    _log.streamNode(tempWriter,"");
                    tempWriter.close();
                    _trace.traceText(tempWriter.ToString());
                  }
                _log=null;
              }
            writer.flush();
          }
        else
          {
            _trace.traceText(" --> no message: do nothing");
          }
      }
      

    /// <summary>
    /// Produces the XML description of a dialog through its xml extension, or null when the dialog
    /// is null or has no such extension.
    /// </summary>
    public static CATXMLNode render(CATDialog iDialog , CATXMLRenderer iRenderer)
      {
        if (iDialog == null)
          return null;
        // Asynchronously refreshable dialogs are registered with the callback servlet each time
        // they are rendered.
        if (iDialog.getAsyncRefreshable()) {
          _traceCallback.traceText("Asynch Refreshable: "+iDialog);
          CATXMLCallbackServlet.listen(iDialog);
        }
        System.Object extension=iDialog.getExtension("xml");
        if (extension==null) return null;
        return ((CATXMLWidgetRenderer)extension).get(iDialog,iRenderer);
      }
    
    /// <summary>
    /// Sets the root dialog used by processMessage and derives the resource prefix from the
    /// session's "file" servlet URI.
    /// </summary>
    public virtual void setComponent(CATDialog iDialog)
      {
        _dialog=iDialog;
        // For example, if getURI returns "/app/file", getResourceURI("img/a.png") later yields
        // "/app/file/img/a.png"; before this call the prefix is just "/".
        _resourceURI = CATServletManager.getURI(iDialog.getSession(), "file") + "/";
      }

    /// <summary>
    /// Queues a dialog for a CreateComponent action in the next response; duplicates are ignored,
    /// and the destroy callback keeps the queue free of dialogs destroyed before they are rendered.
    /// </summary>
    public virtual void logCreation(CATDialog iDialog)
      {
        if (!_creation.contains(iDialog))
          {
            _creation.addElement(iDialog);
            iDialog.addCallback(iDialog.getDestroyNotification(),this,"onNewWidgetDestroy",null);
          }
      }
      
    /// <summary>
    /// Destroy callback registered by logCreation; it drops the dialog from the pending queue so a
    /// destroyed dialog is never rendered.
    /// </summary>
    public virtual void onNewWidgetDestroy(CATDialog iDialog,CATNotification iNotification,System.Object iData)
      {
        if (_creation.contains(iDialog)) _creation.removeElement(iDialog);
      }

    /// <summary>
    /// Queues binary data, encoded by CATUtilities.encodeBinary, as a node named iMessage on the
    /// xml renderer of the dialog's document. It is silently dropped when the document manager,
    /// session manager or xml renderer is missing.
    /// </summary>
    public static void sendMessage(CATDialog iDialog,String iMessage,sbyte[] iData)
      {
        // Gets the renderer for the document
        CATDocumentManager documentManager = CATDocumentManager.getDocumentManager(iDialog);
        if (documentManager == null) return ;
        CATSessionManager sessionManager = CATSessionManager.getSessionManager(iDialog.getSession());
        if (sessionManager == null) return;
        System.Object renderer=sessionManager.getRenderer(documentManager,"xml");
        // A CATXMLRenderer2 also passes this test, and the virtual logMessage then queues into
        // that subclass's own log.
        if (renderer != null && renderer is CATXMLRenderer)	// It may be a renderer different from the xml one
          {
            CATXMLNode messageNode = new CATXMLNode(iMessage);
            messageNode.setFirstContent(CATUtilities.encodeBinary(iData));
            ((CATXMLRenderer)renderer).logMessage(messageNode);
          }
      }

    /// <summary>
    /// Plain concatenation: the resource name is appended to the prefix without adding or checking
    /// a separator.
    /// </summary>
    public virtual String getResourceURI(String iResource) { return _resourceURI + iResource; }


    private static CATIMonitor _trace = new CATTrace("CATXMLRenderer");
    private static CATIMonitor _traceCallback = new CATTrace("CATXMLCallback");
    private static java.util.Hashtable _renderers;

    /// <summary>
    /// Root EventLog node collecting outgoing messages; null means nothing is pending.
    /// </summary>
    private CATXMLNode _log;
    private CATDialog _dialog;
    private String _resourceURI = "/";
    /// <summary>
    /// Dialogs awaiting a CreateComponent action, in insertion order.
    /// </summary>
    private java.util.Vector _creation = new java.util.Vector();
  }
  #pragma warning disable 0618
  public partial class CATXMLRenderer2 : CATXMLRenderer
  {
    public CATXMLRenderer2(CATSession iSession)
      {
        _session=iSession;
        // Same resource prefix rule as the base setComponent, but computed from the session, since
        // this renderer has no root dialog.
        _resourceURI = CATServletManager.getURI(_session,"file") + "/";
      }
    
    /// <summary>
    /// Reports every session environment variable as a Name/Value pair, with an empty string for
    /// unset values, as the base Connection handling does.
    /// </summary>
    private void logEnvironment()
      {
        CATEnvironment env=_session.getEnv();
        CATXMLNode env2=new CATXMLNode("Environment");
        String[] variables = env.getVariables();
        for(int i=0;i<variables.Length;i++)
          {
            CATXMLNode env2node=new CATXMLNode("Variable");
            env2node.setAttr("Name",variables[i]);
            env2node.setAttr("Value",env.getValue(variables[i],""));
            env2.addNode(env2node);
          }
        logMessage(env2);
      }

    private Reader getResource(String iPath)
      {
        // Looks up the file under the directory named by CATInstallPath; a missing file raises
        // IOException, and nothing here catches it.
        File iFile=CATUtilities.searchFile(_session.getEnv().getValue("CATInstallPath",null),iPath);
      	if (iFile==null) throw new IOException();
      	return new InputStreamReader(new FileInputStream(iFile));
      }

    private void logTheme()
      {
        // The theme name comes from the CATTheme environment variable and defaults to "Default";
        // an IOException from getResource propagates out of processMessage, because only input
        // parsing is guarded.
        logMessage(CATXMLNode.createNode(getResource("resources/stylesheets/"+_session.getEnv().getValue("CATTheme","Default")+".XMLTheme")));
      }

    /// <summary>
    /// Same lazy-create and reset rule as the base, applied to this class's own _log.
    /// </summary>
    public override void logMessage(CATXMLNode iNode)
      {
        if (_log==null) _log = new CATXMLNode("EventLog");
        _log.addNode(iNode);
      }

    /// <summary>
    /// Adapts the base signature: iRoot is ignored, and the request and parameters are passed as
    /// null, so a session manager created from this path gets no browser properties.
    /// </summary>
    public override void processMessage(InputStream iStream, OutputStream oStream, String iRoot)
      {
        processMessage(_session,null,iStream,oStream,null);
      }

    /// <summary>
    /// Handles one request for the session: ensures a session manager exists, dispatches the
    /// events, and always writes the XML header plus pending creations and log, even when the input
    /// is not an EventLog.
    /// </summary>
    public virtual void processMessage(CATSession iSession, CATServletRequest iRequest, InputStream iStream, OutputStream oStream , java.util.Hashtable iParameters)
      {	
        _trace.traceText("CATXMLRenderer.processMessage(" + iParameters + ")");
        OutputStreamWriter writer = new OutputStreamWriter(oStream, "UTF8");

        CATXMLNode input=null;
        try
          {
            input=CATXMLNode.createNode(new InputStreamReader(iStream));
          }
        catch(System.Exception)
          {
          }
        _trace.traceText(" - input: [" + (input!=null?input.getTag():"null") + "]");
        CATSessionManager sessionManager=CATSessionManager.getSessionManager(iSession);
        // The session manager is created on the first request and stored on the session, so later
        // requests reuse it.
        if (sessionManager==null)
          {
             sessionManager=new CATSessionManager(iRequest==null?null:iRequest.getBrowserProperties(), iSession);
             _trace.traceText("CATSessionManager created: " + sessionManager);
             CATSessionManager.setSessionManager(iSession,sessionManager);
          }
        else _trace.traceText("CATSessionManager found: " + sessionManager);
        if (input!=null && input.tagIs("EventLog"))	// XML Event to interpret
          {
            CATNotificationList targets = new CATNotificationList();
            
            // Analysing events
            java.util.Enumeration eventMsgs=input.getChildren();
            while(eventMsgs.hasMoreElements())	// Event loop (there may be several of them)
              {
                CATXMLNode eventMsg=(CATXMLNode)eventMsgs.nextElement();
                _trace.traceText("Event [" + eventMsg.getTag() + "]");
                if (eventMsg.tagIs("Connection"))
                  {
                    logEnvironment();
                    logTheme();
                  }
                else if (eventMsg.tagIs("ActivateCmd"))
                  {
                    // ActivateCmd opens a new command window under the given ID, makes this
                    // renderer its xml renderer, activates the named command on the named
                    // document, and queues the whole window for creation.
                    CATDocumentManager documentManager = sessionManager.newCommandWindow(eventMsg.getAttr("ID",null), true);
                    sessionManager.setRenderer(documentManager,"xml",this);
                    
                    documentManager.activate(eventMsg.getAttr("Command",null),eventMsg.getAttr("Document",null));
                    logCreation(documentManager);
                  }
                else if (eventMsg.tagIs("ConnectCmd"))
                  {
                    // ConnectCmd re-renders the dialog at RootPath inside an existing command
                    // window; if the window or dialog is missing the event is ignored.
                    CATDocumentManager documentManager = sessionManager.getCommandWindow(eventMsg.getAttr("ID",null));
                    CATDialog d=documentManager==null?null:documentManager.search(eventMsg.getAttr("RootPath",null));
                    if (d!=null) logCreation(d);
                  }
                else
                  { // Redirecting to concerned dialog agent
                    String iPath=eventMsg.getAttr("Source",null);	// Getting source path of the event
                    _trace.traceText(" -> event on [" + iPath + "]");
                    
                    // Creation of the DialogEngine if it does not exist
                    CATDocumentManager documentManager=null;
                    // For example, Source "/Cmd1/panel/ok" selects command window "Cmd1"; a null
                    // Source, or one not starting with '/', falls back to "Root".
                    String commandID=getRootID(iPath);
                    if (commandID==null)
                      {
                        _trace.traceText("!!Warning!!: ID parameter is missing --> taking default DocumentManager");
                        commandID="Root";
                      }
                   
                    documentManager = sessionManager.getCommandWindow(commandID);
                    
                    // Unknown window IDs create a new command window on the spot, with this
                    // renderer registered as its xml renderer.
                    if (documentManager==null)
                      {
                        documentManager =sessionManager.newCommandWindow(commandID, false);
                        sessionManager.setRenderer(documentManager,"xml",this);
                        _trace.traceText(" -> DocumentManager created: " + documentManager.getName());
                      }
                    else
                        _trace.traceText(" -> DocumentManager found: " + documentManager.getName());
                    // The full Source path, including the window segment, is searched from the
                    // document manager.
                    CATDialog dlgTarget=documentManager.search(iPath);
                    if (dlgTarget==null)
                      {
                        _trace.traceText("-> Target widget not found!");
                        CATXMLNode actionMsg=new CATXMLNode("DestroyAll");
                        actionMsg.setAttr("Source",iPath);
                        logMessage(actionMsg);
                      }
                    else
                      {
                        System.Object extension=dlgTarget.getExtension("xml");
                        if (extension!=null)
                          ((CATXMLWidgetRenderer)extension).process(targets,dlgTarget,eventMsg,this);
                      }
                  }
              }
            // Unlike the base class, pending notifications are flushed and end-of-processing is
            // fired once, after all events of the request.
            targets.flush();
            CATPrivate.fireEndOfEventProcessing(iSession);
          }


#region 			
            
            // New dialog creation
            while(_creation.size()>0)
              {
                CATDialog iElt;
    
                // Same swap-and-repeat rule as the base: dialogs queued while rendering are
                // handled on a further pass.
                java.util.Vector creation=_creation;
                _creation=new java.util.Vector();
                java.util.Enumeration iterator=creation.elements();
                while(iterator.hasMoreElements())
                  {
                    iElt=(CATDialog)iterator.nextElement();
                    iElt.removeCallback(iElt.getDestroyNotification(),this,"onNewWidgetDestroy",null);
                    CATXMLNode actionMsg=new CATXMLNode("CreateComponent");
                    actionMsg.setAttr("Source",iElt.getPath());
                    actionMsg.addNode(render(iElt,this));
                    logMessage(actionMsg);
                  }
              }
            // Updates are being returned to the client
            writer.write("<?xml version=\"1.0\"?>\n");
            if (_log!=null)
              {
                _log.streamNode(writer);
                if (_trace.isTracing(1))
                  {
                    StringWriter tempWriter = new StringWriter();
                    _log.streamNode(tempWriter,"");
                    tempWriter.close();
                    _trace.traceText(tempWriter.ToString());
                  }
                _log=null;
              }
 #endregion
        // Reached for every request, so the client always receives at least the XML header.
        writer.flush();
      }
      

    /// <summary>
    /// Returns the first path segment after a leading '/', or null for a null, empty or relative
    /// path; "/" alone yields an empty string, not null.
    /// </summary>
    public static String getRootID(String iPath)
      {
        if (iPath==null) return null;
        StringBuilder buffer=new StringBuilder(10);
        if (iPath.Length==0 || !(iPath[0]=='/'))
          return null;
        // Stops at the second '/' or the end of the string, so "/Cmd1" and "/Cmd1/x" both give
        // "Cmd1".
        for(int i=1;i<iPath.Length;i++)
          {
            char c=iPath[i];
            if (c=='/') break;
            buffer.Append(c);
          }
        return buffer.ToString();
      }

    /// <summary>
    /// Hides the base static render with an identical body, so calls inside this class bind here.
    /// </summary>
    public static new CATXMLNode render(CATDialog iDialog , CATXMLRenderer iRenderer)
      {
        if (iDialog == null)
          return null;
        if (iDialog.getAsyncRefreshable()) {
          _traceCallback.traceText("Asynch Refreshable: "+iDialog);
          CATXMLCallbackServlet.listen(iDialog);
        }
        System.Object extension=iDialog.getExtension("xml");
        if (extension==null) return null;
        return ((CATXMLWidgetRenderer)extension).get(iDialog,iRenderer);
      }
    
    /// <summary>
    /// Same queueing rule as the base, applied to this class's own _creation vector.
    /// </summary>
    public override void logCreation(CATDialog iDialog)
      {
        if (!_creation.contains(iDialog))
          {
            _creation.addElement(iDialog);
            iDialog.addCallback(iDialog.getDestroyNotification(),this,"onNewWidgetDestroy",null);
          }
      }
      
    /// <summary>
    /// Removes a destroyed dialog from this class's own pending queue.
    /// </summary>
    public override void onNewWidgetDestroy(CATDialog iDialog,CATNotification iNotification,System.Object iData)
      {
        if (_creation.contains(iDialog)) _creation.removeElement(iDialog);
      }

    /// <summary>
    /// Same lookup-and-queue behaviour as the base sendMessage; it is redeclared so callers naming
    /// CATXMLRenderer2 bind to it.
    /// </summary>
    public new static void sendMessage(CATDialog iDialog,String iMessage,sbyte[] iData)
      {
        // Gets the renderer for the document
        CATDocumentManager documentManager = CATDocumentManager.getDocumentManager(iDialog);
        if (documentManager == null) return ;
        CATSessionManager sessionManager = CATSessionManager.getSessionManager(iDialog.getSession());
        if (sessionManager == null) return;
        System.Object renderer=sessionManager.getRenderer(documentManager,"xml");
        if (renderer != null && renderer is CATXMLRenderer)	// It may be a renderer different from the xml one
          {
            CATXMLNode messageNode = new CATXMLNode(iMessage);
            messageNode.setFirstContent(CATUtilities.encodeBinary(iData));
            ((CATXMLRenderer)renderer).logMessage(messageNode);
          }
      }

    public override String getResourceURI(String iResource) { return _resourceURI + iResource; }

    private static CATIMonitor _trace = new CATTrace("CATXMLRenderer2");
    private static CATIMonitor _traceCallback = new CATTrace("CATXMLCallback");
    private static java.util.Hashtable _renderers;

    /// <summary>
    /// Own pending EventLog, separate from the private base field, which this class never touches.
    /// </summary>
    private CATXMLNode _log;
    /// <summary>
    /// Session this renderer serves; it supplies the environment, install path and theme values.
    /// </summary>
    private CATSession _session = null;
    private String _resourceURI = "/";
    private java.util.Vector _creation = new java.util.Vector();
  }

/// <summary>
/// Servlet for the single-root protocol: one "Root" command window per session, with one
/// CATXMLRenderer attached to it.
/// </summary>
public class CATXMLServlet : CATServlet
  {
    public CATXMLServlet()
      {
      }

    public override void request(String iPathInfo, CATSession iSession, CATServletRequest iRequest)
      {
        _trace.traceText("request(" + iPathInfo + ") - session: " + iSession.getID());
        CATSessionManager sessionManager=CATSessionManager.getSessionManager(iSession);
        // On the first request the session manager, the "Root" window and its renderer are created
        // in turn; later requests find and reuse them.
        if (sessionManager==null)
          CATSessionManager.setSessionManager(iSession,sessionManager=new CATSessionManager(iRequest.getBrowserProperties(), iSession));
        CATDocumentManager documentManager=sessionManager.getCommandWindow("Root");
        if (documentManager==null) documentManager=sessionManager.newCommandWindow("Root", false);
        // Whatever renderer is registered for the "Root" window under "xml" is cast to
        // CATXMLRenderer, so it must be of that type.
        CATXMLRenderer renderer=(CATXMLRenderer)sessionManager.getRenderer(documentManager,"xml");
        if (renderer==null)
          {
            renderer=new CATXMLRenderer();
            renderer.setComponent(documentManager);
            sessionManager.setRenderer(documentManager,"xml",renderer);
            // Clipboard changes in the session are forwarded to the client through this renderer
            // from now on.
            new ClipboardListener(renderer,sessionManager);
            // Queuing the root window makes the first response contain its full CreateComponent
            // description.
            renderer.logCreation(documentManager);
          }
        iRequest.setContentType("text/xml");
        // The optional Root request parameter becomes the base for resolving event Source paths.
        renderer.processMessage(iRequest.getInput(),iRequest.getOutput(),(String)iRequest.getParameters().get("Root"));
      }
      
    /// <summary>
    /// Forwards session clipboard changes to the client as Clipboard nodes queued on a renderer.
    /// </summary>
    public class ClipboardListener
      {
        public ClipboardListener(CATXMLRenderer _renderer,CATSessionManager _sessionManager)
          {
            // The renderer and session manager travel as a two-element array in the callback data,
            // in that order, which onClipboardChanged relies on.
            _sessionManager.addCallback(CATPrivate._clipboardChanged,this,"onClipboardChanged",new object[2] {_renderer, _sessionManager});
          }

        /// <summary>
        /// Reads the current clipboard from the session manager and queues it; the message reaches
        /// the client with the next response that writes the log.
        /// </summary>
        public virtual void onClipboardChanged(CATDialog iDialog, CATNotification iNotification, object iData)
          {           
            CATXMLNode clipNode = new CATXMLNode("Clipboard");
            object[] fields = (object[])iData;
            clipNode.setAttr("Value",((CATSessionManager)fields[1]).getClipboard());
            ((CATXMLRenderer)fields[0]).logMessage(clipNode);
          }
      }
    

    private bool _ready=false;
    private java.lang.Throwable _initException=null;

    /// <summary>
    /// Trace channel for request logging.
    /// </summary>
    private static CATTrace _trace = new CATTrace("CATXMLServlet");
  }

/// <summary>
/// Servlet for the command-window protocol: one CATXMLRenderer2 per session, stored in the session
/// property "CATXMLRenderer2".
/// </summary>
public class CATXMLServlet2 : CATServlet
  {
    public CATXMLServlet2() 
      {
      }

    public override void request(String iPathInfo, CATSession iSession, CATServletRequest iRequest)
      {
        _trace.traceText("request(" + iPathInfo + ") - session: " + iSession.getID());
        CATXMLRenderer2 renderer=(CATXMLRenderer2)iSession.getProperty("CATXMLRenderer2");
        // Created on the first request of a session; later requests reuse the stored instance and
        // its pending log.
        if (renderer==null) iSession.setProperty("CATXMLRenderer2",renderer=new CATXMLRenderer2(iSession));
        iRequest.setContentType("text/xml");
        // All request parameters are passed to the renderer, which only traces them.
        renderer.processMessage(iSession,iRequest,iRequest.getInput(),iRequest.getOutput(),iRequest.getParameters());
      }
      
    private static CATTrace _trace = new CATTrace("CATXMLServlet2");
  }
#pragma warning restore 0618
public partial class CATXMLUtilities
  {
    /// <summary>
    /// Memoizes pixel widths for one font, keyed by Character for single characters and by String
    /// for whole strings, in the same table; the two key types never collide.
    /// </summary>
    private class FontSizer
      {
        public FontSizer(CATIFont iFont)
          {
            _font=iFont;
            _char2Width=new java.util.Hashtable();
          }

        /// <summary>
        /// The first call per character measures it through the font, and later calls come from the
        /// cache.
        /// </summary>
        public virtual int getCharSize(char c)
          {
            java.lang.Character key=new java.lang.Character(c);
            java.lang.Integer width=(java.lang.Integer)_char2Width.get(key);
            if (width!=null) return width.intValue();

            CATSize dim=_font.getStringDimension(new String(new char[] { c }));
            _char2Width.put(key,new java.lang.Integer(dim.w));
            return dim.w;
          }
          
        /// <summary>
        /// Caches whole-string widths, used for the truncation sequence; measuring the string as a
        /// whole can differ from summing its characters.
        /// </summary>
        public virtual int getStringSize(String iString)
          {
            java.lang.Integer width=(java.lang.Integer)_char2Width.get(iString);
            if (width!=null) return width.intValue();

            CATSize dim=_font.getStringDimension(iString);
            _char2Width.put(iString,new java.lang.Integer(dim.w));
            return dim.w;
          }
          
        private CATIFont _font;
        private java.util.Hashtable _char2Width;
      }
    
    /// <summary>
    /// Scales the width of the 12-character sample string to iNbChars with integer division; for
    /// example, a sample of 72 px and 5 chars gives 72*5/12 = 30.
    /// </summary>
    public static int getAverageWidthInPixels(int iNbChars, CATIFont iFont)
      {
        return (getWidthInPixels(_averageString, iFont) * iNbChars / _averageString.Length);
      }
    
    /// <summary>
    /// Sums cached single-character widths rather than measuring the string in one call; an empty
    /// string gives 0.
    /// </summary>
    public static int getWidthInPixels(String iStr, CATIFont iFont)
      {
        // Sizers are cached per font object for the lifetime of the process in the static
        // _font2Sizer table.
        FontSizer sizer=(FontSizer)_font2Sizer.get(iFont);
        if (sizer==null)
          {
            sizer = new FontSizer(iFont);
            _font2Sizer.put(iFont,sizer);
          }

        int width=0;
        int l=iStr.Length;
        char[] cs=new char[l];
        iStr.CopyTo(0, cs, 0, l);
        for(int i=0;i<cs.Length;i++)
          width+= sizer.getCharSize(cs[i]);
        
        return width;
      }
    
    /// <summary>
    /// Cuts iStr so that its kept prefix plus iTruncSeq fits iMaxWidth, and returns null when the
    /// whole string already fits.
    /// </summary>
    public static String truncate(String iStr, CATIFont iFont, int iMaxWidth, String iTruncSeq)
      {
        FontSizer sizer=(FontSizer)_font2Sizer.get(iFont);
        if (sizer==null)
          {
            sizer = new FontSizer(iFont);
            _font2Sizer.put(iFont,sizer);
          }

        int width=0;
        int l=iStr.Length;
        int l_iTruncSeq=iTruncSeq.Length;
        // Sized for the string plus the sequence, because the sequence is copied in after the last
        // kept character.
        char[] cs=new char[(l+l_iTruncSeq)];
        iStr.CopyTo(0, cs, 0, l);
        for(int i=0;i<l;i++)
          {
            width+= sizer.getCharSize(cs[i]);
            // Once the running width exceeds the limit, the sequence width is added and characters
            // are given back from the current one until the total fits.
            if (width > iMaxWidth)
              {
                width+=sizer.getStringSize(iTruncSeq);
                // Trace with 10 px characters, a 9 px "..." and a limit of 35 for "abcdef":
                // overflow at i=3 gives 40+9=49, removing d and c leaves 29 at i=1, and "ab..." is
                // returned.
                for(;width>iMaxWidth && i>=0;i--)
                  width-=sizer.getCharSize(cs[i]);
                // If even the sequence alone is too wide, i ends at -1 and the result is only the
                // truncation sequence.
                iTruncSeq.CopyTo(0, cs, i+1, l_iTruncSeq);
                return new String(cs,0,i+l_iTruncSeq+1);
              }
          }
        return null;
      }
    
    /// <summary>
    /// StringTokenizer skips empty tokens, so consecutive or trailing separators add no empty
    /// entries; each token is passed through decodeID.
    /// </summary>
    private static String[] decodeList(String iList, String iSeparator)
      {
        java.util.StringTokenizer tokens = new java.util.StringTokenizer(iList,iSeparator);
        String[] values = new String[tokens.countTokens()];
        int i=0;
        while(tokens.hasMoreTokens())
          values[i++]=decodeID(tokens.nextToken());

        return values;
      }

    private static String[][] decodeListOfList(String iList, String iFirstSep, String iSecondSep)
      {
        // Every character of iFirstSep acts as a separator, and empty groups are dropped before
        // each group is split by iSecondSep.
        String[] lists = iList.Split(iFirstSep.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
        String[][] values = new String[lists.Length][];
        for(int i=0;i<lists.Length;i++)
          values[i]=decodeList(lists[i],iSecondSep);
        return values;
      }

    /// <summary>
    /// Joins the encodeID form of each element with iSep; a null or empty array gives an empty
    /// string.
    /// </summary>
    private static String encodeList(String[] iArray, String iSep)
      {
        StringBuilder result=new StringBuilder();
        if (iArray!=null && iArray.Length>0)
          {
            for(int j=0;j<iArray.Length;j++)
              {
                if (j>0) result.Append(iSep);
                result.Append(encodeID(iArray[j]));
              }
          }

        return result.ToString();
      }

    /// <summary>
    /// Joins the encoded inner lists with iFirstSep; a null inner array contributes an empty
    /// segment.
    /// </summary>
    private static String encodeListOfList(String[][] iArray , String iFirstSep, String iSecondSep)
      {
        StringBuilder result=new StringBuilder();
        if (iArray!=null && iArray.Length>0)
          {
            for(int j=0;j<iArray.Length;j++)
              {
                if (j>0) result.Append(iFirstSep);
                result.Append(encodeList(iArray[j],iSecondSep));
              }
          }

        return result.ToString();
      }

  	/// <summary>
  	/// Reverses encodeID through CATUtilities.decode, using the same escape character and table.
  	/// </summary>
  	public static String decodeID(String iEncodedID)
  	  {
  	    return CATUtilities.decode(_idSpecialChar,_idEncoderTab,iEncodedID);
  	  }

  	public static String[] decodeIDPath(String iEncodedIDPath)
  	  {
  	    return decodeList(iEncodedIDPath,"/");
  	  }

  	public static String[] decodeIDArray(String iEncodedIDList)
  	  {
  	    return decodeList(iEncodedIDList,";");
  	  }

  	/// <summary>
  	/// Splits on ';' into paths, then each path on '/' into decoded IDs, mirroring
  	/// encodeIDPathArray.
  	/// </summary>
  	public static String[][] decodeIDPathArray(String iEncodedIDPathList)
  	  {
  	    return decodeListOfList(iEncodedIDPathList,";","/");
  	  }

  	/// <summary>
  	/// Encodes one ID through CATUtilities.encode, using _idSpecialChar and _idEncoderTab; those
  	/// two values must stay in step with decodeID.
  	/// </summary>
  	public static String encodeID(String iID)
  	  {
  	    return CATUtilities.encode(_idSpecialChar,_idEncoderTab,iID);
  	  }

  	public static String encodeIDArray(String[] iArray)
  	  {
  	    return encodeList(iArray,";");
  	  }

  	public static String encodeIDPath(String[] iArray)
  	  {
  	    return encodeList(iArray,"/");
  	  }

  	public static String encodeIDPathArray(String[][] iArray)
  	  {
  	    return encodeListOfList(iArray,";","/");
  	  }

    /// <summary>
    /// Shared across all threads and fonts, and entries are never removed.
    /// </summary>
    static private java.util.Hashtable _font2Sizer=new java.util.Hashtable();
    /// <summary>
    /// Twelve characters; getAverageWidthInPixels divides by this length.
    /// </summary>
    static private String _averageString="abcdefghijkl";
    /// <summary>
    /// Escape character passed with _idEncoderTab to CATUtilities encode and decode.
    /// </summary>
    static private char _idSpecialChar='_';
    static private char[][] _idEncoderTab=new char[][] {
	    new char[] {'?'},
	    new char[] {',','*','+','.','/',':',';','<','>',' '},
	    new char[] {'*','_','-','.','o','x'},
	    new char[] {'z','a','s','s','e','n','h','a','c','k'}
	  };	  
}

}
