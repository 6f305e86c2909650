using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

/// <summary>
/// The party's time bar: the share of the party time gone, in percent, and a "canceling" state
/// when the party is aborted.
/// </summary>
public class TimerHUDWindow : WindowBase
{
    private UIProgressBar _progressBar;
    private UILabel _label;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/TimerHUDWindow/TimerHUDWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _progressBar = GOManager.GetChildByName(DragContent.gameObject, "ProgressBar").GetComponent<UIProgressBar>();
        _label = GOManager.GetChildByName(DragContent.gameObject, "Label").GetComponent<UILabel>();
        UpdateTimer(0f);
        SetPosition(new Vector3(0, 540, 0));
        return this;
    }

    /// <summary>
    /// percent: 0 at the party's start, 100 at its end.
    /// </summary>
    public void UpdateTimer(float percent)
    {
        percent = Mathf.Clamp(percent, 0f, 100f);
        _progressBar.value = percent / 100f;
        _label.text = Mathf.FloorToInt(percent) + "%";
    }

    public void ShowCanceling()
    {
        _label.text = Lang.Transl("Canceling").ToUpper();
    }
}
