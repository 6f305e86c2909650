/*
 * Static bootstrap for the main menu scene. Init loads game options and localisation, then hands
 * the rest of the setup to a callback given to PartyData.Load. That callback finds the EnterPoint
 * object and initialises display, input, items, aligners, saves, GUI, quests, audio and day
 * events. It then shows the screen chosen by the pending brisaZoAction. Anything that reads
 * enterPoint needs that callback to have run first. StartGame is a separate path that loads a
 * level and brings up the in-game controllers.
 */
using App.Core.InputManager;
using App.View;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Item;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Controllers.Quest;
using UnityEngine;

namespace Assets.Scripts.Core
{
    public static class BrisaZoMainMenu
    {
        public static EnterPointMainMenu enterPoint;
        public static GameObject enterPointGO;

        public static TaskExecutor taskManager = new TaskExecutor();

        public static string workshopLevelPath = string.Empty;

        public enum BrisaZoAction
        {
            No,
            OpenTitleMenu,
            OpenGame,
            ShowSplash,
            OpenBoardScreen,
            WinScreen,
            CutsceneMenu,
            OpenWorkshopMainScreen,
            OpenMap,
        }

        /// <summary>
        /// Pending screen for the next Init. It starts as OpenTitleMenu, and each handled case sets
        /// it back to No. No and OpenMap have no branch, so they show nothing.
        /// </summary>
        public static BrisaZoAction brisaZoAction = BrisaZoAction.OpenTitleMenu;


        public static bool Init()
        {
            GameOptionsController.Instance.LoadGameOptions();
            Localisator.Init();

            // Everything in this callback waits for party data to load. The true argument is
            // passed through to PartyData.Load.
            PartyData.Load(() =>
            {
                enterPointGO = GameObject.Find("EnterPoint");
                enterPoint = enterPointGO.GetComponent<EnterPointMainMenu>();
                
                FrameCreator.Init();
              
                InputButtonSignController.Instance.Init();
                GOManager.Init();
                // The entry point's Override flag and ScreenOverride size configure the display.
                // The aligner setup below reads DisplayController after this call.
                DisplayController.Init(enterPoint.Override, (int)enterPoint.ScreenOverride.x,
                    (int)enterPoint.ScreenOverride.y, 1f);
                
                GameObject.Find("EnterPoint").GetComponent<EnterPointMainMenu>().SetLanguage(GameOptionsController.Instance.Language);
                enterPoint.SetLanguage(GameOptionsController.Instance.Language);
                
                ItemTemplateList.Instance.Create();

                //СЂР°Р·РјРµС‰Р°РµС‚ РѕР±СЉРµРєС‚С‹
                AlignerController.Init();
                // Runs after AlignerController.Init has recorded the display size set up above,
                // and positions every Aligner active in the scene.
                AlignerController.UpdateEditorScene();
                AlienFXLightsController.Instance.Init();

                LevelManager.InitLevelList();
                SaveGameController.Instance.Load();
                // Runs against the save data that Load has just read.
                SaveGameController.Instance.CheckOpenAfterPartyLevels();
                Gestures.Reset();

                Gui.Init(0);
                WindowsController.InitMainMenu();

                Cursor.visible = true;
                QuestContoller.Instance.ResetController();
                
                AudioController.Instance.Init();
                // Destruct before Init makes every run of this callback reinitialise the day-event
                // controller.
                DayEventsController.Instance.Destruct();
                DayEventsController.Instance.Init();
                

                // The splash, title, board and workshop cases call PlayMusic; the game, win and
                // cutscene cases do not.
                if (brisaZoAction.Equals(BrisaZoAction.ShowSplash))
                {
                    Gui.ShowScreen(Gui.ScreenType.SplashScreen, null, false);
                    brisaZoAction = BrisaZoAction.No;
                    PlayMusic();
                }
                else if (brisaZoAction.Equals(BrisaZoAction.OpenGame))
                {
                    Gui.ShowScreen(Gui.ScreenType.GameScreen, null, true);
                    brisaZoAction = BrisaZoAction.No;
                }
                else if (brisaZoAction.Equals(BrisaZoAction.OpenTitleMenu))
                {
                    Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, false);
                    brisaZoAction = BrisaZoAction.No;
                    PlayMusic();
                }
                else if (brisaZoAction.Equals(BrisaZoAction.OpenBoardScreen))
                {
                    Gui.ShowScreen(Gui.ScreenType.BoardSceeen, null, true);
                    brisaZoAction = BrisaZoAction.No;
                    PlayMusic();
                }
                else if (brisaZoAction.Equals(BrisaZoAction.WinScreen))
                {
                    Gui.ShowScreen(Gui.ScreenType.WinScreen, null, true);
                    brisaZoAction = BrisaZoAction.No;
                }
                else if (brisaZoAction.Equals(BrisaZoAction.OpenWorkshopMainScreen))
                {
                    Gui.ShowScreen(Gui.ScreenType.WorkshopMainScreen, null, true);
                    brisaZoAction = BrisaZoAction.No;
                    PlayMusic();
                }
                else if (brisaZoAction.Equals(BrisaZoAction.CutsceneMenu))
                {
                    // The cutscene menu is reached through the title screen: the options are
                    // opened first, then the cutscene menu is shown.
                    Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, false);
                    Gui.TitleScrn.ShowOptions();
                    Gui.TitleScrn.cutsceneMenu.Show();
                    brisaZoAction = BrisaZoAction.No; 
                }
            }, true);
            // These lines follow the Load call rather than running inside its callback, and Init
            // reports true whatever happens in them.
            ServerInteractionController.Init();
            ServerInteractionController.ChangeConnectionAction(ServerInteractionController.ServerConnectionActionE.Connect);
            return true;
        }

        public static void ChangeLevelenterPoint(LevelManager.Levels level)
        {
            enterPoint.Level = level;
        }

        /// <summary>
        /// Reads enterPoint, which stays null until the Load callback in Init has assigned it.
        /// </summary>
        public static bool IsDemo()
        {
            return enterPoint.DemoVersion;
        }

        public static void StartGame()
        {
            // A workshop play switches the entry point to CustomLevel and loads the workshop
            // objects from GameController's path before any level is loaded.
            if (GameController.Instance.playWorkshopLevel)
            {
                enterPoint.Level = LevelManager.Levels.CustomLevel;
                LevelManager.LoadWorkshopXmlObjects(GameController.Instance.workshopLevelPath);
            }

            // Takes the first branch only for a workshop play whose level is not Lvl01, which
            // normally means the CustomLevel set above. Every other start ignores enterPoint.Level
            // and loads the level stored in the save game.
            if (enterPoint.Level != LevelManager.Levels.Lvl01 && GameController.Instance.playWorkshopLevel)
            {
                LevelManager.LoadLevel(enterPoint.Level);
            }
            else
            {
                LevelManager.LoadLevel(SaveGameController.Instance.GetSaveGameData().GetLevel());
            }

            AreaManager.Init();
            TargetController.Init();
            NpcController.Init();
            UObjectsController.Init();
            NpcVehicleController.Instance.Init();
            SpawnerController.Init();


            // Set before GameController.Init, so the flag is already false while the controller
            // initialises.
            GameController.Instance.IsWorkshop = false;
            GameController.Init();
            LevelManager.GeneretaWsItems();
            SpawnerController.Instance.LaunchAllAutoSpawn();
            // Marks the application as initialised only after all controllers and auto spawns are
            // running.
            EnterPoint.appIsInit = true;
        }
        public static void PlayMusic()
        {
            // Stopping all audio first keeps the menu track from overlapping anything already
            // playing.
            AudioController.Instance.StopAllAudio();
            AudioController.Instance.PlayAudio("TycoonMain", true, false, false, false);
        }
    }


}
