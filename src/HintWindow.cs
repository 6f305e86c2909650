/*
 * Delayed tooltip that shows a short help text for an editor category next to the mouse. ShowHint
 * and HideHint each clear all pending timers and queue one new TimerCustom. UpdateTimers,
 * registered with FrameCreator as a fixed callback, drives those timers. Clearing first means only
 * the latest request takes effect, so a quick show after a hide, or the reverse, cancels the
 * earlier one. When a show timer fires, the label is set, the box is resized and moved to the
 * cursor, and the window is shown.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Workshop;
using UnityEngine;

public class HintWindow : WindowBase
{
    public enum HintMessageTidE
    {
        None = 0,
        People_Nodes = 1,
        People_Specil = 2,
        People_Crowd = 3,
        People_Animals = 4,
        People_Template = 5,
        Trap_Active = 6,
        Trap_Timing = 7,
        Trap_HideBody = 8,
        Trap_Damage = 9,
        Trap_Items = 10,
        Trap_Template = 11,
        Furniture_Decor = 12,
        Furniture_Furniture = 13,
        Furniture_Equipment = 14,
        Furniture_Backyard = 15,
        Furniture_Template = 16,
        Construction_Walls = 17,
        Construction_Background = 18,
        Construction_Structure = 19,
        Construction_Floor = 20,
        Construction_Template = 21,
    }

    private UILabel _label;
    /// <summary>
    /// Counts passed to TimerCustom. A show waits DELAY_SHOW, or the shorter DELAY_IF_SHOW when a
    /// hint already on screen is being replaced. A hide waits DELAY_HIDE.
    /// </summary>
    private const int DELAY_SHOW    = 60;
    private const int DELAY_IF_SHOW = 30;
    private const int DELAY_HIDE    = 50;

    private const int SHIFT = 5;
    /// <summary>
    /// Height of DragContent as laid out in the prefab, captured in Init and used as the minimum
    /// box height.
    /// </summary>
    private int _cachedHeight;

    private List<TimerCustom> _timerList = new List<TimerCustom>();

    private HintMessageTidE _currentMessageTid;
    
    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, (GameObject)Resources.Load("Workshop/HintWindow")).GetComponent<UIPanel>();
        base.Init(panel, windowtid);

        _label            = GOManager.GetChildByName(DragContent.gameObject, "Label").GetComponent<UILabel>();

        SetPosition(new Vector3(0f, -100.0f));
        _cachedHeight = DragContent.height;
        // Without this registration no queued timer would run and no hint would appear. Destruct
        // removes the registration again.
        FrameCreator.AddFixed(UpdateTimers);

        return this;
    }

    private void UpdateSizeDragContent()
    {
        // Starts from the cached height each time, so a box enlarged for a long text shrinks back.
        // Example: with a cached height of 80, a label of 120 gives 125, and a later label of 40
        // gives 80 again.
        DragContent.height = _cachedHeight;
        if (DragContent.height < _label.height)
            DragContent.height = _label.height + SHIFT;
    }

    private void SetMessage(HintMessageTidE tid)
    {
        // A tid with no case, such as None, leaves the previous text in the label. The Template
        // entries show their own enum name as the text.
        switch (tid)
        {
            case HintMessageTidE.People_Nodes:
                SetLabel("People walk between these points to stand, chill, dance and so on.");
                break;
            case HintMessageTidE.People_Specil:
                SetLabel("People with specific behavior. Security will attack nearby player etc.");
                break;
            case HintMessageTidE.People_Crowd:
                SetLabel("Common people who like to party.");
                break;
            case HintMessageTidE.People_Animals:
                SetLabel("Domestic animals with a temper.");
                break;
            case HintMessageTidE.People_Template:
                SetLabel("People in groups gathered by their kind.");
                break;
            case HintMessageTidE.Construction_Structure:
                SetLabel("Doors and gates. Doors have to be placed between two walls to work properly. Different doors for vertical and horizontal walls.");
                break;
            case HintMessageTidE.Construction_Walls:
                SetLabel("Select wall, LM click, hold and drag to draw the wall on your level. RM click to exit draw mode. LM click and hold on the wall to drag it around.");
                break;
            case HintMessageTidE.Construction_Floor:
                SetLabel("Select tile, LM click, hold and drag to draw the floor on your level. RM click to exit draw mode. LM click and hold on the floor to drag it around.");
                break;
            case HintMessageTidE.Construction_Background:
                SetLabel("Backdrops for your party.");
                break;
            case HintMessageTidE.Construction_Template:
                SetLabel("Construction_Template");
                break;
            case HintMessageTidE.Furniture_Decor:
                SetLabel("Items that help create a positive atmosphere.");
                break;
            case HintMessageTidE.Furniture_Equipment:
                SetLabel("Capsules, phones, cars, arcade machines and other paraphernalia.");
                break;
            case HintMessageTidE.Furniture_Furniture:
                SetLabel("Make your party more comfortable for party goers.");
                break;
            case HintMessageTidE.Furniture_Backyard:
                SetLabel("Trees, bushes and random garbage you'd find in your backyard.");
                break;
            case HintMessageTidE.Furniture_Template:
                SetLabel("Furniture_Template");
                break;
            case HintMessageTidE.Trap_Active:
                SetLabel("Activated and ready to inflict damage. Can kill a player.");
                break;
            case HintMessageTidE.Trap_Damage:
                SetLabel("Kill instantly. Drive, fall on, burn, slice and kill people in different ways.");
                break;
            case HintMessageTidE.Trap_HideBody:
                SetLabel("The player can hide bodies here.");
                break;
            case HintMessageTidE.Trap_Items:
                SetLabel("Can help the player to win.");
                break;
            case HintMessageTidE.Trap_Timing:
                SetLabel("Require activation and time to charge. Inflict damage to nearby people.");
                break;
            case HintMessageTidE.Trap_Template:
                SetLabel("Trap_Template");
                break;
        }
    }

    /// <summary>
    /// если здесь вызовем hide, то будет измененно текущее состояние
    /// </summary>
    /// <param name="messageTid"></param>
    public void ShowHint(HintMessageTidE messageTid)
    {
        int delay = DELAY_SHOW;
        // If a hint is showed or still being shown in, it is hidden at once, and the new one then
        // waits only DELAY_IF_SHOW.
        if (GetViewPhase() == WindowBase.ShowPhaseE.Showed || GetViewPhase() == ShowPhaseE.ShowIn)
        {
            HideOutWindow();
            delay = DELAY_IF_SHOW;
        }
        // Drops any pending show or hide, so a HideHint queued just before cannot close the hint
        // that this call will open.
        DeleteTimers();
        AddTimer(delay, delegate
        {
            // The message id is captured when the request is made but becomes current only once
            // the delay has passed.
            _currentMessageTid = messageTid;
            SetMessage(messageTid);
            UpdateSizeDragContent();
            SetInMousePosition();
            ShowInWindow();
        });
    }

    /// <summary>
    /// Maps the mouse position into the window's local space with 2x - 640 and 2y - 360, then
    /// clamps the result to ±640 by ±360. Example: with a box 300 wide, x = 400 gives 160, and 160
    /// + 300 stays below 640, so there is no shift. x = 600 gives 560, and 560 + 300 reaches 640,
    /// so the box moves left by its width. The box is raised by its height unless 2y - 360 plus
    /// that height reaches 360. The shift tests use the unclamped values.
    /// </summary>
    private void SetInMousePosition()
    {
        int xShiftValue = 0;
        int yShiftValue = DragContent.height;

        Vector2 mousePos = WorkshopInputController.GetMousePosition();

        if (mousePos.y - (360f - mousePos.y) + DragContent.height >= 360f)
            yShiftValue = 0;
        
        if (mousePos.x + (mousePos.x - 640f) + DragContent.width >= 640f)
            xShiftValue = DragContent.width;

        mousePos.x = Mathf.Clamp(mousePos.x + (mousePos.x - 640f), -640f, 640f);

        mousePos.y = Mathf.Clamp(mousePos.y - (360f - mousePos.y), -360f, 360f); 

        DragContent.gameObject.transform.localPosition = new Vector2(mousePos.x - xShiftValue, mousePos.y + yShiftValue);
    }
    
    public void HideHint()
    {
        // Also cancels a queued show, so a hint requested less than DELAY_SHOW earlier never
        // appears.
        DeleteTimers();
        AddTimer(DELAY_HIDE, delegate
        {
            HideOutWindow();
            _currentMessageTid = HintMessageTidE.None;
        });
    }
    
    public override void ShowInWindow(Action onShow = null)
    {
        base.ShowInWindow(onShow);
    }

    public override void HideOutWindow(Action onShow = null)
    {
        base.HideOutWindow(onShow);
    }

    public void SetLabel(string text)
    {
        _label.text = text;
    }

    #region Custom Timer

    /// <summary>
    /// Создаем таймер таближайтим апдейтом
    /// </summary>
    /// <param name="cnt"></param>
    /// <param name="onComplete"></param>
    /// <param name="nullAfterComplete"></param>
    public void AddTimer(int cnt, Action onComplete, bool nullAfterComplete = true)
    {
        // Timers stay in the list after they complete and are removed only when DeleteTimers
        // clears the whole list.
        TimerCustom temp = new TimerCustom();
        temp.InitTimer(cnt, onComplete, nullAfterComplete);
        _timerList.Add(temp);
    }

    /// <summary>
    /// Обновляем все таймеры
    /// </summary>
    public void UpdateTimers()
    {
        for (int i = 0; i < _timerList.Count; ++i)
        {
            _timerList[i].ProcessTimer();
        }
    }

    public void DeleteTimers()
    {
        _timerList.Clear();
    }

    #endregion
    
    public override void Destruct()
    {
        // Unregisters UpdateTimers from FrameCreator before the base teardown.
        FrameCreator.RemoveFixed(UpdateTimers);
        base.Destruct();
    }
}
