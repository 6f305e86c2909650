/*
 * Holds a small reward-data class and an error screen. ShowError puts the text into a label, binds
 * the OK button to a single handler and shows the window. Pressing OK closes whichever shadow,
 * console, board or workshop screens are open, goes to the title screen if asked, and then hides
 * the window.
 */
using Assets.Scripts.View.Interface.DiscoBall;
using Assets.Scripts.Controllers.Quest;
using UnityEngine;
using Random = UnityEngine.Random;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Core.Localization;


public class UpgradeCardData
{
	public int Tid;
}
namespace App.View.Interface
{
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.View.Menu;
    using Assets.Scripts.View.Windows;

    public class ErrorWindow : App.View.Screens.ScreenComponent
    {
        private GameObject _mainPanel;
        private UILabel _errorCodeLabel;
        private UIButton _okButton;
        public ErrorWindow() : base(string.Empty, 50) {}
        
        public override void PreInit()
        {
            SetBundlPrefab("screen", "ErrorWindow");
        }
        
        protected override void InitChilds()
        {
            // The main panel must be resolved first, because the label and button lookups search
            // under it.
            InitMainPanel();
            InitLabel();
            InitButton();
        }

        /// <summary>
        /// Walks Camera, then MainScreen, then Background, so _mainPanel ends up holding the
        /// Background object.
        /// </summary>
        private void InitMainPanel()
        {
            var camera = GOManager.GetChildByName(_clip, "Camera");
            _mainPanel = GOManager.GetChildByName(camera, "MainScreen");
            _mainPanel = GOManager.GetChildByName(_mainPanel, "Background");
        }

        private void InitButton()
        {
            _okButton = GOManager.GetChildByName(_mainPanel, "OKButton").GetComponent<UIButton>();
        }

        private void InitLabel()
        {
            _errorCodeLabel = GOManager.GetChildByName(_mainPanel, "ErrorCodeLabel").GetComponent<UILabel>();
        }

        public void ShowError(string errorText, bool goToMain = true)
        {
            _errorCodeLabel.text = errorText;
            var go = goToMain;
            // Clearing before adding keeps exactly one handler, so repeated ShowError calls don't
            // stack, and OK follows the goToMain of the latest call.
            _okButton.onClick.Clear();
            EventDelegate.Add(_okButton.onClick, () =>
            {
                HideAndReturn(go);
            });
            Show();
        }

	    /// <summary>
	    /// The board workshop menu is cleaned and hidden before the board screen itself is hidden.
	    /// </summary>
	    private void HideAndReturn(bool goToMain)
	    {
	        if (Gui.Shadow.IsShow()) 
	        {
	            ShadowNguiController.FadeOut(ShadowNguiController.FADE_OUT_SPEED);
	            Gui.Shadow.HideServerShadow();
            }
            if (Gui.ConsoleScreen.IsShow())
            {
                Gui.ConsoleScreen.Hide();
            }

            if (Gui.BoardScrn.IsShow())
            {
                Gui.BoardScrn.boardWorkshopMenu.CleanBoardWorkshopMenu();
                Gui.BoardScrn.boardWorkshopMenu.Hide();
                Gui.BoardScrn.Hide();
            }
            

            if (Gui.WorkshopMainScrn.IsShow())
            {
                Gui.WorkshopMainScrn.Hide();
            }

            // With goToMain false, only the open overlays close and the screen beneath stays.
            if (goToMain)
            {
                Gui.ShowScreen(Gui.ScreenType.TitleScreen);
            }

            // The window hides itself last, after the title screen has been requested.
            Hide();
	    }
    }
}
