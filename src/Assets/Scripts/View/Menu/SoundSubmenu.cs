/*
 * Runs the sound effects volume stepper, which works the same way as the music one but reads and
 * writes the sound volume. Init fills eleven text values from 0 to 100 in steps of 10 and switches
 * to the Volume sprite when it exists. It then picks the entry that matches the stored sound
 * volume and wires the down and up arrows. Every change goes through ApplyChanges to
 * GameOptionsController.
 */
namespace Assets.Scripts.View.Menu {
    using System;
    using App.Core.ButtonsManager;
    using App.View;
    using static App.View.Gui;
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.Localization;
    using Assets.Scripts.Controllers.Engine;
    using UnityEngine;

    public class SoundSubmenu: SubmenuContext {

        public SoundSubmenu(GameObject clip) {
            this.Init(clip);
        }

        public void Init(GameObject clip) {
            this.InitChilds(clip);

            // Each entry's position is the sprite frame UpdateAnimation shows, so "50" is frame 5.
            this.availableValueList.Add("0");
            this.availableValueList.Add("10");
            this.availableValueList.Add("20");
            this.availableValueList.Add("30");
            this.availableValueList.Add("40");
            this.availableValueList.Add("50");
            this.availableValueList.Add("60");
            this.availableValueList.Add("70");
            this.availableValueList.Add("80");
            this.availableValueList.Add("90");
            this.availableValueList.Add("100");

            var animGo = this.subMenu.GetChildByName("Volume");
            // If there is no Volume child, isAnimation stays false and the text label shows the
            // value.
            if (animGo != null) {
                this.animator = animGo.GetComponent<tk2dSpriteAnimator>();
                this.isAnimation = true;
                this.HideLabel();
            }
            // This has to leave currentValue set, because the next line uppercases it.
            this.ReadCurrentValueFromGameOptions();
            this.SetNewLabel(this.currentValue.ToUpper());

            var btn = new GestureButton(this._menuButtonsGO[0], this.PreviousValue);
            btn.SetLabel(Lang.Transl(string.Empty).ToUpper());
            this._menuButtons.Add(btn);

            // _menuButtonsGO[1] must exist, because InitChilds collected at least two button
            // objects here.
            btn = new GestureButton(_menuButtonsGO[1], this.NextValue);
            btn.SetLabel(Lang.Transl(string.Empty).ToUpper());
            this._menuButtons.Add(btn);

            _menuButtons.ForEach(e => e.SetAlwaysShow());
        }
        protected override void ApplyChanges() {
            // The value is stored and then UpdateGameOptions is called, so the change is applied
            // right after each step.
            GameOptionsController.Instance.SetSoundVolume(currentValue);
            GameOptionsController.Instance.UpdateGameOptions();
        }

        public void ReadCurrentValueFromGameOptions() {

            var i = 0;
            // The volume is cast to int and compared as text, so a stored 30 selects "30" at index
            // 3.
            var v = (int)GameOptionsController.Instance.GetSoundVolume();

            foreach (var option in availableValueList) {

                if (option.Equals(v.ToString())) {
                    currentIndex = i;
                    currentValue = availableValueList[currentIndex];
                    UpdateAnimation();
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// This sends the player back to the screen that opened the submenu: on the title screen
        /// the video and audio menu gives way to options, and on the pause screen options are
        /// deselected and closed.
        /// </summary>
        protected override void Back() {
            if (Gui.TitleScrn.IsShow()) {
                TitleScrn.videoAudioOptionsMenu.Hide();
                TitleScrn.optionsMenu.Show();
            }
            if (GamePauseScrn.IsShow()) {
                GamePauseScrn.optionsMenu.DeselectButtons();
                GamePauseScrn.HideOptions();
            }
        }
    }
}
