/*
 * Drives a servlet in one session through Client, which wraps each post's events in an EventLog
 * element and returns the servlet's answer decoded as UTF-8. Recorder is the target of every test
 * callback. TestCmd, Menu, Rows, Keys and Font give the widgets fixed commands, menu items, table
 * rows, tree nodes and text widths, so the tests can state exact expected markup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdgxml;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using java.util;

// A client of one servlet in one session; the xml servlet's first post creates and renders the window Root.
class Client
{
    /// <summary>
    /// The prefix that tests put before widget class names in expected tags, as in "&lt;" + W +
    /// "CATButton".
    /// </summary>
    public const String W = "com.quavanex.catjdialog.";
    public readonly CATSession session;
    public readonly CATServlet servlet;
    /// <summary>
    /// Each Client has one Recorder, so the calls from every widget a test listens to end up in one
    /// list, in dispatch order.
    /// </summary>
    public readonly Recorder calls = new Recorder();

    /// <summary>
    /// Only the default CATXMLServlet gets the initial empty post that renders Root. A Client given
    /// its own servlet sends nothing, so that client decides the first request, for example a
    /// callback client that shares another client's session.
    /// </summary>
    public Client(CATServlet iServlet = null, CATSession iSession = null)
    {
        servlet = iServlet ?? new CATXMLServlet();
        session = iSession ?? NewSession();
        if (iServlet == null) post("");
    }

    /// <summary>
    /// CATInstallPath is set first and CATAsyncCallbackInterval second, so any listing of the
    /// environment in insertion order ends with the interval's value 50.
    /// </summary>
    public static CATSession NewSession()
    {
        CATEnvironment env = new CATEnvironment();
        env.setValue("CATInstallPath", AppContext.BaseDirectory);
        env.setValue("CATAsyncCallbackInterval", "50");
        return new CATSession(Guid.NewGuid().ToString(), env);
    }

    /// <summary>
    /// Looks up a window of this session by its ID, Root by default.
    /// </summary>
    public CATDocumentManager window(String iID = "Root") { return CATSessionManager.getSessionManager(session).getCommandWindow(iID); }

    /// <summary>
    /// The events are pasted unescaped inside the EventLog element, so they must be well-formed XML
    /// fragments. "" sends an empty log. The Root parameter is only set when iRoot is given, and
    /// the path info is always "".
    /// </summary>
    public String post(String iEvents, String iRoot = null)
    {
        Hashtable parameters = new Hashtable();
        if (iRoot != null) parameters.put("Root", iRoot);
        MemoryStream output = new MemoryStream();
        MemoryStream input = new MemoryStream(Encoding.UTF8.GetBytes("<EventLog>" + iEvents + "</EventLog>"));
        servlet.request("", session, new CATServletRequest(parameters, new java.io.InputStream(input), new java.io.OutputStream(output), new Hashtable()));
        return Encoding.UTF8.GetString(output.ToArray());
    }
}

// The application's callbacks: each call is recorded by its data, else by its source's name.
public class Recorder : List<String>
{
    /// <summary>
    /// Registers the method by its name "on", which is resolved by reflection when the notification
    /// fires, so renaming on breaks every listen. A second listen with the same source,
    /// notification and data is not added twice.
    /// </summary>
    public void listen(CATCallbackSource iSource, CATNotification iNotification, String iData = null) { iSource.addCallback(iNotification, this, "on", iData); }

    /// <summary>
    /// Data given to listen is recorded as is, so listen(d, d.getOKNotification(), "ok") records
    /// "ok". Without data, the source's name is recorded, for example "B" for a button named B.
    /// Data that is not a String makes the cast throw.
    /// </summary>
    public void on(CATDialog iDialog, CATNotification iNotification, object iData) { Add((String)iData ?? iDialog.getName()); }
}

/// <summary>
/// A command window content with one button, reached by tests as /W/TestCmd/B after an ActivateCmd
/// with Command="TestCmd".
/// </summary>
public class TestCmd : CATDialogFrame
{
    public TestCmd(CATDialog iParent, String iName) : base(iParent, iName) { new CATButton(this, "B"); }
}

// Root items: open, a separator, the submenu more (check, off) and the empty submenu none.
public class Menu : CATMenuModelDisabledEx
{
    /// <summary>
    /// The key "" holds the root items, and the other keys are the submenus, which makes isSubMenu
    /// true for more and none.
    /// </summary>
    Dictionary<String, String[]> _items = new Dictionary<String, String[]> {
        { "", new[] { "open", "$$$separator$$$", "more", "none" } }, { "more", new[] { "check", "off" } }, { "none", new String[0] } };

    public Enumeration getItems(String iMenu, object iCtx)
    {
        Vector items = new Vector();
        // A null menu means the root. Any name that is not a key here, such as "open", throws
        // KeyNotFoundException.
        foreach (String item in _items[iMenu ?? ""]) items.addElement(item);
        return items.elements();
    }
    public String getItemLabel(String iItem, object iCtx) { return "L" + iItem; }
    public String getItemIcon(String iItem, object iCtx) { return iItem == "open" ? "open.png" : null; }
    public bool isSubMenu(String iItem, object iCtx) { return _items.ContainsKey(iItem); }
    public bool isCheckBox(String iItem, object iCtx) { return iItem == "check"; }
    /// <summary>
    /// Returns true for every item, but the rendering tests expect Check only on check, the one
    /// item isCheckBox accepts.
    /// </summary>
    public bool isChecked(String iItem, object iCtx) { return true; }
    public bool isDisabled(String iItem, object iCtx) { return iItem == "off"; }
}

// Keys 0..count-1; column 1 has the type flags 17 (image, editable), 2, 8, 32, 4 by key.
public class Rows : CATKeyTableModel
{
    /// <summary>
    /// Public so that a test can shrink the model and then call fireContentChanged.
    /// </summary>
    public int count = 5;
    static int[] _types = { 17, 2, 8, 32, 4 };
    public override int getKeyCount() { return count; }
    /// <summary>
    /// Fills the array from iFirst onward. For iFirst 3 and a two-slot array the keys are "3" and
    /// "4".
    /// </summary>
    public override void getKeys(int iFirst, String[] oKeys) { for (int i = 0; i < oKeys.Length; i++) oKeys[i] = (iFirst + i).ToString(); }
    public override int getColumnCount() { return 2; }
    public override String getColumnTitle(int iColumn) { return "C" + iColumn; }
    /// <summary>
    /// Only column 0 is sortable; the table tests expect S="1" on C0 and S="0" on C1.
    /// </summary>
    public override bool isColumnSortable(int iColumn) { return iColumn == 0; }
    public override String getCell(String iKey, int iColumn) { return iKey + "." + iColumn; }
    /// <summary>
    /// Keys must parse as integers. Key "7" in column 1 gives _types[7 % 5] = 8, the same type as
    /// key "2".
    /// </summary>
    public override int getType(String iKey, int iColumn) { return iColumn == 0 ? 0 : _types[int.Parse(iKey) % 5]; }
    public override String getImage(String iKey, int iColumn) { return "i.png"; }
    public override bool getState(String iKey, int iColumn) { return true; }
    public override String get3State(String iKey, int iColumn) { return "mixed"; }
    public override String getLink(String iKey, int iColumn) { return "http://l"; }
}

// The root r holds the leaves a and b.
public class Keys : CATKeyPathTreeModel
{
    public String getRootKey(CATTree iTree) { return "r"; }
    /// <summary>
    /// Only the last key of the path decides the node, so "r" at any depth gives the root with
    /// children a and b. The expand flag is ignored.
    /// </summary>
    public CATTreeNodeInfo getNodeInfo(CATTree iTree, String[] iPath, bool iExpand)
    {
        String key = iPath[iPath.Length - 1];
        return key == "r" ? new CATTreeNodeInfo(true, "Root", "r.png", new[] { "a", "b" }) : new CATTreeNodeInfo(false, "L" + key, null, null);
    }
}

public class Font : CATIFont
{
    /// <summary>
    /// Ten pixels per character, so "abc" measures 30. The width and truncation tests are built on
    /// this figure.
    /// </summary>
    public CATSize getStringDimension(String iString) { return new CATSize(10 * iString.Length); }
}
