using System;
using com.quavanex.catjdialog.catjdpublic;
using com.quavanex.catjsystem;
using catjsymonitor = com.quavanex.catjsystem.catjsymonitor;
using java.util;
using java.io;
using com.quavanex.catjdialog.catjdgxml;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;

namespace com.quavanex.catjdialog.catjdgxml
{
/// <summary>
/// Each request blocks until a dialog posts itself to the session queue or the server interval
/// elapses, then answers with Timeout or the rendered events.
/// </summary>
public class CATXMLCallbackServlet : CATServlet
{
	private static catjsymonitor.CATIMonitor _trace = new CATTrace("CATXMLCallbackServlet");

    [JavaThrownExceptions("1;java/io/IOException;")]
    public override void request(String iPathInfo, CATSession iSession,CATServletRequest iRequest)
    {
        _trace.traceText("(XML) request(" + iPathInfo + ") - session: " + iSession.getID() + " - parameters: " + iRequest.getParameters());

		//find CATMessageQueue for current callback session
		CATMessageQueue messageQueue = (CATMessageQueue) iSession.getProperty("CallbackQueueXML");

        //if not found, create it
        if (messageQueue == null)
        {
            messageQueue = CATMessageQueue.newQueue("XMLCallback");
            iSession.setProperty("CallbackQueueXML", messageQueue);
        }

        //wait for a notification
        CATAsyncCallbackServer server = (CATAsyncCallbackServer) CATServerManager.getServer(iSession.getEnv(), "CATAsyncCallback");
        // A null result means the interval elapsed with no dialog posted.
        CATDialog notify = (CATDialog) messageQueue.waitMessage(server.getInterval());

        CATXMLNode root = null;
        //if null notification, send a timeout answer
        if (notify == null)
        {
            root = new CATXMLNode("Timeout");
            _trace.traceText("(XML) Timeout");

            iRequest.setContentType("text/xml");
			// UTF-8 matches the declaration written next, which names no encoding and so defaults
			// to UTF-8.
			OutputStreamWriter os = new OutputStreamWriter(iRequest.getOutput(), "UTF8");
            os.write("<?xml version=\"1.0\"?>\n");
            root.streamNode(os);
            os.flush();
            os.close();
        }
        else
        {
            _trace.traceText("(XML) Notification from widget: " + notify + " in session: " + iSession.getID());

            CATSessionManager sManager = CATSessionManager.getSessionManager(iSession);
            CATDocumentManager docManager = CATDocumentManager.getDocumentManager(notify);
            CATXMLRenderer renderer = (CATXMLRenderer) sManager.getRenderer(docManager, "xml");
            if(renderer == null)
            {
                _trace.traceText("(XML) no XMLRenderer!");
                // Returns without writing any response or content type.
                return;
            }

            iRequest.setContentType("text/xml");
            
            // processMessage gets a fixed empty EventLog as input, carrying no client events,
            // together with the path of the notifying dialog.
            String text = "<?xml version=\"1.0\"?>\n<EventLog></EventLog>";
            InputStream input = new ByteArrayInputStream( StringImpl.getBytes(text) );

            renderer.processMessage(input, iRequest.getOutput(), notify.getPath());
        }
    }


	/// <summary>
	/// Only dialogs flagged as async-refreshable get the listener.
	/// </summary>
	public static void listen(CATDialog iDialog)
	{
		if( iDialog.getAsyncRefreshable() )
			_listener.listen( iDialog );
	}


	public class Listener
	{
		public virtual void listen(CATDialog iDialog)
		{
			iDialog.addCallback(CATPrivate._asynchronousRefresh, this, "onAsynchRefresh", null);
		}

		/// <summary>
		/// The dialog itself is queued; the waiting request uses it to find its document and
		/// renderer.
		/// </summary>
		public virtual void onAsynchRefresh(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{
			CATMessageQueue messageQueue = (CATMessageQueue) iDialog.getSession().getProperty("CallbackQueueXML");
	        if (messageQueue == null) return;
		    messageQueue.sendMessage(iDialog);
		}
	}

	/// <summary>
	/// One listener is shared by all dialogs; its callbacks get null data.
	/// </summary>
	private static Listener _listener = new Listener();


}
}
