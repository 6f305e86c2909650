/*
 * The base class for value-stepping submenus. InitChilds finds the Submenu, Buttons, Label and
 * LabelShadow objects in a clip, and NextValue and PreviousValue move currentIndex through
 * availableValueList. Each step stops at the ends of the list, relabels, calls the virtual
 * ApplyChanges so a subclass can save the value, and then sets the animator frame when animation
 * is on. Subclasses must call InitChilds before any label or button work, and must fill the list
 * before stepping. ExitSubmenu reaches the virtual Back.
 */
namespace Assets.Scripts.View.Menu {
    using System;
    using System.Collections.Generic;
    using App.Core.ButtonsManager;
    using App.View;
    using static App.View.Gui;
    using App.View.Interface;
    using Controllers.Engine;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.Localization;
    using UnityEngine;

    public class SubmenuContext {
        #region protected
        protected System.Collections.Generic.List<string> availableValueList = new System.Collections.Generic.List<string>();
        protected GameObject _clip;
        protected GameObject subMenu;
        protected System.Collections.Generic.List<GameObject> _menuButtonsGO = new System.Collections.Generic.List<GameObject>();
        protected System.Collections.Generic.List<GestureButton> _menuButtons = new System.Collections.Generic.List<GestureButton>();
        protected string currentValue;
        /// <summary>
        /// currentIndex is both the position in availableValueList and the frame number
        /// UpdateAnimation shows.
        /// </summary>
        protected int currentIndex = 0;
        protected int _menuButtonWidth;
        protected int _menuButtonsCount;
        protected GameObject _buttonsContainer;
        #endregion
        #region private
        private TKText _label;
        private TKText _labelShadow;
        #endregion

        protected tk2dSpriteAnimator animator;

        protected bool isAnimation;

        public SubmenuContext() {
        }

        /// <summary>
        /// The clip must contain Submenu, and Submenu must contain Buttons, Label and LabelShadow,
        /// because none of these lookups is null-checked.
        /// </summary>
        protected void InitChilds(GameObject clip) {
            this._clip = clip;
            this.subMenu = this._clip.GetChildByName("Submenu");
            this._menuButtonsGO = new System.Collections.Generic.List<GameObject>();
            this._buttonsContainer = this.subMenu.GetChildByName("Buttons");
            GameObject buttonGO;

            // Button0 to Button9 are probed and missing names are skipped. If only Button0 and
            // Button2 exist, the list has two entries and index 1 refers to Button2.
            for (int i = 0; i < 10; i++) {
                buttonGO = this._buttonsContainer.GetChildByName("Button" + i);
                if (buttonGO == null) continue;

                this._menuButtonsGO.Add(buttonGO);
                this._menuButtonsCount++;
            }

            if (this._menuButtonsGO.Count > 1) {
                // The width is the horizontal distance between the first two buttons, rounded up,
                // so 37.2 becomes 38. It is left at 0 when there are fewer than two buttons.
                this._menuButtonWidth = Mathf.CeilToInt(GOManager.Distance(this._menuButtonsGO[0], this._menuButtonsGO[1]).x);
            }

            this._label = new TKText(this.subMenu.GetChildByName("Label"), false);
            this._labelShadow = new TKText(this.subMenu.GetChildByName("LabelShadow"), false);

            // The submenu starts at Z 0.5, and SelectButtons moves it to 0.
            this.subMenu.SetZ(.5f);
        }

        /// <summary>
        /// Both button lists are left null, so this must come after the last use of the buttons; a
        /// later SelectButtons or OnMouseOverAllButtons call would fail.
        /// </summary>
        protected void DestructChilds() {
            this._menuButtonsGO.Clear();
            this._menuButtonsGO = null;

            this._menuButtons.Clear();
            this._menuButtons = null;

            this._buttonsContainer = null;

        }

        #region public        

        public void NextValue() {
            // With eleven entries the last index is 10, and NextValue at 10 does nothing; it does
            // not wrap around.
            if (currentIndex + 1 <= this.availableValueList.Count - 1) {
                currentIndex++;
                currentValue = availableValueList[currentIndex];

                // The order is label, then save through ApplyChanges, then sprite frame.
                SetNewLabel(currentValue);
                ApplyChanges();
                UpdateAnimation();
            }
        }

        public void PreviousValue() {
            // PreviousValue at index 0 does nothing, so the lowest value is kept.
            if (currentIndex - 1 >= 0) {
                currentIndex--;
                currentValue = availableValueList[currentIndex];

                SetNewLabel(currentValue);
                ApplyChanges();
                UpdateAnimation();
            }
        }

        public void SetNewLabel(string text) {
            // Values are passed through Lang.Transl like any text key before display, and the
            // colours are reset to white over GuiTextBlue on every call.
            text = Lang.Transl(text).ToUpper();
            this.SetLabel(text.ToUpper());
            this.SetLabelShadow(text.ToUpper());
            SetLableColor(Color.white);
            SetLableShadowColor(GuiTextBlue);
        }

        public void SetLableColor(Color color) {
            _label.SetColor(color);
        }

        public void SetLableShadowColor(Color color) {
            _labelShadow.SetColor(color);
        }

        public void SetLabel(string label) {
            this._label.SetText(label);
            // Setting the main label also sets the shadow, so the two always show the same text.
            this.SetLabelShadow(label);
        }

        public void SetLabelShadow(string label) {
            this._labelShadow.SetText(label);
        }

        public void OnMouseOverAllButtons() {
            _menuButtons.ForEach(e => e.MouseOver());
        }

        public string GetLabel() {
            return this._label.GetText();
        }

        protected virtual void ApplyChanges() {

        }

        protected void UpdateAnimation() {
            if (isAnimation) {
                // The frame equals the index, so the sprite clip needs at least as many frames as
                // the list has entries.
                this.animator.SetFrame(this.currentIndex);
            }
        }

        /// <summary>
        /// Every button is highlighted and its picture turned on, and then the submenu moves
        /// forward to Z 0.
        /// </summary>
        public void SelectButtons() {
            _menuButtons.ForEach(
                e => {
                    e.MouseOver();
                    e.EnablePict();
                }
            );
            subMenu.SetZ(0);
        }
        public void DeselectButtons() {
        }

        /// <summary>
        /// The default does nothing; subclasses override it to return to the screen that opened
        /// them.
        /// </summary>
        protected virtual void Back() {

        }

        public void ExitSubmenu() {
            Back();
        }

        /// <summary>
        /// Both label containers are deactivated; this is used when a sprite animation shows the
        /// value instead.
        /// </summary>
        public void HideLabel() {
            _label.GetContainer().SetActive(false);
            _labelShadow.GetContainer().SetActive(false);
        }

        #endregion
    }
}
