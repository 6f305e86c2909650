/*
 * Confirmation popup for a language chosen on the title screen's languages menu. PreInit selects
 * the shared PopUpWindow prefab. InitChilds finds the title, shadow and message labels by name,
 * nests a ConfirmLanguageMenu in MenuContainer, and fills the labels once with translated,
 * upper-cased text. Showing the popup shows that menu and selects its first active item. Cancel
 * returns to the languages menu and resets its pending save, while Save applies the save and
 * reloads the MainMenu scene.
 */
using System;
using App.View;
using UnityEngine;
using Assets.Scripts.Core.Localization;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Menu;
using static App.View.Gui;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.View.Windows
{
    public class ChangeLanguagePopUp : ScreenComponent
    {
        private tk2dTextMesh titleText;
        private tk2dTextMesh titleShadowText;
        private tk2dTextMesh messageText;
        private ConfirmLanguageMenu menu;
        
        public ChangeLanguagePopUp() : base(string.Empty, 80)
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
            // Title and shadow are separate meshes that receive the same string, so both must be
            // found here.
            titleText = GOManager.GetChildByName(messageTitleTextContainer, "Label").GetComponent<tk2dTextMesh>();
            titleShadowText = GOManager.GetChildByName(messageTitleTextContainer, "LabelShadow").GetComponent<tk2dTextMesh>();

            GameObject messageTextContainer = GOManager.GetChildByName(messageContainer, "MessageText");
            messageText = GOManager.GetChildByName(messageTextContainer, "Label").GetComponent<tk2dTextMesh>();

            GameObject menuContainer = GOManager.GetChildByName(_clip, "MenuContainer");
            menu = new ConfirmLanguageMenu();
            menu.Init(0);
            menu.SetParent(menuContainer);
            // Sets the menu container 10 units below its current world-space Y, after the menu has
            // been parented into it.
            GOManager.SetY(menuContainer, menuContainer.transform.position.y - 10, true);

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
            // The selection is reset each time the popup opens.
            menu.SelectFirstActive();
        }

        protected override void OnHide()
        {
        }

        public void OnClickCancel()
        {
            HideAndReturnToLanguageMenuScreen();
            // Runs after the languages menu is shown again and has input focus.
            TitleScrn.languagesMenu.ResetSaveAction();
        }

        public void Save()
        {
            Hide();
            // The pending choice is applied first, then the MainMenu scene is loaded again.
            TitleScrn.languagesMenu.SaveAction();
            SceneManager.LoadScene("MainMenu");
        }

        private void SetTitleText()
        {
            string text = Lang.Transl("language").ToUpper();
            titleText.text = text;
            titleShadowText.text = text;

            titleText.Commit();
            // Commit makes tk2d rebuild both meshes with the new text.
            titleShadowText.Commit();
        }

        private void SetMessageText()
        {
            string text = Lang.Transl("confirm selected language").ToUpper();
            messageText.text = text;
            messageText.Commit();
        }

        public void HideAndReturnToLanguageMenuScreen()
        {
            Hide();
            TitleScrn.languagesMenu.Show();
            // Menu input goes back to the languages menu so that it responds to navigation again.
            MenuInputManager.Instance.SetMenuContext(TitleScrn.languagesMenu);
        }
    }
}
