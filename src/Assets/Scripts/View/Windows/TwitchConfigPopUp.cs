/*
 * Builds the Twitch settings popup. InitChilds writes the translated title into the label and its
 * shadow, then creates the Cancel/Save menu under MenuContainer. Each show pushes the five saved
 * options (enabled, offline mode, chat, OAuth token, nickname) into the static input-field helper,
 * so edits from an earlier unsaved opening are replaced. After that it shows the menu and selects
 * its first button. Hiding only hides the menu.
 */
using App.View.Screens;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Menu;
using UnityEngine;

namespace Assets.Scripts.View.Windows
{
    /// <summary>
    /// Twitch settings popup of the title options, with its Cancel and Save menu. The edited values
    /// start from the saved options each time it opens.
    /// </summary>
    public class TwitchConfigPopUp : ScreenComponent
    {
        private TwitchConfigMenu menu;

        public TwitchConfigPopUp() : base(string.Empty, 50)
        {
        }

        public override void PreInit()
        {
            SetBundlPrefab("windows", "TwitchConfigPopUp");
        }

        protected override void InitChilds()
        {
            GameObject titleContainer = GOManager.GetChildByName(GOManager.GetChildByName(_clip, "MessageContainer"), "MessageTitleText");
            string text = Lang.Transl("Twitch").ToUpper();
            // The same text goes to both the label and its shadow copy, so the two always match.
            foreach (string label in new[] { "Label", "LabelShadow" })
            {
                tk2dTextMesh mesh = GOManager.GetChildByName(titleContainer, label).GetComponent<tk2dTextMesh>();
                mesh.text = text;
                mesh.Commit();
            }

            GameObject menuContainer = GOManager.GetChildByName(_clip, "MenuContainer");
            menu = new TwitchConfigMenu();
            // The menu is initialised first and then moved under MenuContainer so it sits inside
            // the popup.
            menu.Init(0);
            menu.SetParent(menuContainer);
        }

        protected override void OnShow()
        {
            GameOptionsController options = GameOptionsController.Instance;
            TwitchConfigInputField.UpdateEnableTwitch(options.IsTwitchEnable());
            TwitchConfigInputField.UpdateEnableTwitchOfflineMode(options.IsTwitchOfflineEnable());
            TwitchConfigInputField.UpdateEnableTwitchChat(options.IsTwitchChatEnable());
            TwitchConfigInputField.UpdateInputOauth(options.TwitchOauth);
            TwitchConfigInputField.UpdateInputNickname(options.TwitchNickName);

            menu.Show();
            // Selection goes back to the first active button on every opening.
            menu.SelectFirstActive();
        }

        protected override void OnHide()
        {
            menu.Hide();
        }
    }
}
