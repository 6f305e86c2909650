/*
 * Builds the main menu window from a prefab, wraps its buttons in ButtonRandText and sends each
 * click on to the next screen: save slots, options, workshop, the comment window or quitting. Init
 * creates the buttons with their priorities and wires the comment button and its looping arrow
 * tween. It then shows the window, which registers InputUpdate with FrameCreator. UpdateVisual
 * keeps the navigation list sorted by priority, hides Continue when no save exists and stacks the
 * active buttons vertically. InputUpdate moves a selection index through that list with sticks or
 * arrow keys and clicks the selected button on confirm.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop.Windows;
using static Assets.Scripts.Workshop.WindowsController;
using Assets.Scripts.Workshop;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using InControl;
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Windows.MainMenu
{    
    public class MainMenu : WindowBase
    {
        private ButtonRandText _newGameButton;
        private ButtonRandText _continueButton;
        private ButtonRandText _workshopButton;
        private ButtonRandText _settingsButton;
        private ButtonRandText _exitButton;

        /// <summary>
        /// Navigation order for keyboard and gamepad, sorted by Priority in UpdateVisual; the
        /// workshop button is never added, so it cannot be reached this way.
        /// </summary>
        private List<ButtonRandText> _listButtons = new List<ButtonRandText>();
        /// <summary>
        /// Index into the sorted _listButtons; it starts at 0, which is Continue once the list is
        /// sorted.
        /// </summary>
        private int _currentButtonIndex;

        /// <summary>
        /// Vertical step between stacked buttons: the i-th active button goes to y = i * -90, so 0,
        /// -90, -180, -270.
        /// </summary>
        private const int OFFSET_Y = -90;

        private ButtonBase _leaveCommentButton;
        private GameObject _comment;
        private GameObject _button;
        private UISprite _buttonBg;
        private GameObject _arrow;

        public WindowBase Init(WindowTidE windowtid)
        {
            // Instantiates the menu prefab under the NGUI root; its UIPanel becomes the window's
            // panel for base.Init.
            UIPanel menuPanel = NGUITools.AddChild(NguiRoot.gameObject, Resources.Load<GameObject>("Windows/MainMenu/MainMenu")).GetComponent<UIPanel>();

            base.Init(menuPanel, windowtid);
            GameObject newGameButtonClip = GOManager.GetChildByName(DragContent.gameObject, "NewGameButton");
            GameObject continueButtonClip = GOManager.GetChildByName(DragContent.gameObject, "ContinueButton");
            GameObject workshopButtonClip = GOManager.GetChildByName(DragContent.gameObject, "WorkshopButton");
            GameObject settingsButtonClip = GOManager.GetChildByName(DragContent.gameObject, "SettingsButton");
            GameObject exitButtonClip = GOManager.GetChildByName(DragContent.gameObject, "ExitButton");

            // The priorities set below decide the on-screen order, not the order of creation:
            // Continue 0, New game 1, Options 2, Quit 3.
            _newGameButton = new ButtonRandText(newGameButtonClip, NewGameButtonClick, this);
            _newGameButton.SetText(Lang.Transl("New game").ToUpper());
            _newGameButton.Priority = 1;
            _listButtons.Add(_newGameButton);

            _continueButton = new ButtonRandText(continueButtonClip, ContinueButtonClick, this);
            _continueButton.SetText(Lang.Transl("Continue").ToUpper());
            _continueButton.Priority = 0;
            _listButtons.Add(_continueButton);

            _settingsButton = new ButtonRandText(settingsButtonClip, SettingButtonClick, this);
            _settingsButton.SetText(Lang.Transl("Options").ToUpper());
            _settingsButton.Priority = 2;
            _listButtons.Add(_settingsButton);

            _exitButton = new ButtonRandText(exitButtonClip, ExitButtonClick, this);
            _exitButton.SetText(Lang.Transl("Quit").ToUpper());
            _exitButton.Priority = 3;
            _listButtons.Add(_exitButton);

            _workshopButton = new ButtonRandText(workshopButtonClip, WorkshopButtonClick, this);
            _workshopButton.SetText(Lang.Transl("Workshop").ToUpper());
            _workshopButton.Priority = 4;
            // The workshop button is created and wired but hidden and kept out of _listButtons, so
            // it takes no slot in the layout or in navigation.
            _workshopButton.SetActive(false);

            InitComment();
            InitCommentTween();

            // Showing here registers InputUpdate and runs UpdateVisual, so the menu responds to
            // input as soon as Init returns.
            ShowInWindow(null);

            SetPosition(new Vector2(725, 410));

            // Lays the buttons out again after SetPosition; UpdateVisual only sets each button's
            // local y.
            UpdateVisual();

            return this;
        }

        public override void ShowInWindow(System.Action onShow = null)
        {
            base.ShowInWindow(onShow);
            // Input is polled every frame while the menu is shown; HideOutWindow and Destruct remove it.
            FrameCreator.AddNormal(InputUpdate, 0f, false);

            // Player data is ensured before UpdateVisual checks IsExistAnySave to decide whether
            // Continue is shown.
            PlayerDataController.Instance.Ensure();
            UpdateVisual();

            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Category, "Tutorial");
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.SubCategory, "MainMenu");
        }

        public override void HideOutWindow(System.Action onHide = null)
        {
            base.HideOutWindow(onHide);
            FrameCreator.RemoveNormal(InputUpdate);
        }

        private void UpdateVisual()
        {
            // Sorting reassigns the list on each call; with all four buttons active the order is
            // Continue, New game, Options, Quit.
            _listButtons = _listButtons.OrderBy(e => e.Priority).ToList();
            _continueButton.SetActive(PlayerDataController.IsExistAnySave());
            
            List<ButtonRandText> activeButtons = _listButtons.Where(e => e.IsActive == true).ToList();
            // If the selected button has been hidden, selection moves to the first active one:
            // with no save, index 0 (Continue) is inactive, so the index becomes 1 (New game).
            if (!_listButtons[_currentButtonIndex].IsActive) _currentButtonIndex = _listButtons.IndexOf(activeButtons[0]);
            
            // Only active buttons are spaced, so hiding Continue lifts New game to y 0, Options to
            // -90 and Quit to -180.
            for (int i = 0; i < activeButtons.Count; i++)
            {
                activeButtons[i].SetY(i * OFFSET_Y);
            }
        }

        private void InputUpdate()
        {
            // WasPressed and GetKeyDown fire once per press, so holding a direction moves the
            // selection only one step.
            if ((InputManager.ActiveDevice != null) && (InputManager.ActiveDevice.LeftStick.Up.WasPressed || InputManager.ActiveDevice.RightStick.Up.WasPressed) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                _currentButtonIndex--;
                ChangeCurrentButton(ref _currentButtonIndex);
            }

            if ((InputManager.ActiveDevice != null) && (InputManager.ActiveDevice.LeftStick.Down.WasPressed || InputManager.ActiveDevice.RightStick.Down.WasPressed) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                _currentButtonIndex++;
                ChangeCurrentButton(ref _currentButtonIndex);
            }

            // Confirm sends OnClick to the selected button's clip, so the click goes through its
            // UIButton and the handler ButtonRandText registered.
            if ((InputManager.ActiveDevice != null) && InputManager.ActiveDevice.Action1.WasPressed || Input.GetKeyDown(KeyCode.Return))
            {
                _listButtons[_currentButtonIndex].clip.SendMessage("OnClick", true);
            }
        }

        /// <summary>
        /// Clamps the index to the first and last active buttons, writing through ref so the field
        /// is corrected in place; only an index already in range changes the hover, so pressing up
        /// on the top button leaves the highlight as it is.
        /// </summary>
        private void ChangeCurrentButton(ref int index)
        {
            int first = _listButtons.FindIndex(e => e.IsActive);
            int last = _listButtons.FindLastIndex(e => e.IsActive);
            if (index < first) index = first;
            else if (index > last) index = last;
            else
            {
                DeHoveredAll();
                _listButtons[index].clip.SendMessage("OnHover", true);
            }
        }

        private void DeHoveredAll()
        {
            // Every listed button gets OnHover false, so only the newly selected one stays
            // highlighted.
            _listButtons.ForEach(e => e.clip.SendMessage("OnHover", false));
        }

        private void ExitButtonClick()
        {
            // Steam is shut down only when both the achievement controller and SteamManager report
            // being initialized; the application quits either way.
            if (Controllers.Game.AchievementController.AchievementController.Instance.IsInited() && SteamManager.Initialized)
                SteamAPI.Shutdown();
            Application.Quit();
        }

        private void SettingButtonClick()
        {
            HideOutWindow(null);
            WindowsController.Instance.OptionsWindow.ShowInWindow(null);
        }

        private void ContinueButtonClick()
        {
            // Current player data is unloaded before the slot menu opens in load mode.
            PlayerDataController.Instance.Unload();

            WindowsController.Instance.SavegameSlotsMenu.SetupButtonsForLoad();
            WindowsController.Instance.SavegameSlotsMenu.ShowInWindow(null);
            // Hidden through WindowsController's MainMenu reference, whose HideOutWindow also
            // removes the input polling.
            WindowsController.Instance.MainMenu.HideOutWindow(null);
        }

        private void WorkshopButtonClick()
        {
            // Opens the workshop screen without hiding the main menu, so its input polling keeps
            // running.
            App.View.Gui.Init(0);
            App.View.Gui.InitMainScreens();
            App.View.Gui.WorkshopMainScrn.Show();
        }

        private void NewGameButtonClick()
        {
            // Records the NewGame outcome, then unloads player data and opens the slot menu in
            // create mode.
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Outcome, "NewGame");

            PlayerDataController.Instance.Unload();

            WindowsController.Instance.SavegameSlotsMenu.SetupButtonsForCreate();
            WindowsController.Instance.SavegameSlotsMenu.ShowInWindow(null);
            WindowsController.Instance.MainMenu.HideOutWindow(null);

            // The tutorial and main-menu categories are sent again after the outcome event, the
            // same pair ShowInWindow sends.
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.Category, "Tutorial");
            AnalyticsController.AddCategoryEvent(AnalyticsController.CategoryType.SubCategory, "MainMenu");
        }

        private void InitComment()
        {
            // The comment button's label and its arrow hint text are translated here, and hovering
            // swaps the button's background tint.
            _comment = GOManager.GetChildByName(this.DragContent.gameObject, "CommentButton");
            _button = GOManager.GetChildByName(_comment, "Button");
            _buttonBg = GOManager.GetChildByName(_button, "Background").GetComponent<UISprite>();
            _arrow = GOManager.GetChildByName(_comment, "Arrow");

            _leaveCommentButton = new ButtonBase();
            _leaveCommentButton.Init(_button.GetComponent<UIButton>(), OnLeaveCommentClick, "button");
            _leaveCommentButton.SetHoverEnter(OnLeaveCommentHover);
            _leaveCommentButton.SetHoverExit(OnLeaveCommentExit);
            _leaveCommentButton.SetLabel(Lang.Transl("leave comment"));

            UILabel label = GOManager.GetChildByName(_arrow, "Label").GetComponent<UILabel>();
            label.text = Lang.Transl("write your comment here");
        }

        private void InitCommentTween()
        {
            // autoKillOnComplete is false so the sequence survives finishing and Restart can
            // replay it.
            Sequence tween = new Sequence() {autoKillOnComplete = false};
            tween.id = "CommentTween";
            // After a 1.1 s pause the arrow wiggles in four 0.1 s steps: to 0.5 degrees, then -1
            // and +1 relative, then back to 0; the last step restarts the whole sequence at 1.5 s,
            // so it loops without end.
            tween.Insert(1.1f, HOTween.To(_arrow.transform, 0.1f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, 0.5f)).Ease(EaseType.EaseInBack)));
            tween.Insert(1.2f, HOTween.To(_arrow.transform, 0.1f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, -1f), true).Ease(EaseType.EaseInBack)));
            tween.Insert(1.3f, HOTween.To(_arrow.transform, 0.1f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, 1f), true).Ease(EaseType.EaseInBack)));
            tween.Insert(1.4f, HOTween.To(_arrow.transform, 0.1f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, 0)).Ease(EaseType.EaseInBack).OnComplete(tween.Restart)));
            tween.Play();
        }

        private void OnLeaveCommentHover()
        {
            _buttonBg.color = Color.white;
        }

        private void OnLeaveCommentExit()
        {
            // Leaving hover restores the tinted background; entering hover sets it to plain white.
            _buttonBg.color = new Color(1,0.785f,0.785f);
        }

        private void OnLeaveCommentClick()
        {
            WindowsController.Instance.CommentWindow.ShowInWindow(null);
        }

        public override void Destruct()
        {
            // All audio is stopped and input polling removed before the base window is destroyed.
            AudioController.Instance.StopAllAudio();
            FrameCreator.RemoveNormal(InputUpdate);
            base.Destruct();

            // Only the buttons in the navigation list are destructed here.
            _listButtons.ForEach(e => e.Destruct());
            _listButtons.Clear();
        }
    }
}
