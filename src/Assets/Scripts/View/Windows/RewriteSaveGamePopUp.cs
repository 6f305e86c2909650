/*
 * Warning popup shown before a new game is started over existing progress. It loads the
 * PopUpWindow prefab and binds the title, shadow and message labels by name. A StartNewGameMenu is
 * nested inside MenuContainer, which is lowered 10 units, and the labels are filled with
 * translated upper-case text. Confirming hides the popup and asks GameStartController to create a
 * new save and start. Cancelling hides the popup and returns menu input to the title screen menu.
 */
using App.View;
using UnityEngine;
using Assets.Scripts.Core.Localization;
using App.View.Screens;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Menu;

namespace Assets.Scripts.View.Windows
{
    public class RewriteSaveGamePopUp : ScreenComponent
    {
        private tk2dTextMesh titleText;
        private tk2dTextMesh titleShadowText;
        private tk2dTextMesh messageText;
        private StartNewGameMenu menu;

        public RewriteSaveGamePopUp() : base(string.Empty, 80)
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
            menu = new StartNewGameMenu();
            menu.Init(0);
            menu.SetParent(menuContainer);
            // Applied after parenting, so the nested menu moves down along with its container.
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
            // The first active item is selected again each time the popup opens.
            menu.SelectFirstActive();
        }

        protected override void OnHide()
        {
        }

        public void OnClickCancel()
        {
            HideAndReturnToTitleScreen();
        }

        public void OnClickRewriteSaveGameDataAndStartNewGame()
        {
            Hide();
            // Hide runs first, so OnHide and the gesture block hide happen before control passes
            // to the new game.
            GameStartController.Instance.CreateSaveGameAndStartNewGame();
        }

        private void SetTitleText()
        {
            string text = Lang.Transl("Start new game").ToUpper();
            titleText.text = text;
            titleShadowText.text = text;
            
            titleText.Commit();
            titleShadowText.Commit();
        }

        private void SetMessageText()
        {            
            // The key is already upper case, so ToUpper only affects the translated result.
            string text = Lang.Transl("YOU WILL LOSE YOUR CURRENT PROGRESS, ARE YOU SURE?").ToUpper();
            messageText.text = text;
            messageText.Commit();
        }

        public void HideAndReturnToTitleScreen()
        {
            Hide();
            // Only input focus changes; the title screen menu is not shown again here.
            MenuInputManager.Instance.SetMenuContext(Gui.TitleScrn.titleScreenMenu);
        }
    }
}
