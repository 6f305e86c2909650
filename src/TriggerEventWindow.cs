using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Workshop;
using Holoville.HOTween;
using UnityEngine;



/// <summary>
/// A pop-up that shows a message for a named game event once, until ClearEvents is called. It
/// pauses the game while open and reports the player's answer to the NPC that raised it. Init
/// clones the prefab, wires the OK, Yes and No buttons and places the window at a fixed position,
/// and it must run before StartEventWindow. Every button sets the NPC's result and completion
/// flags, then hides the window, which restores the saved time scale.
/// </summary>
public class TriggerEventWindow : WindowBase
{
    /// <summary>
    /// Info shows only the OK button, and Answer shows only Yes and No.
    /// </summary>
    public enum EventType
    {
        Info,
        Answer
    }

    private UILabel label;
    private ButtonBase okayBtn;
    private ButtonBase yesBtn;
    private ButtonBase noBtn;
    private UISprite charIcon;

    /// <summary>
    /// Holds the names of events already shown. It is checked before each show and is only emptied
    /// by ClearEvents.
    /// </summary>
    private List<string> seenEvents = new List<string>();
    private NpcBaseAi _npc;
    private float time;
    private bool paused;

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel =
            NGUITools.AddChild(WindowsController.NguiRoot.gameObject,
                Resources.Load<GameObject>("Windows/ToolWindow/TriggerEventWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        UIGrid grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();

        label = GOManager.GetChildByName(grid.gameObject, "Label").GetComponent<UILabel>();

        GameObject okayBtnClip = GOManager.GetChildByName(grid.gameObject, "OkButton");
        okayBtn = AddButton(okayBtnClip.GetComponent<UIButton>(), OkayButtonClick);
        okayBtn.SetLabel(Lang.Transl("Ok").ToUpper());

        GameObject yesBtnClip = GOManager.GetChildByName(grid.gameObject, "YesButton");
        yesBtn = AddButton(yesBtnClip.GetComponent<UIButton>(), YesButtonClick);
        yesBtn.SetLabel(Lang.Transl("Yes").ToUpper());

        GameObject noBtnClip = GOManager.GetChildByName(grid.gameObject, "NoButton");
        noBtn = AddButton(noBtnClip.GetComponent<UIButton>(), NoButtonClick);
        noBtn.SetLabel(Lang.Transl("No").ToUpper());

        charIcon = GOManager.GetChildByName(grid.gameObject, "CharIcon").GetComponent<UISprite>();

        SetPosition(new Vector2(-950, -530));
        return this;
    }

    public void StartEventWindow(EventType type, NpcBaseAi npc, string EventName)
    {
        // A repeated event shows nothing and is answered with yes at once, so the NPC does not
        // wait.
        if (seenEvents.Contains(EventName))
        {
            if (npc != null)
            {
                npc.TriggerActionResult = true;
                npc.TriggerActionComplete = true;
            }

            return;
        }

        // An event with no message shows nothing and is not marked seen, so it can still show
        // later if a message appears. A waiting NPC is answered as a "yes" in this case.
        if (!SetInfoLabel(EventName))
        {
            if (npc != null)
            {
                npc.TriggerActionResult = true;
                npc.TriggerActionComplete = true;
            }

            return;
        }

        seenEvents.Add(EventName);
        SetButtonsByType(type);
        SetInfoIcon(EventName);

        // The current scale is saved before pausing so HideOutWindow can restore it. Opening a
        // second event while one is visible keeps the scale saved by the first one.
        if (!paused)
        {
            time = Time.timeScale;
        }
        else if (_npc != null && _npc != npc)
        {
            _npc.TriggerActionResult = true;
            _npc.TriggerActionComplete = true;
        }

        paused = true;
        _npc = npc;
        // The zero time scale is passed as the onShow callback, so it is applied through the base
        // window's show path.
        ShowInWindow(() => { Time.timeScale = 0f; });
    }

    private void SetButtonsByType(EventType type)
    {
        yesBtn.SetActive(type != EventType.Info);
        noBtn.SetActive(type != EventType.Info);
        okayBtn.SetActive(type == EventType.Info);
    }

    private bool SetInfoLabel(string EventName)
    {
        // The label is written even when the message is empty. Null or empty text returns false.
        label.text = PartyData.GetEventRandomMessage(EventName);
        return !string.IsNullOrEmpty(label.text);
    }

    private void SetInfoIcon(string EventName)
    {
        charIcon.spriteName = PartyData.GetEventIcon(EventName);
    }

    public override void ShowInWindow(Action onShow = null)
    {
        base.ShowInWindow(onShow);
    }

    public override void HideOutWindow(Action onHide = null)
    {
        base.HideOutWindow(onHide);
        // This restores the scale saved by the first StartEventWindow since the window was last
        // hidden.
        Time.timeScale = time;
        paused = false;
    }

    private void OkayButtonClick()
    {
        if (_npc != null)
        {
            _npc.TriggerActionResult = true;
            _npc.TriggerActionComplete = true;
        }

        HideOutWindow(null);
    }

    /// <summary>
    /// Yes gives the same result as OK. Only No sets the result to false.
    /// </summary>
    private void YesButtonClick()
    {
        if (_npc != null)
        {
            _npc.TriggerActionResult = true;
            _npc.TriggerActionComplete = true;
        }

        HideOutWindow(null);
    }

    private void NoButtonClick()
    {
        if (_npc != null)
        {
            _npc.TriggerActionResult = false;
            _npc.TriggerActionComplete = true;
        }

        HideOutWindow(null);
    }

    public void ClearEvents()
    {
        // After clearing, every event name can show its window again.
        seenEvents.Clear();
    }
}
