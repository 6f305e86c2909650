/*
 * Static bootstrap for the world map scene. Init finds the EnterPoint object's EnterPointWorldMap
 * component, shows the cursor and handles the pending brisaZoAction. StartGame brings up the same
 * in-game controllers as the main menu's StartGame, in the same order, but loads no level first.
 */
using App.View;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

namespace Assets.Scripts.Core
{
    public static class BrisaZoMap
    {

        public static EnterPointWorldMap enterPointGO;

        public static TaskExecutor taskManager = new TaskExecutor();

        public static string workshopLevelPath = string.Empty;

        public enum BrisaZoAction
        {
            No,
            OpenTitleMenu,
            OpenGame,
            ShowSplash,
        }

        /// <summary>
        /// Defaults to ShowSplash, which in this scene only starts the map music and shows no
        /// screen. Every handled case resets it to No.
        /// </summary>
        public static BrisaZoAction brisaZoAction = BrisaZoAction.ShowSplash;


        public static bool Init()
        {
            // Throws if no object named EnterPoint exists or it lacks an EnterPointWorldMap,
            // because the result is dereferenced at once.
            enterPointGO = GameObject.Find("EnterPoint").GetComponent<EnterPointWorldMap>();

            Cursor.visible = true;
            if (brisaZoAction.Equals(BrisaZoAction.ShowSplash))
            {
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
                Gui.ShowScreen(Gui.ScreenType.TitleScreen, null, true);
                brisaZoAction = BrisaZoAction.No;
                PlayMusic();
            }
            return true;
        }

        public static void ChangeLevelenterPoint(LevelManager.Levels level)
        {
            // Requires Init to have run, because enterPointGO is only assigned there.
            enterPointGO.Level = level;
        }



        public static void StartGame()
        {

            AreaManager.Init();
            TargetController.Init();
            NpcController.Init();
            UObjectsController.Init();
            NpcVehicleController.Instance.Init();
            SpawnerController.Init();


            GameController.Instance.IsWorkshop = false;
            GameController.Init();
            LevelManager.GeneretaWsItems();
            SpawnerController.Instance.LaunchAllAutoSpawn();
            EnterPoint.appIsInit = true;
        }
        public static void PlayMusic()
        {
            AudioController.Instance.StopAllAudio();
            // Stops everything that is playing, then starts the map track.
            AudioController.Instance.PlayAudio("TycoonMap1", true, false, true, true);
        }
    }


}
