/*
 * Runs the title screen's main menu: Continue, New game, Workshop, Options and Quit, in prefab
 * order. The buttons are built on the first show, and Quit is stored as the back button. Continue
 * is turned on only when save data exists and level Lvl01 is open in it, and its label is drawn in
 * the unavailable colours otherwise. The handlers go to the board screen, load the world map
 * scene, fade into the workshop, open options or show the quit popup.
 */
namespace Assets.Scripts.View.Menu {
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core.Localization;
    using App.Core.ButtonsManager;
    using App.View;
    using App.View.Interface;
    using static App.View.Gui;
    using Assets.Scripts.Controllers.Game.SaveGame;
    using UnityEngine.SceneManagement;
    using Assets.Scripts.View.Interface.ShadowNgui;
    using Assets.Scripts.Controllers.Engine;
    using UnityEngine;

    public class TitleScreenMenu: MenuContext {

        #region public
        public TitleScreenMenu() {
        }

        public override void PreInit() {
            base.SetBundlPrefab("menu", "TitleScreenMenu");
        }

        protected override void CreateButtons() {
            GestureButton button;

            button = new GestureButton(this._menuButtonsGO[0], this.OnClickContinue);
            // Because && short-circuits, GetSaveGameData is called only when SaveGameDataExists
            // returns true.
            button.SetActivate(SaveGameController.Instance.SaveGameDataExists() && SaveGameController.Instance.GetSaveGameData().IsLevelOpen(LevelManager.Levels.Lvl01));
            button.SetLabel(Lang.Transl("Continue").ToUpper());
            // Active is read after SetActivate to pick the label colours, green over blue when
            // available and GuiTextNA over GuiTextNABG otherwise.
            if (button.Active) {
                button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            } else {
                button.SetLabelColors(GuiTextNA, GuiTextNABG);
            }
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[1], this.OnClickStart);
            button.SetLabel(Lang.Transl("New game").ToUpper());
            button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[2], this.OnClickWorkshop);
            button.SetLabel(Lang.Transl("Workshop").ToUpper());
            button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[3], this.OnClickOptions);
            button.SetLabel(Lang.Transl("Options").ToUpper());
            button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            this._menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[4], this.OnClickQuit);
            button.SetLabel(Lang.Transl("Quit").ToUpper());
            button.SetLabelColors(GuiTextGreen, GuiTextBlue);
            this._menuButtons.Add(button);
            this._backButton = button;

            this.buttonsCreated = true;

            // The refresh runs once, when the buttons are made.
            this.UpdateMenu(false);
        }
        #endregion

        #region overrides
        /// <summary>
        /// This OnShow does not take input focus itself. TitleScreenQuitMenu gives focus back to
        /// TitleScrn.titleScreenMenu when it hides.
        /// </summary>
        protected override void OnShow() {
            if (!this.buttonsCreated) {
                CreateButtons();
            }
        }

        #endregion

        #region private
        private void OnClickContinue() {
            Gui.ShowScreen(Gui.ScreenType.BoardSceeen, null, true, false, false);

            // Input focus is cleared after the board screen is requested, so this menu no longer
            // takes input.
            MenuInputManager.Instance.SetMenuContext(null);
        }

        private void OnClickStart() {
            // The scene is loaded by name, so "WorldMapRes" must be in the build's scene list for
            // Unity to load it.
            SceneManager.LoadScene("WorldMapRes");
        }

        private void OnClickOptions() {
            TitleScrn.ShowOptions();
        }

        private void OnClickWorkshop() {
            // Input is cleared and the workshop screen shown only in the fade's completion
            // callback, so this menu still holds focus during the 0.5 fade, which uses a random
            // loader image.
            ShadowNguiController.FadeIn(0.5f, () => {
                MenuInputManager.Instance.SetMenuContext(null);
                Gui.ShowScreen(Gui.ScreenType.WorkshopMainScreen, null, false, false, false);
            }, ShadowNguiController.LoaderImageE.Random);
        }

        private void OnClickQuit() {
            TitleScrn.quitPopUp.Show();
        }
        #endregion
    }
}
