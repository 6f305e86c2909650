/*
 * Fills the title and text labels with the translated name and description of a day event, with
 * the title in upper case, and shows the window. Handed null, it hides the window instead.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// Shows the holiday or event of the calendar day in view: its name and description. Without a
/// day event it is hidden.
/// </summary>
public class HolidayWindow : WindowBase
{
    private UILabel _titleLabel;
    private UILabel _textLabel;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/HolidayWindow/HolidayWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _titleLabel = GOManager.GetChildByName(DragContent.gameObject, "TitleLabel").GetComponent<UILabel>();
        _textLabel = GOManager.GetChildByName(DragContent.gameObject, "TextLabel").GetComponent<UILabel>();
        SetPosition(new Vector3(0, 300, 0));
        return this;
    }

    public void ShowWithData(DayEventData data)
    {
        if (data == null)
        {
            // A null event hides the window rather than leaving the last event's text on screen.
            Hide();
            return;
        }
        _titleLabel.text = Lang.Transl(data.name).ToUpper();
        _textLabel.text = Lang.Transl(data.description);
        ShowInWindow();
    }

    public void Hide()
    {
        // Hiding only starts while the window is shown or showing in, so repeated null calls do
        // not restart a hide under way or one already finished.
        if (GetViewPhase() == ShowPhaseE.Showed || GetViewPhase() == ShowPhaseE.ShowIn)
            HideOutWindow();
    }
}
