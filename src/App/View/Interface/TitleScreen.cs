/*
 * Builds and drives the title screen. When the screen's prefab clip is set up, it finds the video
 * plane, options background and content container by name. It then initialises the menu input
 * manager and each submenu and popup, and labels the select and back hint signs with animations
 * for the current button signs. Showing the screen starts the video and shows the title menu, but
 * input is routed to that menu only once the show animation completes. ShowOptions and HideOptions
 * put the options background and menu in and out, and move the input context between optionsMenu
 * and titleScreenMenu.
 */
using App.View.Screens;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Screens;
using Assets.Scripts.View.Windows;
using Assets.Scripts.Workshop;
using UnityEngine;

namespace App.View.Interface
{
    /// <summary>
    /// Child references are resolved in InitChilds, so OnShow, OnHide, ShowOptions and
    /// PlatformCorection depend on it having run first; videoPlaneComp and optionBg are null until
    /// then.
    /// </summary>
    public class TitleScreen : ScreenComponent
    {
        GameObject videoPlane;
        GameObject optionBg;
        public GameObject contentContainer;
        VideoPlane videoPlaneComp;

        //MENU
        public MenuContext titleScreenMenu = new TitleScreenMenu();
        /// <summary>
        /// Each menu and popup below is created with the screen but receives its Init call in
        /// InitChilds; titleScreenMenu gets no Init call in this class and is only shown, hidden
        /// and set as input context.
        /// </summary>
        public MenuContext optionsMenu = new OptionsMenu();
        public MenuContext videoAudioOptionsMenu = new VideoAndAudioMenu();
        public MenuContext controlsMenu = new ControlsMenu();
        public MenuContext creditsMenu = new CreditsMenu();
        public MenuContext achievementsMenu = new AchievementsMenu();
        public MenuContext cutsceneMenu = new CutscenesMenu();
        public LanguagesMenu languagesMenu = new LanguagesMenu();

        //WINDOWS
        public RewriteSaveGamePopUp rewriteSaveGamePopUp = new RewriteSaveGamePopUp();
        /// <summary>
        /// Popups are initialised with 0, against 80 or 90 for the menus.
        /// </summary>
        public TitleScreenQuitPopUp quitPopUp = new TitleScreenQuitPopUp();
        public TwitchConfigPopUp twitchConfigPopup = new TwitchConfigPopUp();
        public ChangeLanguagePopUp changeLanguagePopUp = new ChangeLanguagePopUp();

        /// <summary>
        /// Both animators stay null until InitChilds runs, which PlayCurrentInputSignAnimation
        /// checks before replaying them.
        /// </summary>
        tk2dSpriteAnimator infoSignSelectAnimation;
        tk2dSpriteAnimator infoSignBackAnimation;

        public TitleScreen() : base(string.Empty, 200)
        {
        }

        /// <summary>
        /// Registers the bundle name "screen" and prefab name "TitleScreen" for this screen.
        /// </summary>
        public override void PreInit() { SetBundlPrefab("screen", "TitleScreen"); }

        protected override void InitChilds()
        {
            // Every lookup is by child name, so renaming VideoPlane, BgContainer, Content or
            // InfoSigns in the prefab breaks these references.
            videoPlane = GOManager.GetChildByName(_clip, "VideoPlane");
            videoPlaneComp = videoPlane.GetComponent<VideoPlane>();

            optionBg = GOManager.GetChildByName(_clip, "BgContainer");          
            contentContainer = GOManager.GetChildByName(_clip, "Content");

            // Initialised before the submenus; OnCompleteShow, ShowOptions and HideOptions later
            // switch its menu context.
            MenuInputManager.Instance.Init();

            // The options menu is initialised with 90 and its submenus with 80.
            optionsMenu.Init(90);
            videoAudioOptionsMenu.Init(80);
            languagesMenu.Init(80);
            controlsMenu.Init(80);
            creditsMenu.Init(80);
            achievementsMenu.Init(80);
            cutsceneMenu.Init(80);
            rewriteSaveGamePopUp.Init(0);
            quitPopUp.Init(0);
            twitchConfigPopup.Init(0);
            changeLanguagePopUp.Init(0);

            // INFO SIGNS
            GameObject infoSigns = GOManager.GetChildByName(_clip, "InfoSigns");

            // INFO SIGN SELECT 
            GameObject infoSignSelect = GOManager.GetChildByName(infoSigns, "InfoSignSelect");
            GameObject infoSignSelectImage = GOManager.GetChildByName(infoSignSelect, "UObjSign");
            infoSignSelectAnimation = infoSignSelectImage.GetComponent<tk2dSpriteAnimator>(); 
            // The clip name is the string form of the pick-object button sign, so the animator
            // must contain a clip with exactly that name.
            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());

            tk2dTextMesh infoSignSelectTitle = GOManager.GetChildByName(infoSignSelect, "Title").GetComponent<tk2dTextMesh>();
            // Translated, upper-cased text only appears on the tk2d mesh after Commit.
            infoSignSelectTitle.text = Lang.Transl("select").ToUpper();
            infoSignSelectTitle.Commit();

            // INFO SIGN BACK
            GameObject infoSignBack = GOManager.GetChildByName(infoSigns, "InfoSignBack");
            GameObject infoSignBackImage = GOManager.GetChildByName(infoSignBack, "UObjSign");
            infoSignBackAnimation = infoSignBackImage.GetComponent<tk2dSpriteAnimator>(); 
            // The back sign uses the skip-select-person button sign, with the same clip-name rule
            // as the select sign.
            infoSignBackAnimation.Play(InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());

            tk2dTextMesh backTitle = GOManager.GetChildByName(infoSignBack, "Title").GetComponent<tk2dTextMesh>();
            backTitle.text = Lang.Transl("back").ToUpper();
            backTitle.Commit();
        }

        protected override void DestructChilds(){}

        /// <summary>
        /// This callback is called after display animation 
        /// </summary>
        public override void OnCompleteShow()
        {
            base.OnCompleteShow();
            // Input reaches the title menu only after the show animation finishes, not while it
            // plays.
            MenuInputManager.Instance.SetMenuContext(titleScreenMenu);
        }

        protected override void OnShow()
        {
            titleScreenMenu.Show();
            // Selecting the first active entry right after showing gives the menu a highlighted
            // item before input arrives.
            titleScreenMenu.SelectFirstActive();
            videoPlaneComp.Play();
        }

        protected override void OnHide()
        {
            // Hiding stops the video that OnShow started.
            titleScreenMenu.Hide();
            videoPlaneComp.Stop();
        }

        public void ShowOptions()
        {
            // The title menu is not hidden here; the options background and menu are layered over
            // it, and input moves to optionsMenu.
            optionBg.SetActive(true);

            optionsMenu.Show();
            optionsMenu.SelectFirstActive();
            MenuInputManager.Instance.SetMenuContext(optionsMenu);

            // The label and its shadow get the same translated title, and both are looked up again
            // on every call.
            string optionsTitle = Lang.Transl("options").ToUpper();
            tk2dTextMesh optionsLabel = GOManager.GetChildByName(optionBg, "Label").GetComponent<tk2dTextMesh>();
            optionsLabel.text = optionsTitle;
            optionsLabel.Commit();

            tk2dTextMesh optionsLabelShadow = GOManager.GetChildByName(optionBg, "LabelShadow").GetComponent<tk2dTextMesh>();
            optionsLabelShadow.text = optionsTitle;
            optionsLabelShadow.Commit();       
        }
        public void HideOptions()
        {
            optionBg.SetActive(false);

            optionsMenu.Hide();
            // Buttons are deselected before input returns to titleScreenMenu, so no options button
            // stays highlighted for the next ShowOptions.
            optionsMenu.DeselectButtons();
            MenuInputManager.Instance.SetMenuContext(titleScreenMenu);
            // Passes null to the main menu's ShowInWindow as the last step of closing options.
            WindowsController.Instance.MainMenu.ShowInWindow(null);
        }

        public void PlayCurrentInputSignAnimation()
        {
            // Returns early before InitChilds, since both animators are only assigned there.
            if (infoSignSelectAnimation == null || infoSignBackAnimation == null) return;
           
            // Re-reads the current button signs on each call and plays the matching clips, using
            // the same lookup as InitChilds.
            infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
            infoSignBackAnimation.Play(InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());
        }

        internal void PlatformCorection()
        {
            // MenuRoom may be missing from the clip, hence the null check; the video plane is
            // activated in either case.
            var menuRoom = GOManager.GetChildByName(_clip, "MenuRoom");
            videoPlane.SetActive(true);
            if (menuRoom != null)
            {
                menuRoom.SetActive(false);
            }
        }
    }


}
