/*
 * Runs a sideways carousel of face-control choices inside a UI clip. The constructor wires the
 * next and back buttons, builds one element per FaceControllType with its day-event modifiers,
 * then shows only the types found in the player's data. Each click moves the current index within
 * the active count, shows only the current element, passes its modifier list to
 * DayEventsController, refreshes the theme window and slides every element by SHIFT.
 */
using Assets.Scripts.Controllers.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;

public class FaceControll
{
    /// <summary>
    /// Values 0 to 4 follow member order and SortList matches them as ints against the player's
    /// list, so reordering members changes which elements show.
    /// </summary>
    public enum FaceControllType
    {
        PartyTycoon,
        Ladies,
        Panda,
        Vip,
        HighBallers
    }

    #region variables
    public GameObject Clip;
    public ButtonBase _nextButton;
    public ButtonBase _backButton;
    private int _activeCount = 0;
    /// <summary>
    /// Local x spacing between neighbouring elements and the distance one click slides each of
    /// them.
    /// </summary>
    private const int SHIFT = 1000;
    /// <summary>
    /// True while slide tweens run; both click handlers return early while it is set.
    /// </summary>
    private bool _isTween = false;
    #endregion

    private List<FaceControllElement> _elementsList = new List<FaceControllElement>();
    private int _currentElementIndex = 0;


    public FaceControll(GameObject clip)
    {
        Clip = clip;
        _nextButton = new ButtonBase();
        _nextButton.Init(GOManager.GetChildByName(Clip, "NextButton").GetComponent<UIButton>(),
            NextButtonClick, "button");
        // The pointer leaving either button re-runs SetActive, reapplying the white background
        // where a move is possible.
        _nextButton.SetHoverExit(SetActive);

        _backButton = new ButtonBase();
        _backButton.Init(GOManager.GetChildByName(Clip, "BackButton").GetComponent<UIButton>(),
            BackButtonClick, "button");
        _backButton.SetHoverExit(SetActive);

        // Elements are built in enum order with matching indices 0 to 4; PartyTycoon gets no
        // modifiers, Panda two and the rest three, and all but PartyTycoon get two label colors.
        FaceControllElement controller = null;
        controller = new FaceControllElement(GOManager.GetChildByName(Clip, "PartyTycoon"), FaceControllType.PartyTycoon, 0);
        _elementsList.Add(controller);
        controller = new FaceControllElement(GOManager.GetChildByName(Clip, "Ladies"), FaceControllType.Ladies, 1);
            controller.AddParametr(1, DayEventsController.DayEventType.InvitedPeopleCount, DayEventsController.ModificatorType.MUL, 1.2f);
            controller.AddParametr(2, DayEventsController.DayEventType.Hype, DayEventsController.ModificatorType.DEC, 10.0f);
            controller.AddParametr(3, DayEventsController.DayEventType.PaymentPerPerson, DayEventsController.ModificatorType.MUL, 0.5f);
            controller.SetTextLabel(new Color(0.388f, 0.57f, 0.85f), new Color(0.98f, 0.46f, 1.0f));
        _elementsList.Add(controller);

        controller = new FaceControllElement(GOManager.GetChildByName(Clip, "Panda"), FaceControllType.Panda, 2);
            controller.AddParametr(1, DayEventsController.DayEventType.InvitedPeopleCount, DayEventsController.ModificatorType.MUL, 1.2f);
            controller.AddParametr(2, DayEventsController.DayEventType.EntryFee, DayEventsController.ModificatorType.MUL, 0.5f);
            controller.SetTextLabel(new Color(0.4f, 0.44f, 0.51f), Color.white);
        _elementsList.Add(controller);

        controller = new FaceControllElement(GOManager.GetChildByName(Clip, "Vip"), FaceControllType.Vip, 3);
            controller.AddParametr(1, DayEventsController.DayEventType.InvitedPeopleCount, DayEventsController.ModificatorType.MUL, 0.2f);
            controller.AddParametr(2, DayEventsController.DayEventType.Hype, DayEventsController.ModificatorType.INC, 30.0f);
            controller.AddParametr(3, DayEventsController.DayEventType.PaymentPerPerson, DayEventsController.ModificatorType.MUL, 1.5f);
            controller.SetTextLabel(new Color(0.38f, 0.5f, 0.76f), new Color(1.0f, 0.93f, 0.52f));
        _elementsList.Add(controller);

        controller = new FaceControllElement(GOManager.GetChildByName(Clip, "HighBallers"), FaceControllType.HighBallers, 4);
            controller.AddParametr(1, DayEventsController.DayEventType.InvitedPeopleCount, DayEventsController.ModificatorType.MUL, 0.5f);
            controller.AddParametr(2, DayEventsController.DayEventType.Hype, DayEventsController.ModificatorType.INC, 20.0f);
            controller.AddParametr(3, DayEventsController.DayEventType.PaymentPerPerson, DayEventsController.ModificatorType.MUL, 1.2f);
            controller.SetTextLabel(new Color(0.4f, 0.52f, 0.8f), new Color(0, 1.0f, 0.8f));
        _elementsList.Add(controller);

        SortList(PlayerDataController.GetPlayerData().GetFaceControllList());
        SetActive();

    }

    /// <summary>
    /// Whitens the next button's sprite when an active element follows the current index, and the
    /// back button's when the index is above zero; it sets no other color.
    /// </summary>
    private void SetActive()
    {
        if (_currentElementIndex < _activeCount - 1)
        {
            _nextButton.GetBackgroundSprite().color = new Color(1, 1, 1);
        }

        if (_currentElementIndex > 0)
        {
            _backButton.GetBackgroundSprite().color = new Color(1, 1, 1);
        }
    }

    public void HideAll()
    {
         _elementsList.ForEach(e => e.SetActive(false));
    }

    /// <summary>
    /// Shows only elements whose type value is in typeList and counts them, then sorts with the
    /// element type's own ordering and places each at x = index × SHIFT, so the third sorted
    /// element sits at 2000. Clicks reach only the first _activeCount sorted positions, and the
    /// current index is left unchanged.
    /// </summary>
    public void SortList(List<int> typeList)
    {
        HideAll();
        var activeList = _elementsList.Where(e => typeList.Contains((int)e.type)).ToList();
        _activeCount = activeList.Count;
        activeList.ForEach(e => e.SetActive(true));

        _elementsList.Sort();
        for (int i = 0; i < _elementsList.Count; ++i)
        {
            
            _elementsList[i].SetX(i * SHIFT);
        }

        UpdateVisualValues();
    }

    /// <summary>
    /// Indexes the sorted list; clicks never move the index outside 0 to _activeCount - 1.
    /// </summary>
    public FaceControllElement GetCurrentElement()
    {
        return _elementsList[_currentElementIndex];
    }

    /// <summary>
    /// Ignored during a slide or at the last active element, so a new slide cannot start before the
    /// previous one ends.
    /// </summary>
    private void NextButtonClick()
    {
        if (_isTween)
            return;
        
        if (_currentElementIndex < _activeCount - 1)
        {
            _currentElementIndex += 1;
        }
        else
        {
            return;
        }
        SetActive();
        UpdateVisualValues();

        WindowsController.Instance.ThemeSelectionWindow.GetMarketingChoose().OnChangeSlider();

        // All completion callbacks share tweenCount, so _isTween clears only when the last of the
        // _elementsList.Count tweens finishes, e.g. the fifth of five.
        _isTween = true;
        int tweenCount = 0;
        for (int i = 0; i < _elementsList.Count; ++i)
        {
            // The true argument makes the target relative: each element moves SHIFT to the left,
            // so one at 1000 ends at 0.
            HOTween.To(_elementsList[i].Clip.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-SHIFT, 0, 0), true).Ease(EaseType.EaseOutBack).OnComplete((TweenDelegate.TweenCallback)(() =>
            {
                tweenCount++;
                if (tweenCount == _elementsList.Count)
                {
                    _isTween = false;
                }
            })));
        }                        
    }

    /// <summary>
    /// Alpha 0 on every element, then 1 on the current one; its modificatorList reaches
    /// DayEventsController before the theme window recomputes hype and check values.
    /// </summary>
    private void UpdateVisualValues()
    {
        _elementsList.ForEach(e => e.SetAlpha(0));
        GetCurrentElement().SetAlpha(1);

        DayEventsController.Instance.SetFaceControllModifList(GetCurrentElement().modificatorList);
        WindowsController.Instance.ThemeSelectionWindow.UpdateHypeValue();
        WindowsController.Instance.ThemeSelectionWindow.UpdateCheckValue();
    }

    /// <summary>
    /// Mirror of NextButtonClick: steps left, is ignored while tweening or at index 0, and slides
    /// every element SHIFT to the right, e.g. from 0 to 1000.
    /// </summary>
    private void BackButtonClick()
    {
        if (_isTween)
            return;
        
        if (_currentElementIndex > 0)
        {
            _currentElementIndex -= 1;
        }
        else
        {
            return;
        }
        SetActive();
        UpdateVisualValues();
        WindowsController.Instance.ThemeSelectionWindow.GetMarketingChoose().OnChangeSlider();

        _isTween = true;
        int tweenCount = 0;
        for (int i = 0; i < _elementsList.Count; ++i)
        {
            HOTween.To(_elementsList[i].Clip.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(SHIFT, 0, 0), true).Ease(EaseType.EaseOutBack).OnComplete((TweenDelegate.TweenCallback)(() =>
            {
                tweenCount++;
                if (tweenCount == _elementsList.Count)
                {
                    _isTween = false;
                }
            })));
        }           
    }

}
