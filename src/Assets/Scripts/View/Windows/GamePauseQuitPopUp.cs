/*
 * Popup opened from the pause screen that asks whether to leave the current game. It is built like
 * the other PopUpWindow popups: labels are found by name, a GamePauseQuitMenu is nested in
 * MenuContainer, and translated text is set once in InitChilds. Its actions cancel back to the
 * pause menu, quit to the main menu through GameController, or close the application.
 */
using App.View;
using UnityEngine;
using Assets.Scripts.Core.Localization;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using static Assets.Scripts.Core.BrisaZoMainMenu;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Menu;
using static App.View.Gui;

namespace Assets.Scripts.View.Windows
{
    public class GamePauseQuitPopUp : ScreenComponent
    {
        private tk2dTextMesh titleText;
        private tk2dTextMesh titleShadowText;
        private tk2dTextMesh messageText;
        private GamePauseQuitMenu menu;
        public GamePauseQuitPopUp() : base(string.Empty, 50)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("windows", "PopUpWindow");
        }

        protected override void InitChilds()
        {
            GameObject messageContainer = GOManager.GetChildByName(_clip, "MessageContainer");
            GameObject messageTitleTextContainer = GOManager.GetChildByName(messageContainer, "MessageTitleText");
            titleText = GOManager.GetChildByName(messageTitleTextContainer, "Label").GetComponent<tk2dTextMesh>();
            titleShadowText = GOManager.GetChildByName(messageTitleTextContainer, "LabelShadow").GetComponent<tk2dTextMesh>();

            GameObject messageTextContainer = GOManager.GetChildByName(messageContainer, "MessageText");
            messageText = GOManager.GetChildByName(messageTextContainer, "Label").GetComponent<tk2dTextMesh>();

            GameObject menuContainer = GOManager.GetChildByName(_clip, "MenuContainer");
            menu = new GamePauseQuitMenu();
            menu.Init(0);
            // Unlike the other popups, this one leaves the menu container at its prefab position.
            menu.SetParent(menuContainer);

            SetTitleText();
            SetMessageText();
        }

        protected override void DestructChilds()
        {
        }

        public override void OnCompleteShow()
        {
        }

        protected override void OnShow()
        {
            menu.Show();
            menu.SelectFirstActive();
        }

        protected override void OnHide()
        {
        }

        public void Cancel()
        {
            // OnHide is empty, so the nested menu is hidden explicitly before the popup.
            menu.Hide();
            Hide();
            // Input focus returns to the pause screen's menu.
            MenuInputManager.Instance.SetMenuContext(GamePauseScrn.gamePauseMenu);
        }

        public void QuitMainMenu()
        {
            Hide();
            // The pause and game screens are hidden before the level is quit.
            GamePauseScrn.Hide();
            GameScrn.Hide();
            Debug.Log("QuitMainMenu");
            // Hands off to GameController with the title-menu action and the "MainMenu" scene
            // name; QuitLevel decides what those do.
            GameController.Instance.QuitLevel(BrisaZoAction.OpenTitleMenu, "MainMenu");
        }

        public void QuitDesktop()
        {
            // Application.Quit has no effect inside the Unity editor.
            Application.Quit();
        }

        private void SetTitleText()
        {
            string text = Lang.Transl("Quit game").ToUpper();
            titleText.text = text;
            titleShadowText.text = text;

            titleText.Commit();
            titleShadowText.Commit();
        }

        private void SetMessageText()
        {
            // The English sentence is upper-cased before lookup, so the translation key here is
            // its upper-case form, unlike the mixed-case key in TitleScreenQuitPopUp. The result
            // is upper-cased again.
            string text = "Do You Really Want To Quit Game? Current Progress Will Be Lost".ToUpper();
            messageText.text = Lang.Transl(text).ToString().ToUpper();
            messageText.Commit();
        }
    }
}
