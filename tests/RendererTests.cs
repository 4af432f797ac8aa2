using System;
using System.IO;
using System.Text;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjsystem;
using Xunit;

public class RendererTests
{
    [Fact]
    public void ConnectionAnswersTheEnvironmentAndTheTheme()
    {
        CATSession session = Helper.NewSession();
        CATXMLRenderer renderer = new CATXMLRenderer();
        renderer.setComponent(new CATDocumentManager("Root", session));
        MemoryStream output = new MemoryStream();
        renderer.processMessage(new java.io.InputStream(new MemoryStream(Encoding.UTF8.GetBytes("<EventLog><Connection/></EventLog>"))), new java.io.OutputStream(output), null);
        String answer = Encoding.UTF8.GetString(output.ToArray());
        Assert.Contains("<Variable Name=\"CATInstallPath\" Value=\"" + AppContext.BaseDirectory + "\"/>", answer);
        Assert.Contains("<Theme Name=\"Default\"/>", answer);
    }
}
