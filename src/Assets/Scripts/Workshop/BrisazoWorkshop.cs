/*
 * Static control point for the workshop scenes: setting up the editor, switching the background
 * level, and entering and leaving party play mode. Init starts the subsystems, picks where the
 * layout comes from and builds either the workshop or the in-game window set depending on the
 * loaded scene name. StartPlayMode saves the layout to "temp", tears the editor down and rebuilds
 * from that copy for the party. ExitPlayMode and ChangeBackground restore from the same "temp"
 * file. The static fields WorkshopTextAsset, LoadPrevTemp, IsIngameEditor and Level carry the
 * choice across scene loads, because LoadLevel and ChangeBackground set them before a scene reload
 * runs Init.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.TriggerController;
using Assets.Scripts.Controllers.InputButton;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.AlignManager;
using Assets.Scripts.Core.DisplayManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Item;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.View.Interface.ShadowNgui;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.FloorManager;
using Assets.Scripts.Workshop.LevelManagement;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Workshop.WallsManager;
using App.Core;
using GameAnalyticsSDK;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
    public class BrisazoWorkshop
    {
        public static EnterPointWorskshop enterPoint;
        /// <summary>
        /// Queue used by ChangeBackground so the fade-out starts before the scene is saved and
        /// swapped.
        /// </summary>
        public static TaskExecutor taskManager = new TaskExecutor();
        public static GameObject enterPointGO;
        /// <summary>
        /// Background level given to LevelManager.LoadLevel in Init; ChangeBackground compares
        /// against it to skip reloading the current level.
        /// </summary>
        public static LevelManager.Levels Level = LevelManager.Levels.MiamiWorkshop;

        /// <summary>
        /// Built once at type initialization, so WorkshopFileController.Instance must be usable
        /// before this class is first touched.
        /// </summary>
        public static string workshopLevelPath = WorkshopFileController.Instance.workshopFilesDataPath + "556386618";
        /// <summary>
        /// Set by ChangeBackground so the next Init loads "temp" instead of the default path; Init
        /// clears it again.
        /// </summary>
        public static bool LoadPrevTemp = false;

        /// <summary>
        /// Layout handed over by LoadLevel across the scene load; it wins over both other sources
        /// in Init and is cleared once used.
        /// </summary>
        public static TextAsset WorkshopTextAsset;
        public static bool IsIngameEditor = false;

        /// <summary>
        /// Startup order matters: display, options and item templates come up before
        /// WorkshopController and the layout load, and GameController.Instance.IsWorkshop is set
        /// before GameController.Init. Always returns true.
        /// </summary>
        public static bool Init()
        {
            EnterPointWorskshop enterPoint = GameObject.Find("EnterPoint").GetComponent<EnterPointWorskshop>();
            FrameCreator.Init();
            InputButtonSignController.Instance.Init();
            GOManager.Init();
            DisplayController.Init(enterPoint.Override, (int)enterPoint.ScreenOverride.x, (int)enterPoint.ScreenOverride.y, 1);
            GameOptionsController.Instance.LoadGameOptions();
            ItemTemplateList.Instance.Create();
            AlignerController.Init();
            AlignerController.UpdateEditorScene();

            WorkshopController.Init();
            // Layout source, first match wins: a non-empty asset from LoadLevel (plus the room
            // objects of the current room type), then the "temp" snapshot when LoadPrevTemp is
            // set, otherwise the default workshop path.
            if (WorkshopTextAsset != null && WorkshopTextAsset.text.Length > 0)
            {
                LevelManager.LoadWorkshopXmlObjects(WorkshopTextAsset);
                LevelManager.LoadRoomObjects(CalculationController.CurrentRoomType.ToString());
                // Cleared so a later Init does not load the same asset again.
                WorkshopTextAsset = null;
            }
            else if (LoadPrevTemp)
            {
                LevelManager.LoadWorkshopXmlObjects("temp");
            }
            else
            {
               LevelManager.LoadWorkshopXmlObjects(workshopLevelPath);
            }
            LevelManager.LoadLevel(Level);

            TargetController.Init();
            LayersController.Init();
            NpcController.Init();
            NpcVehicleController.Instance.Init();
            App.Core.InputManager.Gestures.Reset();

            GameController.Instance.IsWorkshop = true;
            GameController.Init();

            WorkshopInputController.Init();
            WallConstructorController.Init();
            FloorConstructController.Init();
            UObjectsController.Init();

            // Old windows go before the launcher and the new window set are created.
            WindowsController.DestroyAllWindows();
            WorkshopLevelLauncher.Instance.Init();

            // Any scene other than "Workshop" (for example "Workshop1", loaded by LoadLevel) gets
            // the game window set with mail/likes, info and timer hidden and the tool selector
            // shown, and uses game-scene resolution scaling.
            if (Application.loadedLevelName != "Workshop")
            {
                WindowsController.InitWindows();

                WindowsController.Instance.GameHUDWindow.SwitcherMailLikes(false);
                WindowsController.Instance.GameHUDWindow.SwitcherInfoEarth(false);
                WindowsController.Instance.TimerHUDWindow.HideWindow();
                WindowsController.Instance.ToolSelectorGameWindow.ShowInWindow();

                ResolutionController.sceneType = ResolutionController.SceneTypeE.Game;
                ResolutionController.Init();
                ResolutionController.ChangeScaleNgui(true);
            }
            else
            {
                Debug.Log("___LOaD WORKSHOP");
                WindowsController.InitWorkshopWindows();
            }

            // Leftover edit state, targets, objects and workshop spawners are cleared before
            // GeneretaWsItems builds items from the loaded layout.
            Cursor.visible = true;
            WorkshopController.ClearBuffer();
            WorkshopController.ClearAllEditItems();
            TargetController.DestroyAllTarget();
            UObjectsController.DestroyAllUObject();
            SpawnerController.ClearWorkshopSpawners();

            // Reset here so only the Init right after ChangeBackground reads "temp".
            LoadPrevTemp = false;
            LevelManager.GeneretaWsItems();

            if (Application.loadedLevelName != "Workshop")
            {
                WindowsController.Instance.ToolSelectorGameWindow.SpawnStartGameItems();
                UObjectsController.ReserveElectricity();
            }
            
            
            SpawnerController.Init();

            WorkshopInputController.SetInputAccess(true, true);

            PlayMusic();

            // Puts the play-mode flags and input access back to editor state in case a party was
            // running before the reload.
            FinishParty();
            WorldIconController.isInit = false;
            GameController.Instance.isAbortParty = false;

            UObjectsController.CalcEfficiencyAll(true);
            // Room and player data are saved after efficiencies are recalculated, so the stored
            // state matches the freshly built scene.
            WorkshopFileController.SaveRoom(CalculationController.CurrentRoomType);
            PlayerDataController.SavePlayerData();

            return true;
        }

        /// <summary>
        /// Resources.Load with "as TextAsset" yields null when the asset is missing; Init then
        /// falls back to "temp" or the default path.
        /// </summary>
        public static void LoadLevel(string bg, string name)
        {
            WorkshopTextAsset = Resources.Load("InGameItems/LevelsXML/" + name) as TextAsset;
            IsIngameEditor = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Workshop1");
        }

        /// <summary>
        /// Does nothing if the level is already current. Otherwise it fades out, waits 15 steps of
        /// taskManager, then saves the layout to "temp", quits the workshop and reloads the
        /// "Workshop" scene with LoadPrevTemp set, so Init restores the layout under the new Level.
        /// </summary>
        public static void ChangeBackground(LevelManager.Levels levelToLoad)
        {
            
            if (Level == levelToLoad)
            {   
                return;
            }
            taskManager.AddInstantTask(() => ShadowNguiController.FadeIn(0.5f, null, ShadowNguiController.LoaderImageE.Random), false);
            taskManager.Pause(15);
            taskManager.AddInstantTask(() =>
                {
                    Level = levelToLoad;

                    WorkshopFileController.SavelXmlLevel("temp", string.Empty, string.Empty);
                    WorkshopController.QuitWorkshop(false, BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen);
                    LoadPrevTemp = true;
                    IsIngameEditor = false;
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Workshop");
                }, false);
        }

        /// <summary>
        /// Quest values are reported before the scene is rebuilt: rent is the party cost, admission
        /// is EntryFee truncated to int, electricity falls back to 0 when the bar window is absent.
        /// </summary>
        public static bool StartPlayMode()
        {
            CalculationController.CreateVisitorsList();

            AnalyticsController.SendAnalyticsEvent(GAProgressionStatus.Complete, "PartyFlow", "PartyBuilder", "StartParty", 1);

            CalculationController.ResetDisappointmentList();
            CheckItemQuestTrigger();
            WindowsController.Instance.ToolWindow?.SetTriggers();
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.Rent,
                                                             CalculationController.GetCostParty(), true);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.PriceAdmission,
                                                             (int)CalculationController.EntryFee, true);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RoomId,
                                                             (int)CalculationController.CurrentRoomType);
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.ThemeId,
                                                             (int)CalculationController.CurrentThemeType);

            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.ElectricityCount,
                                                             WindowsController.Instance.ElectricityBarWindow?.GetElectricity() ?? 0);

            // Only red and blue rooms report a grade (4 and 1). Any other colour reports none.
            if (Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.roomColor == CalendarDay.ColorE.Red)
            {
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RoomGrade, 4);
            }
            if (Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow.roomColor == CalendarDay.ColorE.Blue)
            {
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RoomGrade, 1);
            }
            
            GameController.Instance.IsWorkshop = false;
            GameController.Instance.IsWorkshopPlayMode = true;
            // The supply and light queues are emptied before the rebuild so items from the editing
            // session are not carried into the party.
            PlayerItemDataController.ClearTablesToSupply();
            PlayerItemDataController.ClearLightToActivate();
            PlayerDataController.SavePlayerData();

            WorkshopFileController.SaveRoom(CalculationController.CurrentRoomType);
            // Layout is saved to "temp", the editor is destroyed and the scene rebuilt from that
            // file, so the party runs on a copy; ExitPlayMode reloads the same file.
            WorkshopFileController.SavelXmlLevel("temp", string.Empty, string.Empty);
            WorkshopController.DestructWorkshop();

            LevelManager.LoadWorkshopXmlObjects("temp");
            LevelManager.GeneretaWsItems();
            GameController.Instance.supplyController.Init();
            SpawnerController.InitSpawnersOnLevel();
            SpawnerController.RefreshSpawnList();

            TargetController.NeedRescanAstar();
            WindowsController.ClearAllWarningMessages();
            WindowsController.EnableToolBar();
            // Editing input is turned off for the duration of the party.
            WorkshopInputController.SetInputAccess(false, false);

            SpawnerController.Instance.LaunchAllAutoSpawn();
            UObjectsController.CalcEfficiencyAll(true);

            WindowsController.Instance.ToolSelectorGameWindow?.HideOutWindow();
            WindowsController.Instance.ToolWindow?.ShowInWindow();
            WindowsController.Instance.TimerHUDWindow?.ShowInWindow();
            WindowsController.Instance.FunBarWindow?.UpdateJoyFulnessLabel();
            // Party timer, hype clock, fun bar reset and party music run only in the "Workshop1"
            // scene. The timer length is the test data's Partyduration passed through the
            // day-event adjustment.
            if (Application.loadedLevelName == "Workshop1")
            {
                HipeController.StarUpdateTime();
                WindowsController.Instance.FunBarWindow.SetFunBar(0);
                UObjectsController.UpdateAvalibleTargets();
                PartyTimerController.SetNewTimer(DayEventsController.ProcessValueByDay(PlayerDataController.GetTestData().Partyduration, DayEventsController.DayEventType.Time));
                AudioController.Instance.StopAllAudio();
                AudioController.Instance.PlayPartyMusic();
                AudioController.Instance.PlayAudio(PlayerDataController.GetPlayerData().RoomSound, true);
            }

            GameController.ShowOutline(false);
            // Tycoon listeners are created first, CheckTriggers adds any pending dialogue trigger,
            // and only then does listening start.
            TriggerController.Instance.CreateTriggerListenersTycoon();
            CheckTriggers();
            TriggerController.Instance.StartTriggerListener();
            UObjectsController.LockAllBlockedNodes();
            FrameCreator.AddDelayedTask(WorkshopLevelLauncher.Instance.HideStartingParty, 1f, "StartingParty Hide");


            return true;
        }

        /// <summary>
        /// Only flips flags and input back to editor mode; scene objects are left as they are.
        /// </summary>
        public static void FinishParty()
        {
            GameController.Instance.IsWorkshop = true;
            GameController.Instance.IsWorkshopPlayMode = false;
            WorkshopInputController.SetInputAccess(true, true);
            WorkshopLevelLauncher.Instance.isPlayMode = false;
        }

        /// <summary>
        /// Rebuilds from the "temp" snapshot saved when play started, discarding every change made
        /// to the scene during the party.
        /// </summary>
        public static void ExitPlayMode()
        {
            WorkshopController.DestructWorkshop();
            WorkshopInputController.SetInputAccess(true, true);
            GameController.Instance.IsWorkshop = true;
        
            GameController.Instance.IsWorkshopPlayMode = false;
            LevelManager.LoadWorkshopXmlObjects("temp");
            LevelManager.GeneretaWsItems();
            LayersController.ResetAllLayers();
            AudioController.Instance.StopAllAudio();
        }



        /// <summary>
        /// Each equipment object reports its own quest value before the quest triggers are set.
        /// </summary>
        private static void CheckItemQuestTrigger()
        {
            List<UObjectBase> eqList = UObjectsController.GetEquipmentItems();
            foreach (UObjectBase eqItem in eqList)
            {
                eqItem.SetQuestValue();
            }
        }

        /// <summary>
        /// Reads a pending action name from the dialogue Lua variable "TriggerAction". Empty and
        /// "nil" mean nothing is pending. Enum.Parse throws if the name is not a TrigerActionType
        /// member. Random.Range with ints gives 100 to 499.
        /// </summary>
        private static void CheckTriggers()
        {
            string actionName = DialogueLua.GetVariable("TriggerAction").AsString;
            
            if (!string.IsNullOrEmpty(actionName) && actionName != "nil")
            {
                var actionEnum =
                    (TriggerActions.TrigerActionType)
                    System.Enum.Parse(typeof(TriggerActions.TrigerActionType), actionName);
                TriggerController.Instance.CreateTriggerListener(actionName, actionName, actionName, 1,
                                                                 actionEnum,
                                                                 Random.Range(100, 500));

                // Cleared so the same action is not registered again on the next play start.
                DialogueLua.SetVariable("TriggerAction", string.Empty);
            }
        }

        /// <summary>
        /// Stops everything first, then loops "TycoonPreParty" with no fade-in.
        /// </summary>
        public static void PlayMusic()
        {
            AudioController.Instance.StopAllAudio();
            AudioController.Instance.PlayAudio("TycoonPreParty", true, fadeIn: false);
        
        }

        
    }
}
