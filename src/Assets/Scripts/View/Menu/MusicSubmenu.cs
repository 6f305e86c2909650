/*
 * Runs a music volume stepper that holds eleven text values, from 0 to 100 in steps of 10, and
 * walks them with the previous and next logic inherited from SubmenuContext. Init finds the child
 * objects and, if a Volume sprite exists, shows the level with that sprite instead of the text
 * label. It then loads the stored volume and wires the two arrow buttons. Every step saves the new
 * value through ApplyChanges.
 */
namespace Assets.Scripts.View.Menu {
    using System;
    using App.View;
    using static App.View.Gui;
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.Localization;
    using Assets.Scripts.Controllers.Engine;
    using UnityEngine;

    public class MusicSubmenu: SubmenuContext {
        public MusicSubmenu(GameObject clip) {
            this.Init(clip);
        }
        public void Init(GameObject clip) {
            this.InitChilds(clip);

            // A value's position in this list is also its animation frame in UpdateAnimation, so
            // "0" is frame 0 and "100" is frame 10; the order must match the sprite's frames.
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

            // When a child named Volume exists, its animator shows the level and the text label
            // and its shadow are hidden.
            var animGo = this.subMenu.GetChildByName("Volume");
            if (animGo != null) {
                this.animator = animGo.GetComponent<tk2dSpriteAnimator>();
                this.isAnimation = true;
                this.HideLabel();
            }
            // currentValue must be set by this call, because the next line calls ToUpper on it.
            this.ReadCurrentValueFromGameOptions();
            this.SetNewLabel(this.currentValue.ToUpper());

            // Button0 steps the value down and Button1 steps it up; SetAlwaysShow is applied to
            // both.
            var btn = new App.Core.ButtonsManager.GestureButton(this._menuButtonsGO[0], this.PreviousValue);
            btn.SetLabel(Lang.Transl(string.Empty).ToUpper());
            this._menuButtons.Add(btn);

            btn = new App.Core.ButtonsManager.GestureButton(_menuButtonsGO[1], this.NextValue);
            btn.SetLabel(Lang.Transl(string.Empty).ToUpper());
            this._menuButtons.Add(btn);

            _menuButtons.ForEach(e => e.SetAlwaysShow());
        }
        protected override void ApplyChanges() {
            GameOptionsController.Instance.SetMusicVolume(this.currentValue);
            GameOptionsController.Instance.UpdateGameOptions();
        }

        public void ReadCurrentValueFromGameOptions() {
            var i = 0;
            // The match is done on text, so the stored volume is cast to int and formatted; a
            // volume of 70 becomes "70" and selects index 7.
            var v = (int)GameOptionsController.Instance.GetMusicVolume();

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
        /// Back returns to whichever screen is showing. On the title screen it swaps the video and
        /// audio menu for the options menu. On the pause screen it deselects the options buttons
        /// and closes options. The two checks are independent, so both run if both screens report
        /// they are shown.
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
