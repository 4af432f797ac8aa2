// Stand-in for the dialog framework's model-driven widgets (com.quavanex.catjdialog): the table, the toolbar
// and the tree, with the model interfaces that the application implements.
using System;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
  public interface CATMenuModel
  {
    Enumeration getItems(String iMenuID, object iContext);
    String getItemLabel(String iItemID, object iContext);
    String getItemIcon(String iItemID, object iContext);
    bool isSubMenu(String iItemID, object iContext);
    bool isCheckBox(String iItemID, object iContext);
    bool isChecked(String iItemID, object iContext);
  }

  public interface CATMenuModelDisabledEx : CATMenuModel
  {
    bool isDisabled(String iItemID, object iContext);
  }

  // The application's table data. getType flags: 1 image, 2 check, 4 link, 8 radio, 16 editable, 32 three-state.
  public abstract class CATKeyTableModel : CATCallbackSource
  {
    public virtual void activate(CATSession iSession) {}
    public abstract int getKeyCount();
    public abstract void getKeys(int iFirst, String[] oKeys);
    public abstract int getColumnCount();
    public abstract String getColumnTitle(int iColumn);
    public abstract String getCell(String iKey, int iColumn);
    public virtual bool isColumnSortable(int iColumn) { return false; }
    public virtual int getType(String iKey, int iColumn) { return 0; }
    public virtual String getImage(String iKey, int iColumn) { return null; }
    public virtual bool getState(String iKey, int iColumn) { return false; }
    public virtual String get3State(String iKey, int iColumn) { return null; }
    public virtual String getLink(String iKey, int iColumn) { return null; }

    public virtual void fireContentChanged() { dispatchCallbacks(CATPrivate._refreshContent); }
  }

  public class CATTableSort
  {
    public CATTableSort(bool iAscending)
      {
        _ascending=iAscending;
      }

    public bool _ascending;
  }

  public class CATTable : CATDialog
  {
    public CATTable(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual CATKeyTableModel getKeyModel() { return _model; }

    public virtual void setKeyModel(CATKeyTableModel iModel)
      {
        _model=iModel;
        refresh(CATPrivate._refreshModel);
      }

    public virtual CATMenuModel getToolbar() { return _toolbar; }

    public virtual void setToolbar(CATMenuModel iToolbar) { _toolbar=iToolbar; }

    public virtual CATTableSort getLastSort() { return _lastSort; }

    public virtual void setLastSort(CATTableSort iSort) { _lastSort=iSort; }

    public virtual String[] getSelectedKeys() { return _selectedKeys; }

    public virtual void setSelectedKeys(String[] iKeys) { _selectedKeys=iKeys; }

    public virtual CATNotification getCellSelectNotification() { return _cellSelect; }

    public virtual CATNotification getRowSelectNotification() { return _rowSelect; }

    public virtual CATNotification getCellActionNotification() { return _cellAction; }

    private CATKeyTableModel _model;
    private CATMenuModel _toolbar;
    private CATTableSort _lastSort;
    private String[] _selectedKeys;
    private CATNotification _cellSelect = new CATNotification();
    private CATNotification _rowSelect = new CATNotification();
    private CATNotification _cellAction = new CATNotification();
  }

  public class CATToolbar : CATDialog
  {
    public CATToolbar(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual CATMenuModel getModel() { return _model; }

    public virtual void setModel(CATMenuModel iModel) { _model=iModel; }

    public virtual String getActivatedItem() { return _activatedItem; }

    public virtual CATNotification getItemActivatedNotification() { return _activated; }

    public virtual void _internalActivate(CATNotificationList iNotifications, String iItem)
      {
        _activatedItem=iItem;
        iNotifications.add(this, _activated);
      }

    private CATMenuModel _model;
    private String _activatedItem;
    private CATNotification _activated = new CATNotification();
  }

  public interface CATKeyPathTreeModel
  {
    String getRootKey(CATTree iTree);
    CATTreeNodeInfo getNodeInfo(CATTree iTree, String[] iKeyPath, bool iExpand);
  }

  public class CATTreeNodeInfo
  {
    public CATTreeNodeInfo(bool iExpandable, String iLabel, String iIcon, String[] iChildrenKeys)
      {
        _expandable=iExpandable;
        _label=iLabel;
        _icon=iIcon;
        _childrenKeys=iChildrenKeys;
      }

    public virtual bool isExpandable() { return _expandable; }

    public virtual String getLabel() { return _label; }

    public virtual String getIcon() { return _icon; }

    public virtual String[] getChildrenKeys() { return _childrenKeys; }

    private bool _expandable;
    private String _label;
    private String _icon;
    private String[] _childrenKeys;
  }

  public class CATTree : CATDialog
  {
    public CATTree(CATDialog iParent, String iName) : base(iParent, iName) {}

    public virtual CATKeyPathTreeModel getKeyPathModel() { return _model; }

    public virtual void setKeyPathModel(CATKeyPathTreeModel iModel) { _model=iModel; }

    public virtual bool getDisplayRoot() { return _displayRoot; }

    public virtual void setDisplayRoot(bool iDisplayRoot) { _displayRoot=iDisplayRoot; }

    public virtual bool isKeyPathExpanded(String[] iKeyPath) { return _expanded.contains(iKeyPath[iKeyPath.Length-1]); }

    public virtual CATNotification getExpandNotification() { return _expand; }

    public virtual void _internalExpand(CATNotificationList iNotifications, String iKey)
      {
        if (!_expanded.contains(iKey)) _expanded.addElement(iKey);
        iNotifications.add(this, _expand);
      }

    public virtual String getSelectedKey() { return _selectedKeys.Length==0 ? null : _selectedKeys[0]; }

    public virtual String[] getSelectedKeys() { return _selectedKeys; }

    public virtual CATNotification getSelectionNotification() { return _selection; }

    public virtual void _internalSetSelectedKey(CATNotificationList iNotifications, String iKey) { _internalSetSelectedKeys(iNotifications, new String[] { iKey }); }

    public virtual void _internalSetSelectedKeys(CATNotificationList iNotifications, String[] iKeys)
      {
        _selectedKeys=iKeys;
        iNotifications.add(this, _selection);
      }

    public virtual bool hasMenu() { return _menu!=null; }

    public virtual CATMenuModel getMenu(String iKey) { return _menu; }

    public virtual void setMenu(CATMenuModel iMenu) { _menu=iMenu; }

    public virtual String getCommandNode() { return _commandNode; }

    public virtual String getCommandID() { return _commandID; }

    public virtual CATNotification getCommandNotification() { return _command; }

    public virtual void _internalFireCommand(String iNode, String iID)
      {
        _commandNode=iNode;
        _commandID=iID;
        dispatchCallbacks(_command);
      }

    public virtual void refresh() { refresh(CATPrivate._refreshTree); }

    private CATKeyPathTreeModel _model;
    private bool _displayRoot;
    private Vector _expanded = new Vector();
    private String[] _selectedKeys = new String[0];
    private CATMenuModel _menu;
    private String _commandNode;
    private String _commandID;
    private CATNotification _expand = new CATNotification();
    private CATNotification _selection = new CATNotification();
    private CATNotification _command = new CATNotification();
  }
}
