/*
 * Runs the in-game pause screen. Showing it freezes time by setting Time.timeScale to 0, gives
 * input focus to the pause menu, and writes the translated "options" title. Hiding it undoes all
 * of that and clears GameController.Paused. InitChilds must run first: it finds child objects by
 * name, translates the control-help titles, initializes the three menus and the quit popup, and
 * starts the button-sign animations. ShowOptions and HideOptions move input focus between the
 * pause menu and the options menu, and Escape or the controller menu button resumes play through
 * Continue.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Interface.ShadowNgui;
using Holoville.HOTween;
using InControl;
using UnityEngine;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Windows;
using System;
using System.Linq;

namespace App.View.Interface
{
    public class GamePauseScreen : App.View.Screens.ScreenComponent
    {
        /// <summary>
        /// Background container whose Label and LabelShadow receive the translated "options" title
        /// on every show.
        /// </summary>
        private GameObject optionBg;
        /// <summary>
        /// Control-bindings panel, visible next to the pause menu and hidden while the options menu
        /// is open.
        /// </summary>
        private GameObject controlsHelp;

        public GamePauseScreenMenu gamePauseMenu = new GamePauseScreenMenu();
        public MenuContext optionsMenu = new GamePauseOptionsMenu();
        public MenuContext controlsMenu = new GamePauseControlsMenu();

        public GamePauseQuitPopUp quitPopUp = new GamePauseQuitPopUp();

        /// <summary>
        /// Found by name in InitChilds; OnHide sets its X back to 0.
        /// </summary>
        private GameObject assetRoot;
        
        /// <summary>
        /// Sprite animators for the select and back button signs, replayed by
        /// PlayCurrentInputSignAnimation.
        /// </summary>
        private tk2dSpriteAnimator infoSignSelectAnimation;
        private tk2dSpriteAnimator infoSignBackAnimation;
        
        public GamePauseScreen() : base(string.Empty, 60) {}
        public override void PreInit() {
            SetBundlPrefab("screen", "GamePauseScreen");
        }
        protected override void InitChilds()
        {
            optionBg = GOManager.GetChildByName(_clip, "BgContainer");
            optionBg.SetActive(true);

            controlsHelp = GOManager.GetChildByName(_clip, "ControlsHelp");
            controlsHelp.SetActive(true);
            // Translates the Keyboard and Gamepad title labels once, at init time.
            LocalizeTitles(controlsHelp);
            
            gamePauseMenu.Init(59);
            gamePauseMenu.SelectFirstActive();
            gamePauseMenu.SetParentScreen(this);
            
            optionsMenu.Init(58);
            controlsMenu.Init(58);
            
            // init input sign animation
            var infosigns = GOManager.GetChildByName(_clip, "InfoSigns");

            var infoSignSelect = GOManager.GetChildByName(infosigns, "InfoSignSelect");
            infoSignSelectAnimation = GOManager.GetChildByName(infoSignSelect, "UObjSign").GetComponent<tk2dSpriteAnimator>();
            // The clip is picked by the string form of the returned sign, so the animator needs a
            // clip with exactly that name.
            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            
            var infoSignBack = GOManager.GetChildByName(infosigns, "InfoSignBack");
            infoSignBackAnimation = GOManager.GetChildByName(infoSignBack, "UObjSign").GetComponent<tk2dSpriteAnimator>();
            infoSignBackAnimation.Play(InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());

            quitPopUp.Init(0);

            // GameObject.Find searches the whole scene and gives null if no active object has this
            // name.
            assetRoot = GameObject.Find("AssetRoot");
        }

        /// <summary>
        /// Collects the children of the Keyboard and Gamepad containers; Union drops any child
        /// listed twice. Each child is matched by name, and a keyboard key shares its text with a
        /// gamepad button: TitleF and TitleRB both become "USE ITEM". Children with other names
        /// keep their text. It is internal static, so other screens can apply it to their own help
        /// panels.
        /// </summary>
        internal static void LocalizeTitles(GameObject parent)
        {
            var prButtons = GOManager.GetChildByName(parent, "Keyboard");
            var keyboardTitles = GOManager.GetAllChilds(prButtons);

            var prButtonsGamepad = GOManager.GetChildByName(parent, "Gamepad");
            var gamepadTitles = GOManager.GetAllChilds(prButtonsGamepad);
            foreach (var childs in keyboardTitles.Union(gamepadTitles))
            {
                var component = childs.GetComponent<tk2dTextMesh>();
                switch (childs.gameObject.name)
                {
                    case "TitleF":
                    case "TitleRB":
                       
                        component.text = Lang.Transl("Use item").ToUpper();
                        break;
                    case "TitleE":
                    case "TitleX":
                        
                        component.text = Lang.Transl("Kill").ToUpper();
                        break;
                    case "TitleR":
                    case "TitleB":

                        component.text = Lang.Transl("Pick Body").ToUpper();
                        break;
                    case "TitleCtrl":
                    case "TitleLT":

                        component.text = Lang.Transl("Listen").ToUpper();
                        break;
                    case "TitleShift":
                    case "TitleRT":
                        
                        component.text = Lang.Transl("Sprint").ToUpper();
                        break;
                    case "TitleWasd":
                    case "TitleLS":
                        component.text = Lang.Transl("Move").ToUpper();
                        break;
                    case "TitleSpace":
                    case "TitleY":
                        component.text = Lang.Transl("Use trap").ToUpper();
                        break;
                    case "TitleQ":
                    case "TitleA":
                        component.text = Lang.Transl("Dance").ToUpper();
                        break;
                }
            }
        }

        protected override void DestructChilds()
        {
            
        }

        public override void OnCompleteShow()
        {
            base.OnCompleteShow();
        }


        protected override void OnShow()
        {
            gamePauseMenu.Show();
            MenuInputManager.Instance.SetMenuContext(gamePauseMenu);
            // Timescale 0 halts scaled time, so physics and time-based movement stop until OnHide
            // sets it back to 1.
            Time.timeScale = 0f;

            // options
            var title = Lang.Transl("options").ToUpper();
            var lBgTxt = GOManager.GetChildByName(optionBg, "Label").GetComponent<tk2dTextMesh>();
            lBgTxt.text = title;
            lBgTxt.Commit();

            var lBgTxtshadow = GOManager.GetChildByName(optionBg, "LabelShadow").GetComponent<tk2dTextMesh>();
            lBgTxtshadow.text = title;
            lBgTxtshadow.Commit();
        }

        /// <summary>
        /// Reverses OnShow. Paused is cleared here too, so hiding the screen by any route resumes
        /// the game.
        /// </summary>
        protected override void OnHide()
        {
            GOManager.SetX(assetRoot, 0);
            gamePauseMenu.Hide();
            MenuInputManager.Instance.SetMenuContext(null);
            Time.timeScale = 1f;
            GameController.Instance.Paused = false;
        }

        /// <summary>
        /// Must be paired with HideOptions, which gives input focus back to the pause menu and
        /// shows the controls help again.
        /// </summary>
        public void ShowOptions()
        {
            controlsHelp.SetActive(false);
            optionsMenu.Show();
            optionsMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(optionsMenu);

        }

        public void HideOptions()
        {
            controlsHelp.SetActive(true);
            optionsMenu.Hide();
            // Leaves no option highlighted after hiding; the next ShowOptions selects the first
            // active button again.
            optionsMenu.DeselectButtons();
            MenuInputManager.Instance.SetMenuContext(gamePauseMenu);
        }

        public void ShowControls()
        {
        }

        public void HideControls()
        {
        }

        /// <summary>
        /// Hides through the Gui.GamePauseScrn instance, then clears Paused, which OnHide has also
        /// cleared.
        /// </summary>
        public void Continue()
        {
            Gui.GamePauseScrn.Hide();

            GameController.Instance.Paused = false;
        }

        /// <summary>
        /// Escape or the active InControl device's menu button resumes the game, even with the
        /// options menu open, because no menu state is checked.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || InputManager.ActiveDevice.MenuWasPressed)
            {
                Continue();
            }
        }
        
        /// <summary>
        /// Reapplies the current button signs to both animators. It returns early until InitChilds
        /// has assigned them.
        /// </summary>
        public void PlayCurrentInputSignAnimation()
        {
            if(infoSignSelectAnimation == null || infoSignBackAnimation == null)
                return;

            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            infoSignBackAnimation.Play(InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());
        }
    }
}
