/*
 * Tests the XML servlet end to end by posting XML requests through a Client helper and checking
 * the XML event log text it answers. Each test builds a session, changes components in its window
 * tree or posts events, and then checks both the answer and the resulting state. Assertions
 * compare exact strings, so attribute order and names in the renderer's output matter. A second
 * Client built with an existing session shares that session's state across servlets.
 */
using System;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdgxml;
using Xunit;

public class XmlServletTests
{
    [Fact]
    public void ConnectionAnswersTheEnvironmentTheThemeAndTheRootOnce()
    {
        Client client = new Client(new CATXMLServlet());
        // The first post of a Connection answers the environment, the theme and the root document
        // manager's creation.
        Assert.Equal("<?xml version=\"1.0\"?>\n<EventLog><Environment><Variable Name=\"CATInstallPath\" Value=\"" + AppContext.BaseDirectory + "\"/><Variable Name=\"CATAsyncCallbackInterval\" Value=\"50\"/></Environment><Theme Name=\"Default\"/>"
            + "<CreateComponent Source=\"/Root\"><" + Client.W + "CATDocumentManager Name=\"Root\" Visibility=\"true\"/></CreateComponent></EventLog>", client.post("<Connection/>"));
        // An empty follow-up post answers only the XML header, so the root is not sent again.
        Assert.Equal("<?xml version=\"1.0\"?>\n", client.post(""));
    }

    [Fact]
    public void VirtualNLSShowsTheKeys()
    {
        Client client = new Client();
        client.post("<VirtualNLS VirtualNLS=\"true\"/>");
        // The flag is set by one request and read by a later request on the same session through
        // another servlet. The title then shows as the resource key itself.
        Assert.Contains("CATDocumentManager Name=\"W\" Visibility=\"true\" Title=\"TestCmd.Title\">", new Client(new CATXMLServlet2(), client.session).post("<ActivateCmd ID=\"W\" Command=\"TestCmd\"/>"));
    }

    [Fact]
    public void ClipboardIsEchoed()
    {
        Client client = new Client();
        Assert.Contains("<EventLog><Clipboard Value=\"copied\"/></EventLog>", client.post("<Clipboard Value=\"copied\"/>"));
        // The posted clipboard value is stored in the session manager as well as echoed.
        Assert.Equal("copied", CATSessionManager.getSessionManager(client.session).getClipboard());
    }

    [Fact]
    public void DocumentManagerActivatesTheCommand()
    {
        Client client = new Client();
        Assert.Contains("<CreateComponent Source=\"/Root/TestCmd\"><TestCmd Name=\"TestCmd\" Visibility=\"true\"><" + Client.W + "CATButton Name=\"B\" Visibility=\"true\" HasButtonListeners=\"false\"/></TestCmd></CreateComponent>", client.post("<DocumentManager Source=\"/Root\" Command=\"TestCmd\"/>"));
        Assert.IsType<TestCmd>(client.window().search("/Root/TestCmd"));
    }

    [Fact]
    public void UnknownSourceDestroysAll()
    {
        // A source path that matches no component is answered with DestroyAll for that path.
        Assert.Contains("<EventLog><DestroyAll Source=\"/Root/None\"/></EventLog>", new Client().post("<Button Source=\"/Root/None\"/>"));
    }

    [Fact]
    public void RootParameterRoutesUnderTheRoot()
    {
        Client client = new Client();
        client.post("<DocumentManager Source=\"/Root\" Command=\"TestCmd\"/>");
        CATButton button = (CATButton)client.window().search("/Root/TestCmd/B");
        client.calls.listen(button, button.getButtonActivatedNotification());
        // The second argument is a root path, and the source is resolved beneath it, so
        // "/TestCmd/B" reaches "/Root/TestCmd/B".
        client.post("<Button Source=\"/TestCmd/B\"/>", "/Root/TestCmd");
        Assert.Equal(new[] { "B" }, client.calls);
        // A DialogFrame event without a source targets the root path, and its answer destroys that
        // component.
        Assert.Contains("<DestroyComponent Source=\"/Root/TestCmd\"/>", client.post("<DialogFrame/>", "/Root/TestCmd"));
    }

    [Fact]
    public void LifeCycleIsSent()
    {
        Client client = new Client();
        CATDialogFrame frame = new CATDialogFrame(client.window(), "F");
        // The empty post flushes the frame's creation, so the next answer holds only the label.
        client.post("");
        CATLabel label = new CATLabel(frame, "L");
        Assert.Contains("<CreateComponent Source=\"/Root/F/L\"><" + Client.W + "CATLabel Name=\"L\" Visibility=\"true\"/></CreateComponent>", client.post(""));
        label.setVisibility(false);
        Assert.Contains("<Event Source=\"/Root/F/L\" Visibility=\"false\"/>", client.post(""));
        label.requestDestruction();
        // A component created and destroyed between two posts never appears in any answer.
        new CATLabel(frame, "G").requestDestruction();
        String answer = client.post("<Clipboard/>");
        Assert.Contains("<DestroyComponent Source=\"/Root/F/L\"/>", answer);
        Assert.DoesNotContain("/Root/F/G", answer);
        Assert.Null(client.window().search("/Root/F/L"));
    }

    [Fact]
    public void SendMessageIsAnsweredInBase64()
    {
        Client client = new Client();
        CATXMLRenderer.sendMessage(new CATLabel(client.window(), "L"), "Data", new sbyte[] { 1, 2, 3 });
        // Bytes 1, 2, 3 split into the sixes 0, 16, 8, 3, which encode as "AQID".
        Assert.Contains("<Data>AQID</Data>", client.post(""));
    }

    [Fact]
    public void ResourceURIIsUnderTheFileServlet()
    {
        Client client = new Client();
        CATXMLRenderer renderer = (CATXMLRenderer)CATSessionManager.getSessionManager(client.session).getRenderer(client.window(), "xml");
        // The relative resource name is prefixed with "/file/".
        Assert.Equal("/file/img.png", renderer.getResourceURI("img.png"));
    }
}
