/*
 * Holds click, hover and delayed-hover callbacks for a tk2d UI item and runs them when OnClick or
 * OnHover are invoked. Hover enter/exit actions are also subscribed directly to the tk2dUIItem
 * events. The delayed action is driven by a per-tick Timer registered with FrameCreator while the
 * pointer stays over the item and removed on hover exit or disable.
 */
using Assets.Scripts.Controllers.Audio;
using UnityEngine;

public class ButtonReciever : MonoBehaviour
{
    private System.Action _clickAct;
    private System.Action _onHoverEnter;
    private System.Action _onHoverExit;
    private System.Action _onHoverEnterDelay;
    private string _clickSound;
    private int _delay;
    private int _timer;

    private tk2dUIItem _tk2dUIItem;

    private void Awake()
    {
        _tk2dUIItem = GetComponent<tk2dUIItem>();
    }

    public void SetAction(System.Action act)
    {
        _clickAct = act;
    }

    public void SetSound(string sound)
    {
        _clickSound = sound;
    }

    /// <summary>
    /// Subscribes only when Awake has already found a tk2dUIItem; otherwise the action is just
    /// stored and runs only through OnHover.
    /// </summary>
    public void SetHoverEnter(System.Action act)
    {
        _onHoverEnter = act;
        if (_tk2dUIItem != null && _onHoverEnter != null)
        {
            _tk2dUIItem.OnHoverOver += _onHoverEnter;
        }
    }

    /// <summary>
    /// delay counts Timer calls; _timer starts full so the first wait is the whole delay.
    /// </summary>
    public void SetHoverEnterDelay(System.Action act, int delay)
    {
        _onHoverEnterDelay = act;
        _delay = delay;
        _timer = delay;
    }

    public void SetHoverExit(System.Action act)
    {
        _onHoverExit = act;
        if (_tk2dUIItem != null && _onHoverExit != null)
        {
            _tk2dUIItem.OnHoverOut += _onHoverExit;
        }
    }

    private void OnClick()
    {
        if (!string.IsNullOrEmpty(_clickSound))
        {
            AudioController.Instance.PlayAudio(_clickSound, false, false, false, true);
        }
        
       if(_clickAct != null)
        {
            _clickAct();
        }
    }

    private void OnHover(bool isOver)
    {
        if (isOver)
        {
            if (_onHoverEnter != null)
                _onHoverEnter();

            if (_onHoverEnterDelay != null)
                Assets.Scripts.Core.FrameManager.FrameCreator.AddNormal(Timer);
        }
        else
        {
            // Resetting the counter on exit makes the next hover wait the full delay again.
            if (_onHoverEnterDelay != null)
            {
                _timer = _delay;
                Assets.Scripts.Core.FrameManager.FrameCreator.RemoveNormal(Timer);
            }
            if (_onHoverExit != null)
                _onHoverExit();
        }
    }

    /// <summary>
    /// Unregisters Timer so a disabled button does not keep counting or firing.
    /// </summary>
    private void OnDisable()
    {
        if (_onHoverEnterDelay != null)
        {
            _timer = _delay;
            Assets.Scripts.Core.FrameManager.FrameCreator.RemoveNormal(Timer);
        }
    }

    /// <summary>
    /// With delay 3, _timer goes 2, 1, 0, -1, so the action fires on the 4th call, then reloads and
    /// fires every 4th call while hovered.
    /// </summary>
    private void Timer()
    {
        _timer--;
        if (_timer < 0)
        {
            _onHoverEnterDelay();
            _timer = _delay;
        }
    }
}
