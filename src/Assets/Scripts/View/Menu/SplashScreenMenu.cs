/*
 * Gives the splash screen a single hidden button whose click skips the splash through SplashScrn.
 * The button is built on the first show and stored as the forward button. Every show then
 * refreshes the menu, gives it input focus through MenuInputManager and selects the first active
 * button.
 */
namespace Assets.Scripts.View.Menu {
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core.Localization;
    using App.Core.ButtonsManager;
    using App.View.Interface;
    using static App.View.Gui;
    using App.View;
    using UnityEngine;
    using Input = UnityEngine.Input;

    public class SplashScreenMenu: MenuContext {
        #region public
        public SplashScreenMenu() {
        }
        public override void PreInit() {
            base.SetBundlPrefab("menu", "SplashScreenMenu");
        }

        protected override void OnShow() {
            // The flag is set before CreateButtons, so repeat shows never add a second button.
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
            button.SetLabel(Lang.Transl(string.Empty).ToUpper());
            button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            this._menuButtons.Add(button);

            // The button is hidden, but it stays in _menuButtons and is stored as _forvardButton.
            button.SetVisible(false);

            this._forvardButton = button;
        }
        #endregion

        private void OnClickBack() {
            SplashScrn.SkipSplashScreen();
        }
    }
}
