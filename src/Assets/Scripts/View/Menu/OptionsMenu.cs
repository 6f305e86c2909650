/*
 * Builds the title screen's options menu: six labelled buttons in prefab order (video and audio,
 * controls, credits, language, cutscenes, back) and two info signs that play the controller button
 * glyph. The buttons are created on the first show only, and every show then gives this menu input
 * focus through MenuInputManager and refreshes it. Video and audio swaps this menu for
 * TitleScrn.videoAudioOptionsMenu. Back deselects every submenu before closing options through
 * TitleScrn.
 */
namespace Assets.Scripts.View.Menu {
    using System;
    using App.Core.ButtonsManager;
    using App.View;
    using static App.View.Gui;
    using App.View.Interface;
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Controllers.InputButton;
    using static Assets.Scripts.Controllers.Npc.SignBase;
    using Assets.Scripts.Core.GameObjectManager;
    using Assets.Scripts.Core.Localization;
    using UnityEngine;
    using Object = UnityEngine.Object;
    using Assets.Scripts.Controllers.Engine;
    using App.Core;

    public class OptionsMenu: MenuContext {

        /// <summary>
        /// This is the submenu that OnClickAchievements gives input to and highlights.
        /// </summary>
        SubmenuContext language;

        #region public
        public OptionsMenu() {
        }

        public override void PreInit() {
            base.SetBundlPrefab("menu", "OptionsMenu");
        }

        protected override void OnShow() {
            Debug.Log("OptionsMenu::OnShow");

            // CreateButtons sets buttonsCreated at its end, so this guard stops the six buttons
            // from being added again on later shows.
            if (!this.buttonsCreated) {
                CreateButtons();
            }

            MenuInputManager.Instance.SetMenuContext(this);

            this.UpdateMenu(false);
        }
        #endregion

        #region protected
        protected override void CreateButtons() {
            // Indexes 0 to 5 of _menuButtonsGO must match the prefab's button objects in this
            // order. The last button, Back, is also stored as _backButton.
            GestureButton button = null;

            button = new GestureButton(_menuButtonsGO[0], this.OnClickVideoAudioMenuResolution);
            button.SetLabel(Lang.Transl("video and audio").ToUpper());
            button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[1], this.OnClickControls);
            button.SetLabel(Lang.Transl("Controls").ToUpper());
            button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[2], this.OnClickCredits);
            button.SetLabel(Lang.Transl("Credits").ToUpper());
            button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[3], this.OnSelectLanguages);
            button.SetLabel(Lang.Transl("Language").ToUpper());
            button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[4], this.OnClickCutscenes);
            button.SetLabel(Lang.Transl("Cutscenes").ToUpper());
            button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[5], this.OnClickBack);
            button.SetLabel(Lang.Transl("Back").ToUpper());
            button.SetLabelColors(GuiTextOptionsMain, GuiTextOptionsShadow);
            this._menuButtons.Add(button);
            this._backButton = button;


            // Initialize info signs labels
            var menu = this._clip.GetChildByName("Menu");

            // Select menu button
            var sign = menu.GetChildByName("InfoSigns").GetChildByName("InfoSignSelect");
            // The Menu, InfoSigns, sign and UObjSign children are used without null checks, so
            // these names must exist in the prefab.
            var signAnim = sign.GetChildByName("UObjSign").GetComponent<tk2dSpriteAnimator>();
            // The clip that plays is named by the string form of the sign that
            // InputButtonSignController returns, so the sprite collection needs a clip with that
            // name.
            signAnim.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());

            // Back menu button
            sign = menu.GetChildByName("InfoSigns").GetChildByName("InfoSignBack");
            signAnim = sign.GetChildByName("UObjSign").GetComponent<tk2dSpriteAnimator>();
            signAnim.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());

            // OnShow relies on this flag, which is set only once every button and sign is in
            // place.
            this.buttonsCreated = true;
        }
        #endregion
        #region private
        private void OnClickControls() {
        }

        private void OnClickGameOptions() {
        }

        private void OnClickVideoOptions() {
        }

        private void OnClickAudioOptions() {
        }

        private void OnClickAchievements() {
            // Gives the language submenu input focus and then highlights its buttons so it shows
            // as active.
            MenuInputManager.Instance.SetSubmenuContext(this.language);
            this.language.SelectButtons();
        }

        private void OnClickTwitchConfig() {
            TitleScrn.twitchConfigPopup.Show();
        }

        private void OnClickCutscenes() {
        }

        private void OnClickCredits() {
        }

        private void OnClickBack() {
            // Submenus are deselected before options close, so no submenu is left highlighted the
            // next time options open.
            this.DeselectButtons();
            TitleScrn.HideOptions();
        }

        private void OnSelectLanguages() {
        }

        private void DeselectButtons() {
            // _submenuList comes from MenuContext, and each entry gets its own DeselectButtons
            // call.
            _submenuList.ForEach(e => e.DeselectButtons());
        }

        private void OnClickVideoAudioMenuResolution() {
            // The video and audio menu is shown before this one is hidden, so the title screen
            // always has one of the two on screen.
            TitleScrn.videoAudioOptionsMenu.Show();
            TitleScrn.optionsMenu.Hide();
        }
        #endregion
    }
}
