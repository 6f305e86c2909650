/*
 * A confirmation dialog for starting a new game over existing save data. Cancel and Continue each
 * hide the dialog first and then pass the choice to TitleScrn.rewriteSaveGamePopUp. Cancel is
 * stored as the back button and Continue as the forward button. Showing the dialog gives it input
 * focus, and hiding it sets the focus to null.
 */
namespace Assets.Scripts.View.Menu {
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Core.Localization;
    using App.Core.ButtonsManager;
    using App.View.Interface;
    using static App.View.Gui;
    using System;
    using Assets.Scripts.Controllers.InputButton;
    using static Assets.Scripts.Controllers.Npc.SignBase;
    using UnityEngine;

    public class StartNewGameMenu: MenuContext {
        private Action button0Action;
        private Action button1Action;

        #region public
        public StartNewGameMenu() {
        }
        public override void PreInit() {
            base.SetBundlPrefab("menu", "StartNewGameMenu");
        }
        #endregion

        #region protected
        protected override void CreateButtons() {
            GestureButton button = new GestureButton(this._menuButtonsGO[0], this.OnClickButton0);
            button.SetLabel(Lang.Transl("Cancel").ToUpper());
            // Both buttons use white text over the ultramarine shadow in both idle and active
            // states, and both play the pick-object glyph clip.
            button.SetLabelColors(Color.white, GuiPupUpUltramarineShadow);
            button.SetActiveLabelColors(Color.white, GuiPupUpUltramarineShadow);
            button.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            this._backButton = button;
            _menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[1], this.OnClickButton1);
            button.SetLabel(Lang.Transl("Continue").ToUpper());
            button.SetLabelColors(Color.white, GuiPupUpUltramarineShadow);
            button.SetActiveLabelColors(Color.white, GuiPupUpUltramarineShadow);
            button.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            _menuButtons.Add(button);
            this._forvardButton = button;

            // The flag is set before UpdateMenu, so the refresh runs once when the buttons are
            // made and not on each show.
            this.buttonsCreated = true;

            this.UpdateMenu(false);
        }
        #endregion

        #region overrides
        protected override void OnShow() {
            if (!this.buttonsCreated) {
                CreateButtons();
            }

            // The menu takes input on every show, even when its buttons already exist.
            MenuInputManager.Instance.SetMenuContext(this);
        }

        protected override void OnHide() {
            // Setting the context to null means no menu holds input until some other menu sets
            // itself.
            MenuInputManager.Instance.SetMenuContext(null);
        }
        #endregion
        #region private
        private void OnClickButton0() {
            // Hide runs first, so OnHide clears input focus before the save popup's cancel handler
            // runs.
            this.Hide();
            TitleScrn.rewriteSaveGamePopUp.OnClickCancel();            
        }

        private void OnClickButton1() {
            this.Hide();
            // The dialog closes before the handler that overwrites the save data and starts the
            // new game.
            TitleScrn.rewriteSaveGamePopUp.OnClickRewriteSaveGameDataAndStartNewGame();
        }
        #endregion
    }
}
