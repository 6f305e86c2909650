/*
 * Shows a yes/cancel confirmation dialog whose text is picked from MessageTypeE, and runs the
 * supplied yes action after the dialog hides. While shown it registers InputUpdate with the frame
 * manager so the gamepad stick, Action1, arrow keys and Return can move the hover between the two
 * buttons and click the hovered one, and it turns off player control. ShowMessage pauses game time
 * for leaving a party or disabling tips, and HideOutWindow restores normal time and removes the
 * input handler.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;
using InControl;
using FrameManager = Assets.Scripts.Core.FrameManager;

public class ExitWarningWindow : WindowBase
{
    private UILabel _titleLabel;
    private UILabel _textLabel;
    private ButtonBase _yesButton;
    private ButtonBase _cancelButton;
    private System.Action _yesAction;
    private System.Action _cancelAction;
    /// <summary>
    /// Holds the buttons in navigation order, Yes at index 0 and Cancel at index 1; _currentHovered
    /// indexes into it and starts on Yes.
    /// </summary>
    private List<ButtonBase> _buttonsList = new List<ButtonBase>();
    int _currentHovered = 0;
    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
        UIPanel currPanel =
        NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ExitWarningWindow/ExitWarningWindow")).GetComponent<UIPanel>();

        base.Init(currPanel, windowtid);

        _titleLabel = GOManager.GetChildByName(DragContent.cachedGameObject, "TitleLabel").GetComponent<UILabel>();
        _titleLabel.text = Lang.Transl("warning").ToUpper();
        _textLabel = GOManager.GetChildByName(DragContent.cachedGameObject, "TextLabel").GetComponent<UILabel>();


        UIButton leaveRoomButton = GOManager.GetChildByName(DragContent.cachedGameObject, "YesButton").GetComponent<UIButton>();
        _yesButton = AddButton(leaveRoomButton, new System.Action(YesButtonClickAction), "button");
        _yesButton.SetLabel(Lang.Transl("Yes"));
        _buttonsList.Add(_yesButton);

        UIButton cancelButton = GOManager.GetChildByName(DragContent.cachedGameObject, "CancelButton").GetComponent<UIButton>();
        _cancelButton = AddButton(cancelButton, new System.Action(CancelButtonClickAction), "button");
        _cancelButton.SetLabel(Lang.Transl("Cancel"));
        _buttonsList.Add(_cancelButton);

        SetPosition(new Vector2(0, 0));
        return this;
    }

    void InputUpdate()
    {
        // && binds tighter than ||, so arrow keys and Return work even without an active device.
        // Right decrements and left increments the index, which ChangeHoverButton then wraps.
        if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.LeftStick.Right.WasPressed || Input.GetKeyDown(KeyCode.RightArrow))
        {
            _currentHovered--;
            ChangeHoverButton(ref _currentHovered);
        }
        if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.LeftStick.Left.WasPressed || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _currentHovered++;
            ChangeHoverButton(ref _currentHovered);
        }
        if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed || Input.GetKeyDown(KeyCode.Return))
        {
            // Clicks whichever button is hovered; with no stick or arrow input yet this is Yes.
            _buttonsList[_currentHovered].GetButtonComp().SendMessage("OnClick", true);
        }
    }
    void ChangeHoverButton(ref int index)
    {
        // Wraps the index around the list: with two buttons, -1 becomes 1 and 2 becomes 0; it is
        // passed by ref so _currentHovered keeps the wrapped value.
        if (index < 0)
        {
            index = _buttonsList.Count - 1;
        }
        else if (index > _buttonsList.Count - 1)
        {
            index = 0;
        }
        // All buttons are un-hovered first so only one shows the hover state.
        DeHoveredAll();
        _buttonsList[index].GetButtonComp().SendMessage("OnHover", true);
    }
    void DeHoveredAll()
    {
        for (int i = 0; i < _buttonsList.Count; i++)
        {
            _buttonsList[i].GetButtonComp().SendMessage("OnHover", false);
        }
    }
    public void ShowMessage(MessageTypeE message, System.Action yesAction, System.Action cancelAction = null)
    {
        SetText(message);
        _yesAction = yesAction;
        _cancelAction = cancelAction;
        ShowInWindow(() =>
        {

            // Time is frozen only after the show completes and only for these two message types;
            // HideOutWindow sets timeScale back to 1 for every type.
            if (message == MessageTypeE.LeaveParty || message == MessageTypeE.DisableTips)
            {
                Time.timeScale = 0;
            }
        });
        Debug.Log("ShowMessage" + message);
    }

    public override void ShowInWindow(System.Action onShow = null)
    {
        FrameManager.FrameCreator.AddNormal(InputUpdate);
        base.ShowInWindow(onShow);
        NpcController.SwitchPlayerControll(false);
    }
    public override void HideOutWindow(System.Action onHide = null)
    {
        // Resets the time scale on each hide, whatever message paused it, and stops polling input.
        Time.timeScale = 1f;
        FrameManager.FrameCreator.RemoveNormal(InputUpdate);
        base.HideOutWindow(onHide);
    }
    private void SetText(MessageTypeE message)
    {
        switch (message)
        {
            case MessageTypeE.LeaveEditor:
                SetTextLabel(Lang.Transl("Are you sure want to leave editor?"));
                break;
            case MessageTypeE.LeaveParty:
                SetTextLabel(Lang.Transl("Are you sure want to end the party?"));
                break;
            case MessageTypeE.ChangeLanguage:
                SetTextLabel(Lang.Transl("Are you sure want change language?"));
                break;
            case MessageTypeE.DisableTips:
                SetTextLabel(Lang.Transl("Do you want to disable tips?"));
                break;
        }
    }
    private void SetTextLabel(string text)
    {
        if (_textLabel != null)
        {
            _textLabel.text = text;
        }
    }
    private void CancelButtonClickAction()
    {
        HideOutWindow(null);
    }

    private void YesButtonClickAction()
    {
        // Hides first and then runs the yes action, so the action runs with the time scale already
        // back at 1 and input polling removed.
        HideOutWindow(null);
        if (_yesAction != null)
        {
            _yesAction();
        }
    }

    public override void Destruct()
    {
        // Unregisters the input handler in case the window is destroyed while still shown.
        FrameManager.FrameCreator.RemoveNormal(InputUpdate);
        base.Destruct();
        _yesButton.Destruct();
        _cancelButton.Destruct();
        _titleLabel = null;
        _textLabel = null;
    }

    public enum MessageTypeE
    {
        LeaveEditor,
        LeaveParty,
        ChangeLanguage,
        DisableTips
    }

}
