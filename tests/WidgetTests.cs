/*
 * Every test builds its widget under Root after the Client constructor has rendered Root. The next
 * empty post therefore answers with the new widget's markup, and a setter's change comes back as
 * an Event on a later post. Client events are posted as elements whose Source is the widget path,
 * such as /Root/B. xUnit creates a new instance per test, so each test starts with its own session
 * and an empty recorder.
 */
using System;
using com.quavanex.catjdialog;
using Xunit;

// Each widget as an application builds it under the window Root: its rendering, the client's event reaching
// the application's callback, and the Event pushed after a setter.
public class WidgetTests
{
    const String W = Client.W;
    Client c = new Client();

    [Fact]
    public void Button()
    {
        CATButton b = new CATButton(c.window(), "B");
        b.setTitle("Go");
        c.calls.listen(b, b.getButtonActivatedNotification());
        // listen ran before this render, so the button reports HasButtonListeners="true".
        Assert.Contains("<" + W + "CATButton Name=\"B\" Visibility=\"true\" Title=\"Go\" HasButtonListeners=\"true\"/>", c.post(""));
        c.post("<Button Source=\"/Root/B\"/>");
        Assert.Equal(new[] { "B" }, c.calls);
        b.setTitle("Stop");
        // The Event carries only the changed Title.
        Assert.Contains("<Event Source=\"/Root/B\" Title=\"Stop\"/>", c.post(""));
    }

    [Fact]
    public void CheckBox()
    {
        CATCheckBox b = new CATCheckBox(c.window(), "C");
        c.calls.listen(b, b.getStateChangedNotification());
        Assert.Contains("<" + W + "CATCheckBox Name=\"C\" Visibility=\"true\" State=\"false\" HasListeners=\"true\"/>", c.post(""));
        // The posted State is applied to the widget, and its callback is then recorded.
        c.post("<CheckBox Source=\"/Root/C\" State=\"true\"/>");
        Assert.True(b.getState());
        Assert.Equal(new[] { "C" }, c.calls);
        b.setState(false);
        Assert.Contains("<Event Source=\"/Root/C\" State=\"false\"/>", c.post(""));
    }

    [Fact]
    public void RadioButton()
    {
        CATRadioButton b = new CATRadioButton(c.window(), "R");
        // listen comes after this render, so the radio button reports HasListeners="false", unlike
        // the check box above.
        Assert.Contains("<" + W + "CATRadioButton Name=\"R\" Visibility=\"true\" State=\"false\" HasListeners=\"false\"/>", c.post(""));
        c.calls.listen(b, b.getStateChangedNotification());
        c.post("<RadioButton Source=\"/Root/R\" State=\"true\"/>");
        Assert.True(b.getState());
        Assert.Equal(new[] { "R" }, c.calls);
        b.setState(false);
        Assert.Contains("<Event Source=\"/Root/R\" State=\"false\"/>", c.post(""));
    }

    [Fact]
    public void ComboBox()
    {
        CATComboBox b = new CATComboBox(c.window(), "C");
        b.setItems(new[] { "x", "y" });
        c.calls.listen(b, b.getComboActivatedNotification());
        Assert.Contains("HasComboBoxListeners=\"true\"><Item Title=\"x\"/><Item Title=\"y\"/></" + W + "CATComboBox>", c.post(""));
        c.post("<ComboBox Source=\"/Root/C\" Selection=\"y\"/>");
        Assert.Equal("y", b.getSelection());
        Assert.Equal(new[] { "C" }, c.calls);
        b.setSelection("x");
        b.setItems(new[] { "z" });
        // Two setters before one post give two Events in call order: the selection, then the item
        // list as Modify="Items".
        Assert.Contains("<Event Source=\"/Root/C\" Selection=\"x\"/><Event Source=\"/Root/C\" Modify=\"Items\"><Item Title=\"z\"/></Event>", c.post(""));
    }

    [Fact]
    public void TextField()
    {
        CATTextField t = new CATTextField(c.window(), "T");
        c.calls.listen(t, t.getTextModifiedNotification());
        Assert.Contains("<" + W + "CATTextField Name=\"T\" Visibility=\"true\" Text=\"\"/>", c.post(""));
        // The client's own text change is not echoed back; the answer is only the declaration.
        Assert.Equal("<?xml version=\"1.0\"?>\n", c.post("<TextField Source=\"/Root/T\" Text=\"hi\"/>"));
        Assert.Equal("hi", t.getText());
        Assert.Equal(new[] { "T" }, c.calls);
        t.setText("say \"x\"");
        // Quotes in the text are expected as ^ in the Event: say "x" becomes say ^x^.
        Assert.Contains("<Event Source=\"/Root/T\" Type=\"TextChanged\" Text=\"say ^x^\"/>", c.post(""));
    }

    [Fact]
    public void Label()
    {
        CATLabel l = new CATLabel(c.window(), "L");
        l.setTitle("a");
        Assert.Contains("<" + W + "CATLabel Name=\"L\" Visibility=\"true\" Title=\"a\"/>", c.post(""));
        l.setTitle("b");
        Assert.Contains("<Event Source=\"/Root/L\" Title=\"b\"/>", c.post(""));
    }

    [Fact]
    public void LiveLabel()
    {
        CATLiveLabel l = new CATLiveLabel(c.window(), "L");
        // No Title attribute is written when no title was set.
        Assert.Contains("<" + W + "CATLiveLabel Name=\"L\" Visibility=\"true\"/>", c.post(""));
        l.setTitle("b");
        Assert.Contains("<Event Source=\"/Root/L\" Title=\"b\"/>", c.post(""));
    }

    [Fact]
    public void WebLink()
    {
        CATWebLink l = new CATWebLink(c.window(), "L");
        l.setImage("i.png");
        Assert.Contains("<" + W + "CATWebLink Name=\"L\" Visibility=\"true\" Image=\"i.png\"/>", c.post(""));
        l.setTitle("b");
        // The Event after setTitle repeats the image as well.
        Assert.Contains("<Event Source=\"/Root/L\" Title=\"b\" Image=\"i.png\"/>", c.post(""));
    }

    [Fact]
    public void Link()
    {
        CATLink l = new CATLink(c.window(), "L");
        l.setImage("a.png");
        c.calls.listen(l, l.getNavigateNotification());
        Assert.Contains("<" + W + "CATLink Name=\"L\" Visibility=\"true\" Image=\"a.png\"/>", c.post(""));
        c.post("<Link Source=\"/Root/L\"/>");
        Assert.Equal(new[] { "L" }, c.calls);
        l.setImage("b.png");
        Assert.Contains("<Event Source=\"/Root/L\" Image=\"b.png\"/>", c.post(""));
    }

    [Fact]
    public void DialogFrameClosedByTheClient()
    {
        CATDialogFrame f = new CATDialogFrame(c.window(), "F");
        f.setTitle("t");
        new CATButton(f, "B");
        Assert.Contains("<" + W + "CATDialogFrame Name=\"F\" Visibility=\"true\" Title=\"t\"><" + W + "CATButton Name=\"B\"", c.post(""));
        // Closing from the client destroys child B before F, and F is then gone from the tree.
        Assert.Contains("<EventLog><DestroyComponent Source=\"/Root/F/B\"/><DestroyComponent Source=\"/Root/F\"/></EventLog>", c.post("<DialogFrame Source=\"/Root/F\"/>"));
        Assert.Null(c.window().search("/Root/F"));
    }

    [Fact]
    public void DialogBox()
    {
        CATDialogBox d = new CATDialogBox(c.window(), "D");
        new CATLabel(d, "L");
        c.calls.listen(d, d.getOKNotification(), "ok");
        c.calls.listen(d, d.getAPPLYNotification(), "apply");
        c.calls.listen(d, d.getCANCELNotification(), "cancel");
        c.calls.listen(d, d.getCLOSENotification(), "close");
        Assert.Contains("<" + W + "CATDialogBox Name=\"D\" Visibility=\"true\" Style=\"0\" OKTitle=\"OK\" OKEnable=\"true\" APPLYTitle=\"Apply\" APPLYEnable=\"true\" CANCELTitle=\"Cancel\" CANCELEnable=\"true\"><" + W + "CATLabel", c.post(""));
        c.post("<B Source=\"/Root/D\" Type=\"OK\"/><B Source=\"/Root/D\" Type=\"CANCEL\"/><B Source=\"/Root/D\" Type=\"APPLY\"/><B Source=\"/Root/D\" Type=\"CLOSE\"/>");
        // Four button events yield six recorded calls, so some button types fire more than one
        // notification. The expected list fixes their order.
        Assert.Equal(new[] { "ok", "close", "cancel", "apply", "cancel", "close" }, c.calls);
        d.setStyle(2);
        d.setButton("APPLY", "Save", false);
        // After setButton, the Event lists all three buttons. The changed one appears with
        // Name="Apply", not the type "APPLY" that setButton was given.
        Assert.Contains("<Event Source=\"/Root/D\" Style=\"2\"/><Event Source=\"/Root/D\"><Change Name=\"OK\" Title=\"OK\" Enable=\"true\"/><Change Name=\"Apply\" Title=\"Save\" Enable=\"false\"/><Change Name=\"Cancel\" Title=\"Cancel\" Enable=\"true\"/></Event>", c.post(""));
        // InternalCLOSE removes the box on the client.
        Assert.Contains("<DestroyComponent Source=\"/Root/D\"/>", c.post("<B Source=\"/Root/D\" Type=\"InternalCLOSE\"/>"));
    }

    [Fact]
    public void FrameLayout()
    {
        CATFrame f = new CATFrame(c.window(), "F");
        f.setDefaultButton(new CATButton(f, "B"));
        // The third argument comes out as W and the fourth as H, the reverse of the attribute
        // order in the markup.
        f.setConstraints("B", new com.quavanex.catjdialog.GC(1, 0, 2, 1, 3, 5));
        f.setColumnResizable(1, 4);
        Assert.Contains("DefaultButton=\"B\"><" + W + "CATButton Name=\"B\" Visibility=\"true\" HasButtonListeners=\"false\"/><GC Name=\"B\" X=\"1\" Y=\"0\" H=\"1\" W=\"2\" J=\"HV\" A=\"TL\"/><Column X=\"1\" W=\"4\"/></" + W + "CATFrame>", c.post(""));
        f.setRowResizable(0, 2);
        // Adding a row weight sends the whole layout again in one Event: constraints, column and
        // row.
        Assert.Contains("<Event Source=\"/Root/F\"><GC Name=\"B\" X=\"1\" Y=\"0\" H=\"1\" W=\"2\" J=\"HV\" A=\"TL\"/><Column X=\"1\" W=\"4\"/><Row Y=\"0\" W=\"2\"/></Event>", c.post(""));
    }

    [Fact]
    public void TabPage()
    {
        CATTabPage t = new CATTabPage(c.window(), "T");
        new CATLabel(t, "P");
        // Each child also gets a Title element carrying its name as NLS.
        Assert.Contains("<" + W + "CATLabel Name=\"P\" Visibility=\"true\"/><Title Name=\"P\" NLS=\"P\"/></" + W + "CATTabPage>", c.post(""));
        t.setSelection("P");
        Assert.Contains("<Event Source=\"/Root/T\" Selection=\"P\"/>", c.post(""));
    }

    [Fact]
    public void Table()
    {
        CATTable t = new CATTable(c.window(), "T");
        Rows rows = new Rows();
        t.setKeyModel(rows);
        c.calls.listen(t, t.getCellActionNotification());
        // Five keys give a region of 0 to 5 with 5 rows and 2 columns. ";" is the encoded empty
        // selection, and the rows follow.
        Assert.Contains("<F>0</F><L>5</L><D>5</D><M>2</M><T><C V=\"C0\" S=\"1\"/><C V=\"C1\" S=\"0\"/></T><S>;</S><R><C V=\"0.0\" K=\"0\"/>", c.post(""));
        rows.count = 1;
        rows.fireContentChanged();
        // After the model shrinks to one key, fireContentChanged sends an UpdateRegion ending at
        // 1.
        Assert.Contains("<Event Source=\"/Root/T\"><UpdateRegion><F>0</F><L>1</L>", c.post(""));
        t.setKeyModel(new Rows());
        // Replacing the model also sends an UpdateRegion, here for the new model's five keys.
        Assert.Contains("<Event Source=\"/Root/T\"><UpdateRegion><F>0</F><L>5</L>", c.post(""));
    }

    [Fact]
    public void TableWindowCellTypesAndSelection()
    {
        CATTable t = new CATTable(c.window(), "T");
        Rows rows = new Rows { count = 100 };
        t.setKeyModel(rows);
        t.setSelectedKeys(new[] { "1", "2/3" });
        t.setLastSort(new CATTableSort(false));
        t.setToolbar(new Menu());
        String answer = c.post("");
        // With 100 keys, only the first 75 rows are sent; the total count of 100 comes in D.
        Assert.Contains("<F>0</F><L>75</L><B><X Y=\"Lopen\"/><X Y=\"L$$$separator$$$\"/><X Y=\"Lmore\"/><X Y=\"Lnone\"/></B><D>100</D><M>2</M><T><C V=\"C0\" S=\"1\" O=\"0\"/>", answer);
        // Each selected key is ID-encoded and followed by ";", so "2/3" is sent as 2_143.
        Assert.Contains("<S>1;2_143;</S>", answer);
        // Key 0 has type 17, so its cell carries both E="true" and the image. Keys 1 to 4 each
        // show one other flag.
        Assert.Contains("<C V=\"0.1\" K=\"0\" E=\"true\" I=\"i.png\"/>", answer);
        Assert.Contains("<C V=\"1.1\" K=\"1\" C=\"true\"/>", answer);
        Assert.Contains("<C V=\"2.1\" K=\"2\" R=\"true\"/>", answer);
        Assert.Contains("<C V=\"3.1\" K=\"3\" S=\"mixed\"/>", answer);
        Assert.Contains("<C V=\"4.1\" K=\"4\" L=\"http://l\"/>", answer);
        // Rows 0 to 74 are present and row 75 is not.
        Assert.Contains("K=\"74\"", answer);
        Assert.DoesNotContain("K=\"75\"", answer);
    }

    [Fact]
    public void Toolbar()
    {
        CATToolbar t = new CATToolbar(c.window(), "T");
        t.setModel(new Menu());
        c.calls.listen(t, t.getItemActivatedNotification());
        // The separator item is sent as an ordinary Item, with its label.
        Assert.Contains("<Item Item=\"open\" Label=\"Lopen\" Image=\"open.png\"/><Item Item=\"$$$separator$$$\" Label=\"L$$$separator$$$\"/>", c.post(""));
        c.post("<Toolbar Source=\"/Root/T\" Item=\"open\"/>");
        Assert.Equal("open", t.getActivatedItem());
        Assert.Equal(new[] { "T" }, c.calls);
    }

    [Fact]
    public void Tree()
    {
        CATTree t = new CATTree(c.window(), "T");
        t.setKeyPathModel(new Keys());
        t.setMenu(new Menu());
        c.calls.listen(t, t.getSelectionNotification());
        c.calls.listen(t, t.getCommandNotification(), "command");
        // The tree is created with only the root node. Its children come on expansion.
        Assert.Contains("HasCallbackOnSelect=\"true\" HasPopup=\"true\"><Event Source=\"/Root/T\" Type=\"Create\" HasPopup=\"true\" DisplayRoot=\"false\"><Node Label=\"Root\" Icon=\"r.png\" Key=\"r\"/></Event>", c.post(""));
        Assert.Contains("<Event Source=\"/Root/T\" Type=\"Expand\" Key=\"r\"><Leaf Label=\"La\" Key=\"a\"/><Leaf Label=\"Lb\" Key=\"b\"/></Event>", c.post("<Tree Source=\"/Root/T\" Type=\"Expand\" Node=\"r\"/>"));
        Assert.True(t.isKeyPathExpanded(new[] { "r" }));
        // A single select is echoed back as a Selection event.
        Assert.Contains("<Event Source=\"/Root/T\" Type=\"Selection\" Selection=\"a\"/>", c.post("<Tree Source=\"/Root/T\" Type=\"SingleSelect\" Node=\"a\"/>"));
        c.post("<Tree Source=\"/Root/T\" Type=\"MultiSelect\" Node=\"b\"/>");
        // The test expects only b selected after the MultiSelect of b.
        Assert.Equal(new[] { "b" }, t.getSelectedKeys());
        Assert.Contains("<Event Source=\"/Root/T\" Node=\"a\" Type=\"DisplayPopup\"><Menu><Item ID=\"open\"", c.post("<Tree Source=\"/Root/T\" Type=\"Popup\" Node=\"a\"/>"));
        c.post("<Tree Source=\"/Root/T\" Type=\"Command\" Node=\"a\" ID=\"check\"/><Tree Source=\"/Root/T\" Type=\"Command\" Node=\"b\"/>");
        // The two selections record the tree name twice, and the two commands record "command"
        // twice.
        Assert.Equal(new[] { "T", "T", "command", "command" }, c.calls);
        // The second Command has no ID, yet the test expects node b with ID open afterwards.
        Assert.Equal("b open", t.getCommandNode() + " " + t.getCommandID());
        t.refresh();
        Assert.Contains("<Event Source=\"/Root/T\" Type=\"Refresh\"/>", c.post(""));
    }

    [Fact]
    public void UploadButton()
    {
        CATUploadButton u = new CATUploadButton(c.window(), "U");
        c.calls.listen(u, u.getUploadNotification());
        Assert.Contains("<" + W + "CATUploadButton Name=\"U\" Visibility=\"true\"/>", c.post(""));
        c.post("<Upload Source=\"/Root/U\" FileName=\"f.bin\">AQID</Upload>");
        // The element text is base64: AQID decodes to bytes 1, 2 and 3.
        Assert.Equal(new sbyte[] { 1, 2, 3 }, u.getData());
        Assert.Equal("f.bin", u.getFileName());
        Assert.Equal(new[] { "U" }, c.calls);
        FailingUpload f = new FailingUpload(c.window(), "F");
        c.post("<Upload Source=\"/Root/F\" FileName=\"f.bin\">AQID</Upload>");
        // When the upload target throws on write, uploadDone is expected to receive the
        // IOException as its info.
        Assert.IsType<java.io.IOException>(f.info);
    }

    [Fact]
    public void UserDialog()
    {
        CATUserDialog d = new CATUserDialog(c.window(), "D");
        new CATLabel(d, "L");
        // The user dialog is written without a Visibility attribute.
        Assert.Contains("<" + W + "CATUserDialog Name=\"D\"><" + W + "CATLabel Name=\"L\" Visibility=\"true\"/></" + W + "CATUserDialog>", c.post(""));
        new CATLabel(d, "M");
        // A child added after the render comes as its own CreateComponent.
        Assert.Contains("<CreateComponent Source=\"/Root/D/M\">", c.post(""));
    }

    [Fact]
    public void Viewer()
    {
        CATViewer v = new CATViewer(c.window(), "V");
        Assert.Contains("<" + W + "CATViewer Name=\"V\" Visibility=\"true\"/>", c.post(""));
        v.setDocuments(new[] { "a.pdf", "b.pdf" });
        // Each document becomes a Document element, in the given order.
        Assert.Contains("<Event Source=\"/Root/V\"><Document URL=\"a.pdf\"/><Document URL=\"b.pdf\"/></Event>", c.post(""));
    }

    [Fact]
    public void WebPartFrameShowsItsFirstChild()
    {
        CATWebPartFrame f = new CATWebPartFrame(c.window(), "F");
        new CATLabel(f, "A");
        new CATLabel(f, "B");
        Assert.Contains("<" + W + "CATWebPartFrame Name=\"F\" Visibility=\"true\"><" + W + "CATLabel Name=\"A\" Visibility=\"true\"/></" + W + "CATWebPartFrame>", c.post(""));
    }

    [Fact]
    public void Wizard()
    {
        CATWizard w = new CATWizard(c.window(), "W");
        new CATLabel(w, "Page");
        new CATFrame(w, "PrivateButtonArea");
        c.calls.listen(w, w.getNextNotification(), "next");
        c.calls.listen(w, w.getPreviousNotification(), "previous");
        c.calls.listen(w, w.getCancelNotification(), "cancel");
        // Only the page is rendered; the PrivateButtonArea frame does not appear.
        Assert.Contains("<" + W + "CATWizard Name=\"W\" Visibility=\"true\"><" + W + "CATLabel Name=\"Page\" Visibility=\"true\"/></" + W + "CATWizard>", c.post(""));
        // Each Button value fires its own notification, recorded here by the data given to listen.
        c.post("<Wizard Source=\"/Root/W\" Button=\"Next\"/><Wizard Source=\"/Root/W\" Button=\"Previous\"/><Wizard Source=\"/Root/W\" Button=\"Cancel\"/>");
        Assert.Equal(new[] { "next", "previous", "cancel" }, c.calls);
        w.setPosition("2");
        Assert.Contains("<Event Source=\"/Root/W\" Position=\"2\"/>", c.post(""));
    }

    [Fact]
    public void Browser()
    {
        CATBrowser b = new CATBrowser(c.window(), "B");
        b.setCommand(new CATLabel(b, "Cmd"));
        // The command is written as its full path, /Root/B/Cmd.
        Assert.Contains("<" + W + "CATBrowser Name=\"B\" Visibility=\"true\" Command=\"/Root/B/Cmd\"><" + W + "CATLabel Name=\"Cmd\"", c.post(""));
        b.setURL("http://u");
        Assert.Contains("<Event Source=\"/Root/B\" URL=\"http://u\"/>", c.post(""));
    }
}

// An upload whose target fails to write; it keeps what uploadDone reports.
public class FailingUpload : CATUploadButton
{
    public object info;
    public FailingUpload(CATDialog iParent, String iName) : base(iParent, iName) {}
    /// <summary>
    /// Returns a new stream that cannot be written, whatever the info.
    /// </summary>
    public override java.io.OutputStream getTarget(object iInfo) { return new Failing(); }
    public override void uploadDone(String iFileName, object iInfo) { info = iInfo; }

    class Failing : java.io.OutputStream
    {
        public Failing() : base(null) {}
        /// <summary>
        /// Every write throws, so any upload into this target fails on its first write.
        /// </summary>
        public override void write(sbyte[] iData) { throw new java.io.IOException(); }
    }
}
