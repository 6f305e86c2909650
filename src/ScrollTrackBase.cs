/*
 * Wraps one NGUI row clip in a workshop track list. It binds the row's main, remove, up, down and
 * add buttons, found as children by name, to handlers that forward to the track creator, character
 * track or dialog windows. The row keeps a type (Nodes, Track or CharacterTrack), a status, dialog
 * and node flags, a name and a list of node data. Style methods swap the main button's default and
 * hover colours according to these. Init must run before any style or click method, since those
 * use the buttons and colours it captures; Destruct releases the buttons and destroys the clip.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

public class ScrollTrackBase
{
    /// <summary>
    /// Kind of list the row belongs to; it decides which window receives clicks, removes and moves,
    /// and which style SetItemStyle applies.
    /// </summary>
    public enum ScrollTrackE
    {
        Nodes,
        Track,
        CharacterTrack
    }

    /// <summary>
    /// IsCommand rows ignore Select and Deselect and get the command colours in SetItemStyle.
    /// </summary>
    public enum StatusE
    {
        Normal,
        Selected,
        IsCommand
    }

    public GameObject Clip;
	/// <summary>
	/// Stays -1 until a caller assigns Id.
	/// </summary>
	private int id = -1;
	private Assets.Scripts.Workshop.Windows.ButtonBase _button = new Assets.Scripts.Workshop.Windows.ButtonBase();
	private Assets.Scripts.Workshop.Windows.ButtonBase _buttonRemove = new Assets.Scripts.Workshop.Windows.ButtonBase();
	private Assets.Scripts.Workshop.Windows.ButtonBase _buttonUp = new Assets.Scripts.Workshop.Windows.ButtonBase();
	private Assets.Scripts.Workshop.Windows.ButtonBase _buttonDown = new Assets.Scripts.Workshop.Windows.ButtonBase();
	private Assets.Scripts.Workshop.Windows.ButtonBase _buttonAdd = new Assets.Scripts.Workshop.Windows.ButtonBase();
	private UILabel _label;
	private bool _isInit = false;
	private string Name = null;
	private List<WorkshopNodeData> _nodeList = new List<WorkshopNodeData>();
	public ScrollTrackBase.ScrollTrackE scrollTrackType = ScrollTrackBase.ScrollTrackE.Track;
	private ScrollTrackBase.StatusE _status = ScrollTrackBase.StatusE.Normal;
	/// <summary>
	/// The three colours below are captured from the main UIButton in Init, so Deselect and
	/// SetDefaultStyle can restore the prefab's own look.
	/// </summary>
	private Color _colorSelected = default(Color);
	private Color _colorNormal = default(Color);
	private Color _colorHover = default(Color);
	private Color _colorNormalCommand = new Color(1f, 0.6f, 0f, 1f);
	private Color _colorHoverCommand = new Color(1f, 0.93f, 0f, 1f);
	private Color _colorNormalDialog = new Color(0.86f, 0.56f, 1f, 1f);
	private Color _colorHoverDialog = new Color(1f, 0.74f, 0.98f, 1f);
	private bool _isCommandDialog = false;
	private bool _isDialog = false;
	private bool _isNode = false;

    public ScrollTrackBase(GameObject clip)
    {
        Init(clip);
    }

    public void Init(GameObject clip)
    {
        // With a null clip nothing is bound and the row stays uninitialised.
        if (clip == null) return;
        Clip = clip;
        // Every Init resets the type to Track; a caller that needs another type calls SetType
        // afterwards.
        scrollTrackType = ScrollTrackE.Track;
        var button = clip.GetComponent<UIButton>();
        UIButton buttonRemove = null;
        UIButton buttonUp = null;
        UIButton buttonDown = null;
        UIButton buttonAdd = null;

        var removeButton = GOManager.GetChildByName(clip, "RemoveButton");
        var upButton = GOManager.GetChildByName(clip, "UpButton");
        var downButton = GOManager.GetChildByName(clip, "DownButton");
        var addButton = GOManager.GetChildByName(clip, "AddButton");
        var label = GOManager.GetChildByName(clip, "Label");

        // A missing child button stays null and is still passed to ButtonBase.Init below.
        if (removeButton != null) buttonRemove = removeButton.GetComponent<UIButton>();
        if (upButton != null) buttonUp = upButton.GetComponent<UIButton>();
        if (downButton != null) buttonDown = downButton.GetComponent<UIButton>();
        if (addButton != null) buttonAdd = addButton.GetComponent<UIButton>();
        if (label != null) _label = label.GetComponent<UILabel>();

        _button.Init(button, ClickAction);
        _buttonRemove.Init(buttonRemove, ClickRemoveAction);
        _buttonUp.Init(buttonUp, ClickUpAction);
        _buttonDown.Init (buttonDown, ClickDownAction);
        _buttonAdd.Init (buttonAdd, ClickAddAction);
        _isInit = true;
        // The selected colour reuses the button's disabled colour, so a selected row looks like
        // the prefab's disabled state.
        _colorSelected = button.disabledColor;
        _colorNormal = button.defaultColor;
        _colorHover = button.hover;
        _button.SetHoverEnter (OnHoverEnterAction);
        _button.SetHoverExit (OnHoverExitAction);
    }

    public int Id { get { return id; } set { id = value; } }

    private void OnHoverEnterAction()
    {
        // Only node rows react to hover: the matching scene item is the NodeItem whose target
        // object's name equals this row's Name, and it stays framed until the hover exits.
        if (scrollTrackType == ScrollTrackE.Nodes || _isNode)
        {
            var item = WorkshopController.GetItemsList().Find(e => e.GetData().ItemType == ScrollItemBase.ItemTypeE.NodeItem && e.GetData().TargetMonoRef.name == Name);
            if (item != null) WorkshopSceneItemController.AddItemToFrame(item);
        }
    }

    private void OnHoverExitAction()
    {
        if (scrollTrackType == ScrollTrackE.Nodes || _isNode)
        {
            WorkshopSceneItemController.ClearFrameItem();
        }
    }
    public void SetIsCommandDialog(bool state)
    {
        _isCommandDialog = state;
        if (state) SetDialogStyle();
    }

    public bool GetIsCommandDialog()
    {
        return _isCommandDialog;
    }

    public void SetIsDialog(bool state)
    {
        _isDialog = state;
    }

    public void SetIsNode(bool state)
    {
        _isNode = state;
    }

    public bool GetIsNode()
    {
        return _isNode;
    }

    public bool GetIsDialog()
    {
        return _isDialog;
    }

    /// <summary>
    /// Comparison for List.Sort that orders rows from top to bottom. Because b's y is compared with
    /// a's, a row at y 10 sorts before one at y -5: -5 compared with 10 gives -1.
    /// </summary>
    public static int SortVertical(ScrollTrackBase a, ScrollTrackBase b)
    {
        var pos = b.Clip.transform.localPosition;
        return pos.y.CompareTo(a.Clip.transform.localPosition.y);
    }

    public StatusE GetStatus()
    {
        return _status;
    }

    public void SetStatus(StatusE Status)
    {
        _status = Status;
    }

    /// <summary>
    /// A selected row shows the captured selected colour for both normal and hover, and
    /// UpdateColor(true) refreshes the displayed colour at once.
    /// </summary>
    public void Select()
    {
        if (GetStatus() == StatusE.IsCommand) return;
        _status = StatusE.Selected;
        _button.GetButtonComp().defaultColor = _colorSelected;
        _button.GetButtonComp().hover = _colorSelected;
        _button.GetButtonComp().UpdateColor(true);
    }

    public void Deselect()
    {
        if (GetStatus() == StatusE.IsCommand) return;
        _status = StatusE.Normal;
        _button.GetButtonComp().defaultColor = _colorNormal;
        _button.GetButtonComp().hover = _colorHover;
        _button.GetButtonComp().UpdateColor(true);
    }
    /// <summary>
    /// Command rows lose their remove button. If the row is also a dialog, the dialog colours are
    /// applied last, so they override the command colours.
    /// </summary>
    public void SetCommandTrackStyle()
    {
        _buttonRemove.GetButtonComp().gameObject.SetActive(false);
        _button.GetButtonComp().defaultColor = _colorNormalCommand;
        _button.GetButtonComp().hover = _colorHoverCommand;
        if (_isDialog) SetDialogStyle();
    }
    /// <summary>
    /// Same as the command style, but hides the add button instead of the remove button.
    /// </summary>
    public void SetCharacterCommandTrackStyle()
    {
        _buttonAdd.GetButtonComp().gameObject.SetActive(false);
        _button.GetButtonComp().defaultColor = _colorNormalCommand;
        _button.GetButtonComp().hover = _colorHoverCommand;
        if (_isDialog) SetDialogStyle();
    }
    public void SetDialogStyle()
    {
        _button.GetButtonComp().defaultColor = _colorNormalDialog;
        _button.GetButtonComp().hover = _colorHoverDialog;
    }

    public void SetDefaultStyle()
    {
        _button.GetButtonComp().defaultColor = _colorNormal;
        _button.GetButtonComp().hover = _colorHover;
    }

    private void SetCharacterTrackStyle()
    {
        _buttonAdd.GetButtonComp().gameObject.SetActive(false);
    }

    public void SetName(string text)
    {
        // A null name is ignored and the previous name is kept.
        if (text != null) Name = text;
    }

    public string GetName()
    {
        return Name;
    }

    /// <summary>
    /// Replaces the node list with new WorkshopNodeData entries that carry only names; a null
    /// argument leaves the list untouched.
    /// </summary>
    public void SetNodeList(List<string> nodeList)
    {
        if (nodeList == null) return;
        if (_nodeList == null) _nodeList = new List<WorkshopNodeData>(); else _nodeList.Clear();
        foreach (var nodeString in nodeList)
        {
            var node = new WorkshopNodeData();
            node.Name = nodeString;
            _nodeList.Add(node);
        }
    }

    /// <summary>
    /// Returns a fresh list of names, so editing it does not change the row.
    /// </summary>
    public List<string> GetNodeList()
    {
        var r = new List<string>();
        foreach (var node in _nodeList)
        {
            r.Add(node.Name);
        }
        return r;
    }

    /// <summary>
    /// Appends rather than replaces, unlike SetNodeList.
    /// </summary>
    public void SetNodeDataList(List<WorkshopNodeData> nodeList)
    {
        if (nodeList == null) return;
        _nodeList.AddRange(nodeList);
    }

    /// <summary>
    /// Returns the row's own list, so changes made through it affect the row.
    /// </summary>
    public List<WorkshopNodeData> GetNodeDataList()
    {
        return _nodeList;
    }


    public void SetType(ScrollTrackE type)
    {
        scrollTrackType = type;
        SetItemStyle(type);
    }

    /// <summary>
    /// The style is reset to default first so an earlier command or dialog style does not linger. A
    /// CharacterTrack row that is both IsCommand and a node falls through to the last branch and
    /// only loses its add button; Nodes rows keep the default colours.
    /// </summary>
    public void SetItemStyle(ScrollTrackE type)
    {
        SetDefaultStyle();
        if (type == ScrollTrackE.Track && GetStatus() == StatusE.IsCommand)
        {
            SetCommandTrackStyle();
        }
        else if (type == ScrollTrackE.CharacterTrack && GetStatus() == StatusE.IsCommand && !_isNode)
        {
            SetCharacterCommandTrackStyle();
        }
        else if (type == ScrollTrackE.CharacterTrack)
        {
            SetCharacterTrackStyle();
        }
    }

    public void SetLabel(string text)
    {
        // Null or empty text leaves the label as it is.
        if (text != null && text != String.Empty) _label.text = text;
    }

    /// <summary>
    /// A Track row that is not a command is selected in the track creator window, which is then
    /// shown. Character rows respond only when flagged as a dialog, and Nodes rows do nothing here.
    /// </summary>
    public virtual void ClickAction()
    {
        if (scrollTrackType == ScrollTrackE.Track && GetStatus() != StatusE.IsCommand)
        {
            WindowsController.Instance.TrackCreatorWindow.SelectTrackAction(this);
            WindowsController.Instance.TrackCreatorWindow.ShowInWindow();
        }
        else if (scrollTrackType == ScrollTrackE.CharacterTrack && GetIsDialog())
        {
            WindowsController.Instance.DialogWindow.SelectClickAction(this);
        }
    }

    public virtual void ClickRemoveAction()
    {
        // Track and Nodes rows both go to the track creator window, which receives the type to
        // tell them apart; character rows go to the character track window.
        switch (scrollTrackType)
        {
            case ScrollTrackE.Track:
                WindowsController.Instance.TrackCreatorWindow.RemoveTrackItemAction(scrollTrackType, this);
                break;
            case ScrollTrackE.Nodes:
                WindowsController.Instance.TrackCreatorWindow.RemoveTrackItemAction(scrollTrackType, this);
                break;
            case ScrollTrackE.CharacterTrack:
                RemoveCharacterTrackItem();
                break;
        }
    }

    private void RemoveCharacterTrackItem()
    {
        WindowsController.Instance.TrackCharacterWindow.RemoveTrackItemAction(this);
    }

    public virtual void ClickUpAction()
    {
        MoveItem(true);
    }

    public virtual void ClickDownAction()
    {
        MoveItem(false);
    }

    public virtual void ClickAddAction()
    {
        // For a command dialog row, the dialog window is shown only while the character track
        // window is not hidden; any other row asks the character track window to add a track.
        if (_isCommandDialog)
        {
            if (WindowsController.Instance.TrackCharacterWindow.GetViewPhase() != Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Hided) 
                WindowsController.Instance.DialogWindow.ShowInWindow();
        }
        else
        {
            WindowsController.Instance.TrackCharacterWindow.AddTrackAction(this);
        }
    }

    public void MoveItem(bool up)
    {
        // Character rows move within the character track window; all other types move within the
        // track creator window.
        if (scrollTrackType == ScrollTrackE.CharacterTrack) WindowsController.Instance.TrackCharacterWindow.MoveTrackItemAction(this, up);
        else WindowsController.Instance.TrackCreatorWindow.MoveTrackItemAction(scrollTrackType, this, up);
    }

    public void Destruct()
    {
        // Buttons are released before the clip is destroyed with NGUITools.
        _button.Destruct();
        _buttonRemove.Destruct();
        _buttonUp.Destruct();
        _buttonDown.Destruct();
        _buttonAdd.Destruct();
        _nodeList.Clear();
        NGUITools.Destroy(Clip);
    }

}
