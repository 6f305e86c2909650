/*
 * Unity entry component for the main menu scene. Awake resets the time scale and applies the
 * inspector localisation. It then initialises the server request layer, analytics, BrisaZoMainMenu
 * and player data in that order, sets the resolution scene type, and fades the shadow overlay out.
 * SetLanguage maps a two-letter code to a Localisator value at runtime.
 */
using App.Server;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using static Assets.Scripts.Controllers.Game.LevelManager;
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.View.Interface;
using GameAnalyticsSDK;
using UnityEngine;

namespace Assets.Scripts.Core
{
    public class EnterPointMainMenu : MonoBehaviour
    {
        private bool _needRescan = true;

        public Vector2 ScreenOverride = new Vector2(1280f, 720f);
        public bool Override = true;
        public bool DemoVersion = true;
        public bool UseTestData;

        public Levels Level;

        public Localisator.LocalisationE Loclisation;
        public static bool appIsInit;

        public bool ShowInflDebug;

        /// <summary>
        /// Static, so the value is shared by every instance; Awake turns it off outside the editor,
        /// and nothing here turns it back on.
        /// </summary>
        public static bool LogNpc = true;

        /// <summary>
        /// Only en, ru, de and ro are recognised, and any other code leaves the language unchanged;
        /// a null argument throws because Equals is called on it.
        /// </summary>
        public void SetLanguage(string language)
        {
            if (language.Equals("en"))
            {
                Loclisation = Localisator.LocalisationE.English;
                Localisator.Localisation = Loclisation;
            }
            else if (language.Equals("ru"))
            {
                Loclisation = Localisator.LocalisationE.Russian;
                Localisator.Localisation = Loclisation;
            }
            else if (language.Equals("de"))
            {
                Loclisation = Localisator.LocalisationE.Deuche;
                Localisator.Localisation = Loclisation;
            }
            else if (language.Equals("ro"))
            {
                Loclisation = Localisator.LocalisationE.Romanian;
                Localisator.Localisation = Loclisation;
            }
        }

        public string GetLocalisationString()
        {
            return string.Empty;
        }

        void Awake()
        {
            Time.timeScale = 1f;
            if (!Application.isEditor)
            {
                LogNpc = false;
            }

            // Pushes the inspector value to the shared Localisator before any of the systems below
            // start.
            Localisator.Localisation = Loclisation;

            ServerRequest.Init();

            GameAnalytics.Initialize();

            // Records the main menu scene load as a Tutorial category event, once the analytics
            // SDK has been initialised on the line above.
            AnalyticsController.AddCategoryEvent("Tutorial", "LoadScene", "MainMenu");

            BrisaZoMainMenu.Init();

            PlayerDataController.Instance.Init();
            PlayerDataController.Instance.Ensure();

            // Set before ResolutionController.Init, so that call runs with the main menu scene
            // type already in place.
            ResolutionController.sceneType = ResolutionController.SceneTypeE.MainMenu;

            ResolutionController.Init();

            // Fade
            View.Interface.ShadowNgui.ShadowNguiController.FadeOut(View.Interface.ShadowNgui.ShadowNguiController.FADE_OUT_SPEED);
        }
    }
}
