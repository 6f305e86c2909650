/*
 * Runs the controls screen opened from the pause screen, which offers a single Back button that
 * closes it through GamePauseScrn. The first show builds that button from the first prefab button
 * object and marks it as the back button. Every show then refreshes the menu, gives this menu
 * input focus through MenuInputManager and selects the first active button.
 */
namespace Assets.Scripts.View.Menu {
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core.Localization;
    using App.Core.ButtonsManager;
    using App.View.Interface;
    using static App.View.Gui;
    using UnityEngine;

    public class GamePauseControlsMenu: MenuContext {
        #region public
        public GamePauseControlsMenu() {
        }
        public override void PreInit() {
            base.SetBundlPrefab("menu", "ControlsMenu");
        }

        protected override void OnShow() {
            // The flag is set before the button is built, so later shows reuse the existing button
            // and never add a second one to _menuButtons.
            if (!this.buttonsCreated) {
                this.buttonsCreated = true;
                CreateButtons();
            }
            this.UpdateMenu(false);
            MenuInputManager.Instance.SetMenuContext(this);

            SelectFirstActive();
        }
        #endregion

        #region private
        private void CreateButtons() {
            var button = new GestureButton(this._menuButtonsGO[0], this.OnClickBack);
            button.SetLabel(Lang.Transl("Back").ToUpper());
            button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            this._menuButtons.Add(button);
            this._backButton = button;
        }
        #endregion

        private void OnClickBack() {
            GamePauseScrn.HideControls();
        }
    }
}
