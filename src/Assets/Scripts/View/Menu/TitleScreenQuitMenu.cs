/*
 * A quit confirmation popup on the title screen: Cancel hides it, and Desktop exits the
 * application. The buttons are built on the first show. While the popup is shown it holds input
 * focus, and when it hides it gives focus back to the title screen's main menu.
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

    public class TitleScreenQuitMenu: MenuContext {
        #region public
        public TitleScreenQuitMenu() {
        }
        public override void PreInit() {
            base.SetBundlPrefab("menu", "TitleScreenQuitMenu");
        }

        protected override void CreateButtons() {
            // Cancel is stored as the back button and Desktop as the forward button. Both use
            // white over ultramarine and play the pick-object glyph clip.
            GestureButton button = new GestureButton(this._menuButtonsGO[0], this.OnClickButton0);
            button.SetLabel(Lang.Transl("Cancel").ToUpper());
            button.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
            button.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
            button.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            this._backButton = button;
            _menuButtons.Add(button);

            button = new GestureButton(this._menuButtonsGO[1], this.OnClickButton1);
            button.SetLabel(Lang.Transl("Desktop").ToUpper());
            button.SetLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
            button.SetActiveLabelColors(UnityEngine.Color.white, GuiPupUpUltramarineShadow);
            button.SetAnimation(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            this._forvardButton = button;
            _menuButtons.Add(button);

            this.buttonsCreated = true;

            // The refresh runs once, at build time, after the flag is set.
            this.UpdateMenu(false);
        }
        #endregion

        #region overrides
        protected override void OnShow() {
            if (!this.buttonsCreated) {
                CreateButtons();
            }

            MenuInputManager.Instance.SetMenuContext(this);
        }
        protected override void OnHide() {
            // Focus goes back to titleScreenMenu here because that menu does not take focus in its
            // own OnShow.
            MenuInputManager.Instance.SetMenuContext(TitleScrn.titleScreenMenu);
        }
        #endregion

        #region private
        private void OnClickButton0() {
            // Hiding this menu returns input to the title menu through OnHide, and then
            // TitleScrn.quitPopUp is hidden too.
            this.Hide();
            TitleScrn.quitPopUp.Hide();
        }

        private void OnClickButton1() {
            // Application.Quit has no effect inside the Unity Editor, so this only exits a built
            // player.
            UnityEngine.Application.Quit();
        }
        #endregion
    }
}
