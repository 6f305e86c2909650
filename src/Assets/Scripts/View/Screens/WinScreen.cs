/*
 * Shows the won-level screen. On init it builds its child menu, finds the continue sign under
 * InfoSigns, starts the sign's animation and writes the sign's translated title. Showing only
 * shows the menu; hiding goes through StopAll. OnContinue is a public action whose default opens
 * the board screen.
 */
using System;
using App.View;
using App.View.Screens;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Menu;

namespace Assets.Scripts.View.Screens
{
    /// <summary>
    /// The screen after a won level: its menu's one button stops the screen and runs OnContinue,
    /// which by default leads to the board.
    /// </summary>
    public class WinScreen : ScreenComponent
    {
        public Action OnContinue;

        private readonly WinScreenMenu menu = new WinScreenMenu();
        private tk2dSpriteAnimator infoSignSelectAnimation;

        public WinScreen() : base(string.Empty, 200)
        {
            // Set in the constructor so a caller can replace it before the menu's button runs it.
            OnContinue = () => Gui.ShowScreen(Gui.ScreenType.BoardSceeen, null);
        }

        public override void PreInit()
        {
            SetBundlPrefab("screen", "WinScreen");
        }

        protected override void InitChilds()
        {
            menu.Init(199);

            // The sign lives at InfoSigns/InfoSignSelect under the clip; its animator is on the
            // UObjSign child and its text on the Title child.
            var infoSignSelect = GOManager.GetChildByName(GOManager.GetChildByName(_clip, "InfoSigns"), "InfoSignSelect");
            infoSignSelectAnimation = GOManager.GetChildByName(infoSignSelect, "UObjSign").GetComponent<tk2dSpriteAnimator>();
            // Played once here; the public method can be called again to switch to the current
            // sign.
            PlayCurrentInputSignAnimation();

            tk2dTextMesh title = GOManager.GetChildByName(infoSignSelect, "Title").GetComponent<tk2dTextMesh>();
            // Commit is needed for the tk2d text mesh to rebuild with the new text.
            title.text = Lang.Transl("continue").ToUpper();
            title.Commit();
        }

        protected override void OnShow()
        {
            menu.Show();
        }

        protected override void OnHide()
        {
            StopAll();
        }

        /// <summary>
        /// Stops what the screen plays: the sign animation and the menu.
        /// </summary>
        public void StopAll()
        {
            infoSignSelectAnimation.Stop();
            menu.Hide();
        }

        public void PlayCurrentInputSignAnimation()
        {
            // Skips calls made before InitChilds has found the animator.
            if (infoSignSelectAnimation == null)
                return;
            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
        }
    }
}
