/*
 * Builds the options menu window from the "Windows/OptionsMenu/OptionsMenu" prefab under the NGUI
 * root and wires its video/audio, credits and back buttons. Keyboard and gamepad navigation run
 * through InputUpdate, which FrameCreator calls every frame from Init until Destruct removes it.
 * The buttons are kept in _listButtons, and _currentButtonIndex selects one of them. Hover and
 * click are simulated by sending NGUI "OnHover" and "OnClick" messages to the selected button's
 * GameObject.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.MainMenu;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.View.Interface.ShadowNgui;
using InControl;
using UnityEngine;
using Assets.Scripts.Core.FrameManager;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Windows.MainMenu
{

    public class OptionsMenu : WindowBase
    {
        private ButtonRandText videoAudioButton;
        private ButtonRandText _creditsButton;
        private ButtonRandText _backButton;
        /// <summary>
        /// Holds the buttons in navigation order: index 0 is video/audio, 1 is credits and 2 is
        /// back.
        /// </summary>
        List<ButtonRandText> _listButtons = new List<ButtonRandText>();
        /// <summary>
        /// Starts at 0, so Enter or Action1 before any stick or arrow input clicks the video/audio
        /// button.
        /// </summary>
        int _currentButtonIndex;

        /// <summary>
        /// Creates the window. The base Init(ui, windowtid) runs before the child lookups under
        /// DragContent, and the buttons are added to _listButtons in the same order the arrows step
        /// through them.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            UIPanel ui = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/OptionsMenu/OptionsMenu")).GetComponent<UIPanel>();
            Init(ui, windowtid);

            GameObject videoAudio = GOManager.GetChildByName(DragContent.gameObject, "VideoAudioButton");
            GameObject credits = GOManager.GetChildByName(DragContent.gameObject, "CreditsButton");
            GameObject back = GOManager.GetChildByName(DragContent.gameObject, "BackButton");

            videoAudioButton = new ButtonRandText(videoAudio, VideoAudioButtonClick, this);
            videoAudioButton.SetText(Lang.Transl("Video Audio").ToUpper());
            _listButtons.Add(videoAudioButton);

            _creditsButton = new ButtonRandText(credits, CreditsButtonClick, this);
            _creditsButton.SetText(Lang.Transl("Credits").ToUpper());
            _listButtons.Add(_creditsButton);

            _backButton = new ButtonRandText(back, BackButtonClick, this);
            _backButton.SetText(Lang.Transl("Back").ToUpper());
            _listButtons.Add(_backButton);
            Debug.Log("Init option menu ok");
            // Must be paired with RemoveNormal in Destruct, or InputUpdate keeps being called
            // after the window is gone.
            FrameCreator.AddNormal(InputUpdate);
            return this;
        }

        /// <summary>
        /// Each condition parses as (device present &amp;&amp; stick or button pressed) || key
        /// pressed, so the arrow keys and Return also work when InputManager.ActiveDevice is null.
        /// </summary>
        private void InputUpdate()
        {
            if(InputManager.ActiveDevice != null && (InputManager.ActiveDevice.LeftStick.Up.WasPressed || InputManager.ActiveDevice.RightStick.Up.WasPressed) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                // The index is moved first and then clamped, so holding up at the top leaves it at
                // 0.
                _currentButtonIndex--;
                ChangeCurrentButton(ref _currentButtonIndex);
            }
            if (InputManager.ActiveDevice != null && (InputManager.ActiveDevice.LeftStick.Down.WasPressed || InputManager.ActiveDevice.RightStick.Down.WasPressed) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                _currentButtonIndex++;
                ChangeCurrentButton(ref _currentButtonIndex);
            }
            if (InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed || Input.GetKeyDown(KeyCode.Return))
            {
                // ChangeCurrentButton clamps the index, so it stays within the three buttons when
                // it is used here.
                _listButtons[_currentButtonIndex].clip.SendMessage("OnClick", true);
            }
        }

        /// <summary>
        /// Clamps index to [0, Count-1] and moves the hover only when no clamping was needed. For
        /// example, pressing up at 0 gives -1, which is set back to 0, and the hover highlight is
        /// left as it was.
        /// </summary>
        void ChangeCurrentButton(ref int index)
        {
            if (index < 0)
            {
                index = 0;
            }
            else if(index > _listButtons.Count - 1)
            {
                index = _listButtons.Count - 1;
            }                
            else
            {
                DeHoveredAll();
                _listButtons[index].clip.SendMessage("OnHover", true);
            }
        }

        /// <summary>
        /// Clears hover on every button so that only the newly selected one shows as hovered.
        /// </summary>
        void DeHoveredAll()
        {
            _listButtons.ForEach(e => e.clip.SendMessage("OnHover", false));
        }

        void BackButtonClick()
        {
            Debug.Log("BackButtonClick");
            // This window hides first and then the main menu is shown, with no callbacks on either
            // transition.
            HideOutWindow(null);
            WindowsController.Instance.MainMenu.ShowInWindow(null);
        }

        void SettingButtonClick()
        {
            App.View.Gui.TitleScrn.ShowOptions();
        }

        void CreditsButtonClick()
        {
            Debug.Log("CreditsButtonClick");
        }

        void WorkshopButtonClick()
        {
            // Fades in over 0.5 seconds and switches to the workshop main screen only in the
            // fade's completion callback.
            ShadowNguiController.FadeIn(0.5f, () =>
            {
                App.View.Gui.ShowScreen(App.View.Gui.ScreenType.WorkshopMainScreen);
            });

        }

        private void VideoAudioButtonClick()
        {
            Debug.Log("VideoAudioButtonClick");
        }

        public override void Destruct()
        {
            // Unregisters the per-frame input handler before the base teardown.
            FrameCreator.RemoveNormal(InputUpdate);
            base.Destruct();
        }
    }
}
