// Stand-in for the dialog framework's widgets (com.quavanex.catjdialog): each keeps its state in the dialog's
// property table; a public setter dispatches its CATPrivate._refresh notification, an _internal method changes
// the state silently (the client already shows it) and queues the widget's notification for the application.
using System;
using java.io;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
  public class CATButton : CATDialog
  {
    public CATButton(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getTitle() { return getString("Title"); }

    public virtual void setTitle(String iTitle) { setProperty("Title", iTitle, CATPrivate._refreshTitle); }

    public virtual CATNotification getButtonActivatedNotification() { return _activated; }

    public virtual void _internalActivate(CATNotificationList iNotifications) { iNotifications.add(this, _activated); }

    private CATNotification _activated = new CATNotification();
  }

  public class CATCheckBox : CATDialog
  {
    public CATCheckBox(CATDialog iParent, String iName) : base(iParent, iName)
      {
        setProperty("State", new java.lang.Boolean(false));
      }

    public virtual String getTitle() { return getString("Title"); }

    public virtual void setTitle(String iTitle) { setProperty("Title", iTitle, CATPrivate._refreshTitle); }

    public virtual bool getState() { return getBoolean("State"); }

    public virtual void setState(bool iState) { setProperty("State", new java.lang.Boolean(iState), CATPrivate._refreshState); }

    public virtual CATNotification getStateChangedNotification() { return _changed; }

    public virtual void _internalSetState(CATNotificationList iNotifications, bool iState)
      {
        setProperty("State", new java.lang.Boolean(iState));
        iNotifications.add(this, _changed);
      }

    private CATNotification _changed = new CATNotification();
  }

  public class CATRadioButton : CATCheckBox
  {
    public CATRadioButton(CATDialog iParent, String iName) : base(iParent, iName) {}
  }

  public class CATComboBox : CATDialog
  {
    public CATComboBox(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual Enumeration getItems()
      {
        Vector items = new Vector();
        foreach (String item in _items) items.addElement(item);
        return items.elements();
      }

    public virtual void setItems(String[] iItems)
      {
        _items=iItems;
        refresh(CATPrivate._refreshContent);
      }

    public virtual String getSelection() { return getString("Selection"); }

    public virtual void setSelection(String iSelection) { setProperty("Selection", iSelection, CATPrivate._refreshSelection); }

    public virtual CATNotification getComboActivatedNotification() { return _activated; }

    public virtual void _internalSetSelection(CATNotificationList iNotifications, String iSelection)
      {
        setProperty("Selection", iSelection);
        iNotifications.add(this, _activated);
      }

    private String[] _items = new String[0];
    private CATNotification _activated = new CATNotification();
  }

  public class CATLabel : CATDialog
  {
    public CATLabel(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getTitle() { return getString("Title"); }

    public virtual void setTitle(String iTitle) { setProperty("Title", iTitle, CATPrivate._refreshTitle); }

    public virtual String getImage() { return getString("Image"); }

    public virtual void setImage(String iImage) { setProperty("Image", iImage, CATPrivate._refreshTitle); }
  }

  public class CATLiveLabel : CATLabel
  {
    public CATLiveLabel(CATDialog iParent, String iName) : base(iParent, iName) {}
  }

  public class CATWebLink : CATLabel
  {
    public CATWebLink(CATDialog iParent, String iName) : base(iParent, iName) {}
  }

  public class CATLink : CATDialog
  {
    public CATLink(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getImage() { return getString("Image"); }

    public virtual void setImage(String iImage) { setProperty("Image", iImage, CATPrivate._refreshImage); }

    public virtual CATNotification getNavigateNotification() { return _navigate; }

    public virtual void _internalNavigate(CATNotificationList iNotifications) { iNotifications.add(this, _navigate); }

    private CATNotification _navigate = new CATNotification();
  }

  public class CATTextField : CATDialog
  {
    public CATTextField(CATDialog iParent, String iName) : base(iParent, iName)
      {
        setProperty("Text", "");
      }

    public virtual String getText() { return getString("Text"); }

    public virtual void setText(String iText) { setProperty("Text", iText, CATPrivate._refreshText); }

    public virtual CATNotification getTextModifiedNotification() { return _modified; }

    public virtual void _internalSetText(CATNotificationList iNotifications, String iText)
      {
        setProperty("Text", iText);
        iNotifications.add(this, _modified);
      }

    private CATNotification _modified = new CATNotification();
  }

  public class CATDialogFrame : CATDialog
  {
    public CATDialogFrame(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getTitle() { return getString("Title"); }

    public virtual void setTitle(String iTitle) { setProperty("Title", iTitle, CATPrivate._refreshTitle); }
  }

  public class CATDialogBox : CATDialogFrame
  {
    public CATDialogBox(CATDialog iParent, String iName) : base(iParent, iName)
      {
        setProperty("Style", new java.lang.Integer(0));
        setProperty("OKTitle", "OK");
        setProperty("OKEnable", new java.lang.Boolean(true));
        setProperty("APPLYTitle", "Apply");
        setProperty("APPLYEnable", new java.lang.Boolean(true));
        setProperty("CANCELTitle", "Cancel");
        setProperty("CANCELEnable", new java.lang.Boolean(true));
      }

    public virtual int getStyle() { return ((java.lang.Integer)getProperty("Style")).intValue(); }

    public virtual void setStyle(int iStyle) { setProperty("Style", new java.lang.Integer(iStyle), CATPrivate._refreshStyle); }

    public virtual String getOKTitle() { return getString("OKTitle"); }

    public virtual bool getOKEnable() { return getBoolean("OKEnable"); }

    public virtual String getAPPLYTitle() { return getString("APPLYTitle"); }

    public virtual bool getAPPLYEnable() { return getBoolean("APPLYEnable"); }

    public virtual String getCANCELTitle() { return getString("CANCELTitle"); }

    public virtual bool getCANCELEnable() { return getBoolean("CANCELEnable"); }

    // iButton: OK, APPLY or CANCEL
    public virtual void setButton(String iButton, String iTitle, bool iEnable)
      {
        setProperty(iButton + "Title", iTitle);
        setProperty(iButton + "Enable", new java.lang.Boolean(iEnable), CATPrivate._refreshButtonArea);
      }

    public virtual CATNotification getOKNotification() { return _ok; }

    public virtual CATNotification getAPPLYNotification() { return _apply; }

    public virtual CATNotification getCANCELNotification() { return _cancel; }

    public virtual CATNotification getCLOSENotification() { return _close; }

    public virtual void _internalClickOK(CATNotificationList iNotifications) { iNotifications.add(this, _ok); }

    public virtual void _internalClickAPPLY(CATNotificationList iNotifications) { iNotifications.add(this, _apply); }

    public virtual void _internalClickCANCEL(CATNotificationList iNotifications) { iNotifications.add(this, _cancel); }

    public virtual void _internalClickCLOSE(CATNotificationList iNotifications) { iNotifications.add(this, _close); }

    private CATNotification _ok = new CATNotification();
    private CATNotification _apply = new CATNotification();
    private CATNotification _cancel = new CATNotification();
    private CATNotification _close = new CATNotification();
  }

  public class GC
  {
    public GC(int iX, int iY, int iW, int iH, int iJustify, int iAlign)
      {
        _x=iX; _y=iY; _w=iW; _h=iH; _justify=iJustify; _align=iAlign;
      }

    public int _x, _y, _w, _h, _justify, _align;
  }

  public class CATFrame : CATDialog
  {
    public CATFrame(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual CATButton getDefaultButton() { return _defaultButton; }

    public virtual void setDefaultButton(CATButton iButton)
      {
        _defaultButton=iButton;
        refresh(CATPrivate._refreshLayout);
      }

    public virtual GC getConstraints(String iChildName) { return (GC)_constraints.get(iChildName); }

    public virtual void setConstraints(String iChildName, GC iConstraints)
      {
        _constraints.put(iChildName, iConstraints);
        refresh(CATPrivate._refreshLayout);
      }

    public virtual int getColumnResizable(int iColumn) { return getWeight("Column" + iColumn); }

    public virtual void setColumnResizable(int iColumn, int iWeight) { setWeight("Column" + iColumn, iWeight); }

    public virtual int getRowResizable(int iRow) { return getWeight("Row" + iRow); }

    public virtual void setRowResizable(int iRow, int iWeight) { setWeight("Row" + iRow, iWeight); }

    private int getWeight(String iKey)
      {
        java.lang.Integer weight=(java.lang.Integer)_weights.get(iKey);
        return weight==null ? 0 : weight.intValue();
      }

    private void setWeight(String iKey, int iWeight)
      {
        _weights.put(iKey, new java.lang.Integer(iWeight));
        refresh(CATPrivate._refreshLayout);
      }

    private CATButton _defaultButton;
    private Hashtable _constraints = new Hashtable();
    private Hashtable _weights = new Hashtable();
  }

  public class CATTabPage : CATDialog
  {
    public CATTabPage(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getTabTitle(String iChildName) { return search(getPath() + "/" + iChildName).getNLS("Title", iChildName); }

    public virtual String getSelection() { return getString("Selection"); }

    public virtual void setSelection(String iSelection) { setProperty("Selection", iSelection, CATPrivate._refreshSelection); }
  }

  public class CATWebPartFrame : CATDialog
  {
    public CATWebPartFrame(CATDialog iParent, String iName) : base(iParent, iName) {}
  }

  public class CATUserDialog : CATDialog
  {
    public CATUserDialog(CATDialog iParent, String iName) : base(iParent, iName) {}
  }

  public interface CATIUploader
  {
    OutputStream getTarget(object iInfo);
    void uploadDone(String iFileName, object iInfo);
  }

  public class CATUploadButton : CATDialog, CATIUploader
  {
    public CATUploadButton(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual OutputStream getTarget(object iInfo) { return new OutputStream(_received=new System.IO.MemoryStream()); }

    public virtual void uploadDone(String iFileName, object iInfo)
      {
        _fileName=iFileName;
        dispatchCallbacks(_uploaded);
      }

    public virtual String getFileName() { return _fileName; }

    public virtual sbyte[] getData() { return (sbyte[])(Array)_received.ToArray(); }

    public virtual CATNotification getUploadNotification() { return _uploaded; }

    private System.IO.MemoryStream _received;
    private String _fileName;
    private CATNotification _uploaded = new CATNotification();
  }

  public class CATViewer : CATDialog
  {
    public CATViewer(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String[] getDocuments() { return _documents; }

    public virtual void setDocuments(String[] iDocuments)
      {
        _documents=iDocuments;
        refresh(CATPrivate._refreshUrl);
      }

    private String[] _documents = new String[0];
  }

  public class CATWizard : CATDialog
  {
    public CATWizard(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getPosition() { return getString("Position"); }

    public virtual void setPosition(String iPosition) { setProperty("Position", iPosition, CATPrivate._refreshWizard); }

    public virtual CATNotification getNextNotification() { return _next; }

    public virtual CATNotification getPreviousNotification() { return _previous; }

    public virtual CATNotification getCancelNotification() { return _cancel; }

    private CATNotification _next = new CATNotification();
    private CATNotification _previous = new CATNotification();
    private CATNotification _cancel = new CATNotification();
  }

  public class CATBrowser : CATDialog
  {
    public CATBrowser(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual String getURL() { return getString("URL"); }

    public virtual void setURL(String iURL) { setProperty("URL", iURL, CATPrivate._refreshUrl); }

    public virtual CATDialog getCommand() { return _command; }

    public virtual void setCommand(CATDialog iCommand) { _command=iCommand; }

    private CATDialog _command;
  }

  public interface CATIFont
  {
    CATSize getStringDimension(String iString);
  }

  public class CATSize
  {
    public CATSize(int iW)
      {
        w=iW;
      }

    public int w;
  }
}
