using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The level editor's dialog picker for a character's dialog command: shows the dialog track the
/// player clicked, one selected at a time.
/// </summary>
public class DialogWindow : WindowBase
{
    private UILabel _label;
    private ScrollTrackBase _selected;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/DialogWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);
        _label = GOManager.GetChildByName(DragContent.gameObject, "Label").GetComponent<UILabel>();
        AddButton(GOManager.GetChildByName(DragContent.gameObject, "CloseButton").GetComponent<UIButton>(), () => HideOutWindow());
        SetPosition(new Vector3(0f, 120f, -100.0f));
        CanShowInPlayMode = false;
        return this;
    }

    public void SelectClickAction(ScrollTrackBase track)
    {
        if (_selected != null) _selected.Deselect();
        _selected = track;
        _selected.Select();
        _label.text = track.GetName();
    }
}
