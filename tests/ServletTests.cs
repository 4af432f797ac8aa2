/*
 * Tests CATXMLServlet2 and CATXMLCallbackServlet through Client, with exact expected answers. In
 * the async tests a second Client shares the main client's session but posts to the callback
 * servlet. A setter on an async-refreshable label then produces an Event that arrives on a
 * callback post rather than on the main one. The last test starts Example.Program on a free local
 * port and posts raw event logs over HTTP to its xml servlet.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjsystem;
using Xunit;

// The xml2 and callback servlets, and the example host serving all three over HTTP.
public class ServletTests
{
    [Fact]
    public void Xml2ConnectionAnswersTheEnvironmentAndTheTheme()
    {
        // The environment closes with the value 50, which NewSession sets last, and the theme
        // follows.
        Assert.Contains("Value=\"50\"/></Environment><Theme Name=\"Default\"/></EventLog>", new Client(new CATXMLServlet2()).post("<Connection/>"));
    }

    [Fact]
    public void Xml2ActivatesConnectsAndRoutesByRootID()
    {
        // The servlet is passed in, so no initial post renders anything before the ActivateCmd
        // below.
        Client c = new Client(new CATXMLServlet2());
        // Activating command TestCmd under window ID W answers with a CreateComponent for the new
        // window, titled after the command.
        Assert.Contains("<CreateComponent Source=\"/W\"><" + Client.W + "CATDocumentManager Name=\"W\" Visibility=\"true\" Title=\"TestCmd\"><TestCmd", c.post("<ActivateCmd ID=\"W\" Command=\"TestCmd\"/>"));
        CATButton button = (CATButton)c.window("W").search("/W/TestCmd/B");
        c.calls.listen(button, button.getButtonActivatedNotification());
        c.post("<Button Source=\"/W/TestCmd/B\"/>");
        Assert.Equal(new[] { "B" }, c.calls);
        // Reconnecting to an existing path sends that component again as a CreateComponent. The
        // button now has HasButtonListeners="true", since a callback was added after its first
        // rendering.
        Assert.Contains("<CreateComponent Source=\"/W/TestCmd/B\"><" + Client.W + "CATButton Name=\"B\" Visibility=\"true\" HasButtonListeners=\"true\"/>", c.post("<ConnectCmd ID=\"W\" RootPath=\"/W/TestCmd/B\"/>"));
        // Closing the command's frame destroys the button before the frame.
        Assert.Equal("<?xml version=\"1.0\"?>\n<EventLog><DestroyComponent Source=\"/W/TestCmd/B\"/><DestroyComponent Source=\"/W/TestCmd\"/></EventLog>", c.post("<ConnectCmd ID=\"W\" RootPath=\"/W/TestCmd/B\"/><DialogFrame Source=\"/W/TestCmd\"/>"));
        // Connecting to an unknown window U or an unknown path /W/X is answered with only the XML
        // declaration.
        Assert.Equal("<?xml version=\"1.0\"?>\n", c.post("<ConnectCmd ID=\"U\" RootPath=\"/U\"/><ConnectCmd ID=\"W\" RootPath=\"/W/X\"/>"));
        // An event for a path under an unknown window, or for a path without a leading slash, is
        // answered with a DestroyAll naming that same source.
        Assert.Contains("<DestroyAll Source=\"/V/X\"/><DestroyAll Source=\"X\"/>", c.post("<Button Source=\"/V/X\"/><Button Source=\"X\"/>"));
        CATXMLRenderer2.sendMessage(c.window("V"), "Blob", new sbyte[] { 1 });
        // A message is answered on the main client's next post, its bytes base64 encoded: {1}
        // gives "AQ==".
        Assert.Contains("<EventLog><Blob>AQ==</Blob></EventLog>", c.post(""));
        Assert.NotNull(c.window("Root"));
    }

    [Fact]
    public void CallbackTimesOutThenSendsTheAsyncRefresh()
    {
        Client c = new Client();
        CATLabel label = new CATLabel(c.window(), "L");
        label.setAsyncRefreshable(true);
        c.post("");
        // No initial post, since a servlet is given; this client only reads what the shared
        // session queues for callbacks.
        Client callback = new Client(new CATXMLCallbackServlet(), c.session);
        // With nothing queued, the callback post is expected to answer <Timeout/> and no event
        // log.
        Assert.Equal("<?xml version=\"1.0\"?>\n<Timeout/>", callback.post(""));
        label.setTitle("late");
        // The title change made after the timeout arrives on the next callback post.
        Assert.Contains("<EventLog><Event Source=\"/Root/L\" Title=\"late\"/></EventLog>", callback.post(""));
    }

    [Fact]
    public void Xml2WindowReachesTheCallbackServletAndSendMessage()
    {
        Client c = new Client(new CATXMLServlet2());
        Client callback = new Client(new CATXMLCallbackServlet(), c.session);
        // The callback client polls once before the command exists. The label created afterwards
        // must still send its later changes to the callback servlet.
        callback.post("");
        c.post("<ActivateCmd ID=\"W\" Command=\"AsyncCmd\"/>");
        CATLabel label = (CATLabel)c.window("W").search("/W/AsyncCmd/L");
        label.setTitle("late");
        Assert.Contains("<EventLog><Event Source=\"/W/AsyncCmd/L\" Title=\"late\"/></EventLog>", callback.post(""));
        CATXMLRenderer2.sendMessage(label, "Blob", new sbyte[] { 1, 2, 3 });
        // A message sent through the label reaches its window and comes back on the main post: {1,
        // 2, 3} gives "AQID".
        Assert.Contains("<EventLog><Blob>AQID</Blob></EventLog>", c.post(""));
        CATSession fresh = Client.NewSession();
        // A renderer on a session no request has touched, fed an empty input stream, is still
        // expected to set up a session manager for it.
        new CATXMLRenderer2(fresh).processMessage(new java.io.ByteArrayInputStream(new sbyte[0]), new java.io.OutputStream(new System.IO.MemoryStream()), null);
        Assert.NotNull(CATSessionManager.getSessionManager(fresh));
    }

    [Fact]
    public void ExampleServesOverHttpWithACookieSession()
    {
        // Port 0 lets the OS choose a free port. The probe is stopped so that the example can bind
        // that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        CATServletManager manager = Example.Program.serve(port);
        try
        {
            HttpClient http = new HttpClient();
            // The first path segment, xml, picks the servlet. HttpClient's default handler keeps
            // the CATSession cookie, so both posts share one session.
            Func<String, String> post = events => http.PostAsync("http://127.0.0.1:" + port + "/xml", new StringContent(events)).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("<Theme Name=\"Default\"/><CreateComponent Source=\"/Root\">", post("<EventLog><Connection/></EventLog>"));
            // The second post, in the same session, has nothing new to send, so the answer is only
            // the declaration.
            Assert.Equal("<?xml version=\"1.0\"?>\n", post("<EventLog/>"));
        }
        finally
        {
            // Closing the listener ends the accept loop, even when an assertion failed.
            manager.stop();
        }
    }
}

/// <summary>
/// Marks its label async-refreshable when built, so the label's later changes go to the callback
/// servlet.
/// </summary>
public class AsyncCmd : CATDialogFrame
{
    public AsyncCmd(CATDialog iParent, String iName) : base(iParent, iName) { new CATLabel(this, "L").setAsyncRefreshable(true); }
}
