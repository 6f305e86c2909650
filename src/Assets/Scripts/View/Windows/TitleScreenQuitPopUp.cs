/*
 * Quit confirmation for the title screen, using the red PopUpWindowRed prefab. Setup matches the
 * other popups: title, shadow and message labels are found by name, a TitleScreenQuitMenu is
 * nested in MenuContainer 10 units lower, and translated upper-case text is set once in
 * InitChilds. Showing the popup shows that menu with its first active item selected.
 * HideAndReturnToTitleScreen closes the popup and gives input back to the title screen menu.
 */
using App.View;
using static App.View.Gui;
using UnityEngine;
using Assets.Scripts.Core.Localization;
using App.View.Screens;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Menu;

namespace Assets.Scripts.View.Windows
{
    public class TitleScreenQuitPopUp : ScreenComponent
    {
        private tk2dTextMesh titleText;
        private tk2dTextMesh titleShadowText;
        private tk2dTextMesh messageText;
        private TitleScreenQuitMenu menu;
        
        public TitleScreenQuitPopUp() : base(string.Empty, 50)
        {
        }

        public override void PreInit()
        {
            // Resolves to the Gui/Windows/ folder under the prefab path.
            SetBundlPrefab("windows", "PopUpWindowRed");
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
            menu = new TitleScreenQuitMenu();
            menu.Init(0);
            menu.SetParent(menuContainer);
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
            // The selection resets to the first active item on every show.
            menu.SelectFirstActive();
        }

        protected override void OnHide()
        {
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
            // The mixed-case sentence is the lookup key; only the translated result is
            // upper-cased.
            string text = Lang.Transl("Do You Really Want To Quit Game? Current Progress Will Be Lost").ToUpper();
            messageText.text = text;
            messageText.Commit();
        }
        public void HideAndReturnToTitleScreen()
        {
            Hide();
            // Input focus returns to the title menu without showing it again.
            MenuInputManager.Instance.SetMenuContext(TitleScrn.titleScreenMenu);
        }
    }
}
