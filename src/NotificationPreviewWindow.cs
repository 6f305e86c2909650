using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// Pops up the newest feed notification for a few seconds. While CanShowMessages is off (the
/// manual is open) new ones are not shown.
/// </summary>
public class NotificationPreviewWindow : WindowBase
{
    private const float SHOW_TIME = 3f;

    private UILabel _nameLabel;
    private UILabel _textLabel;
    private int _shownCount;

    public bool CanShowMessages { get; set; }

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/NotificationPreviewWindow/NotificationPreviewWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _nameLabel = GOManager.GetChildByName(DragContent.gameObject, "NameLabel").GetComponent<UILabel>();
        _textLabel = GOManager.GetChildByName(DragContent.gameObject, "TextLabel").GetComponent<UILabel>();
        CanShowMessages = true;
        SetPosition(new Vector3(-960, 0, 0));
        return this;
    }

    /// <summary>
    /// Shows the notification and hides it SHOW_TIME seconds later, unless a newer one came.
    /// </summary>
    public void ShowMessage(NotificationData data)
    {
        if (!CanShowMessages || !IsInit) return;
        _nameLabel.text = data.name;
        _textLabel.text = data.text;
        ShowInWindow();
        int count = ++_shownCount;
        FrameCreator.AddDelayedTask(() =>
        {
            if (IsInit && count == _shownCount) HideOutWindow();
        }, SHOW_TIME);
    }

    public void HideAll()
    {
        _shownCount++;
        HideWindow();
    }
}
