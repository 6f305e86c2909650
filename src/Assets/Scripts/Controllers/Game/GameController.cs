/*
 * Runs one level of the game as a single shared instance: it finds the scene's container objects,
 * sets their depth ordering and resets the per-level flags. It also tracks bodies reported to the
 * police, pauses on menu input and finishes a party, then reloads the level or leaves it. Init
 * must run first after a level scene loads, because nearly every other method reads the
 * containers, the level number or the controllers it prepares. Completing, reloading and quitting
 * first change saved data or flags, then fade the screen and tear the level down inside the fade
 * callback before loading the next scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Game.Twitch;
using Assets.Scripts.Controllers.Game.UpdateUserList;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.TargetTween;
using Assets.Scripts.Controllers.UObjects;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Weapons;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.View.Interface;
using Assets.Scripts.View.Interface.ShadowNgui;
using GameAnalyticsSDK;
using Holoville.HOTween;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Controllers.Game {
    /// <summary>
    /// Holds the state of the level in play, kept in one eagerly created instance that static and
    /// instance methods reach through _instance or Instance.
    /// </summary>
    public class GameController {
        /// <summary>
        /// Scene root found by name in Init; every other container below is looked up under it.
        /// </summary>
        public GameObject AssetRoot;

        /// <summary>
        /// The "Level" child of AssetRoot, parent of the pathfinding, objects, walls, NPC and
        /// outline containers.
        /// </summary>
        public GameObject LevelContainer;

        public GameObject AstarContainer;

        public GameObject RoomNodesContainer;

        public GameObject ObjectsContainer;

        /// <summary>
        /// The "DynamicZ" child of ObjectsContainer; UpdateObjectsZIndex re-sorts its children by
        /// depth.
        /// </summary>
        public GameObject DynamicObjectsContainer;

        //container for objects and wall on dynamic objects
        public GameObject UObjectsContainer;

        /// <summary>
        /// Shown or hidden by ShowOutline; may be null before Init runs.
        /// </summary>
        public GameObject OutlineZone;
        /// <summary>
        /// The "DynamicZ" child of UObjectsContainer, whose children UpdateUObjectsZIndex re-sorts.
        /// </summary>
        public GameObject UObjectsDynamicContainer;
        public GameObject GuiContainer;
        public GameObject NpcContainer;
        public GameObject WallsContainer;

        public GameObject AudioTriggerContainers;

        /// <summary>
        /// Found under GuiContainer by InitLogoShadow.
        /// </summary>
        public GameObject LogoBg;

        /// <summary>
        /// Loaded from the "Gui/Menu" resource in Init and kept inactive until needed; ReloadLevel
        /// and QuitLevel hide it again.
        /// </summary>
        public GameObject PauseWindow;

        public FindItemController findItemController = new FindItemController();

        private WordsGuiManager _windowManager;

        /// <summary>
        /// Cleared by Init at the start of each level.
        /// </summary>
        public bool IsWinGame;
        public bool IsWinGameWithCheat;
        public bool IsLoosedGame;
        /// <summary>
        /// Set to 300 each time Init runs.
        /// </summary>
        public int CopMaxChaseTimer;

        public enum ShowMessageE {
            No = 1,
            Score = 2,
            Dead = 3,
            Busted = 4
        }

        /// <summary>
        /// Reads the seed through the shared instance, so the result is the same whichever object
        /// calls it.
        /// </summary>
        public int GetCurrentGameSeed() {
            return _instance._currentGameSeed;
        }

        /// <summary>
        /// Built once when the class is first used; there is no other way to get an instance, so
        /// all state below is shared.
        /// </summary>
        private static readonly GameController _instance = new GameController();

        /// <summary>
        /// Queues delayed work; Init uses it to delay the game screen's level-ready call.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();

        /// <summary>
        /// Zero means no seed is set yet; Init draws one only in that case, so a seed chosen before
        /// Init survives it.
        /// </summary>
        private int _currentGameSeed;

        /// <summary>
        /// When set, the next CheckPause call skips its key test once and clears the flag.
        /// </summary>
        public bool IgnorePauseCheck;
        public bool IgnoreControllCheck;

        public bool Paused;
        public bool Muted;

        public bool GameMessageTriggered;

        /// <summary>
        /// CheckPause can pause the game only while this is true. Init turns it on at the end,
        /// while ReloadLevel and QuitLevel turn it off as they leave the level.
        /// </summary>
        private bool _cantTriggerPause = true;

        /// <summary>
        /// Bodies reported to the police; each NPC appears at most once.
        /// </summary>
        private List<NpcBase> _bodiesToInvestigateList = new List<NpcBase>();

        public SupplyController supplyController = new SupplyController();


        public bool IsWorkshop;
        public bool IsWorkshopPlayMode;

        public NpcBase PoliceArrestNpc;

        public UObjectBase invisibleItemSpawner;

        /// <summary>
        /// Static, so the value outlives level reloads and is shared by every caller.
        /// </summary>
        private static NpcStatusData.PlayerTypeE currentPlayerType = NpcStatusData.PlayerTypeE.Common;

        public static NpcStatusData.PlayerTypeE CurrentPlayerType {
            get { return currentPlayerType; }
            set { currentPlayerType = value; }
        }

        private bool _searchforPause = true;

        private ShowMessageE _currentMessage = ShowMessageE.No;

        private bool playCutscene;

        /// <summary>
        /// Counts CheckPause calls outside the workshop modes, including calls made while paused;
        /// Init sets it back to zero.
        /// </summary>
        public int timeCounter;
        public int FinishTime;

        public TwitchIRC twitchIRC;

        public static GameController Instance {
            get { return _instance; }
        }

        private CameraFilterPack_Atmosphere_Rain _rainComp;

        /// <summary>
        /// Turns the rain filter on the scene camera on or off, with an optional half-second fade.
        /// The component is looked up once and cached; if it cannot be found the call does nothing.
        /// When showing, the filter is enabled first so the fade up to 0.35 can be seen. When
        /// hiding with a tween, it stays enabled until the fade to 0 completes. HOTween.Kill stops
        /// any tween still running on the filter so a new fade does not fight an older one. Without
        /// a tween, the enabled flag and Fade are set at once.
        /// </summary>
        public static void ShowRain(bool isShow, bool tweenVal) {
            if ((UnityEngine.Object) Instance._rainComp == null) {
                Instance._rainComp = GameObject.Find("tk2dCamera").GetComponent<CameraFilterPack_Atmosphere_Rain>();
            }

            if ((UnityEngine.Object) Instance._rainComp == null) {
                return;
            }

            // Empty by default, so a fade-in needs no finishing step.
            Action tweenCompleteAction = () => { };
            var fadeValue = 0f;
            if (isShow) {
                Instance._rainComp.enabled = true;
                fadeValue = 0.35f;
            }

            if (!isShow) {
                fadeValue = 0;
                // Disabling happens on tween completion; without a tween the else branch below
                // disables right away.
                tweenCompleteAction = () => {
                    Instance._rainComp.enabled = false;
                };
            }

            if (tweenVal) {
                HOTween.Kill(Instance._rainComp);
                HOTween.To(Instance._rainComp, 0.5f, new TweenParms()
                    .Prop("Fade", fadeValue)
                    .Ease(EaseType.Linear)
                    .OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(tweenCompleteAction.Invoke)));
            } else {
                Instance._rainComp.enabled = isShow;
                Instance._rainComp.Fade = fadeValue;
            }
        }

        /// <summary>
        /// Finds the GUI container itself if Init has not set it yet, so the logo background can
        /// still be found.
        /// </summary>
        private static void InitLogoShadow() {
            if (_instance.GuiContainer == null) {
                _instance.AssetRoot = GameObject.Find("AssetRoot");

                _instance.GuiContainer = GOManager.GetChildByName(_instance.AssetRoot, "Gui");
            }

            _instance.LogoBg = GOManager.GetChildByName(_instance.GuiContainer, "LogoBg");
        }

        /// <summary>
        /// Safe to call before Init: it does nothing while OutlineZone is unset.
        /// </summary>
        public static void ShowOutline(bool show) {
            if (_instance.OutlineZone != null) {
                _instance.OutlineZone.SetActive(show);
            }
        }

        /// <summary>
        /// Prepares a freshly loaded level. The layout lookups must come first, because the
        /// outline, depth updates and credits lookup all read the containers they fill. Per-level
        /// flags, timers and counters are then reset, the level number is read from the save
        /// (except in workshop modes), and level status decides whether credits, 2x zoom and Twitch
        /// interaction apply. External controllers are initialised last.
        /// </summary>
        public static void Init() {
            // Physics layer rules are set again on every level start.
            _instance.IgnoreCollisionMasks();
            if (_instance._currentGameSeed == 0) {
                RandomizeGameSeed();
            }

            _instance.AssetRoot = GameObject.Find("AssetRoot");

            _instance.LevelContainer = GOManager.GetChildByName(_instance.AssetRoot, "Level");

            _instance.AstarContainer = GOManager.GetChildByName(_instance.LevelContainer, "Astar");
            _instance.RoomNodesContainer = GOManager.GetChildByName(_instance.AstarContainer, "RoomNodesParent");

            _instance.ObjectsContainer = GOManager.GetChildByName(_instance.LevelContainer, "Objects");
            _instance.DynamicObjectsContainer = GOManager.GetChildByName(_instance.ObjectsContainer, "DynamicZ");

            _instance.WallsContainer = GOManager.GetChildByName(_instance.LevelContainer, "Walls");

            _instance.UObjectsContainer = GOManager.GetChildByName(_instance.LevelContainer, "UObjectsContainer");
            _instance.OutlineZone = GOManager.GetChildByName(_instance.LevelContainer, "OutlineZone");
            _instance.AudioTriggerContainers = GOManager.GetChildByName(_instance.LevelContainer, "AudioTriggerContainers");

            _instance.UObjectsDynamicContainer = GOManager.GetChildByName(_instance.UObjectsContainer, "DynamicZ");

            _instance.NpcContainer = GOManager.GetChildByName(_instance.LevelContainer, "NpcContainer");

            _instance.GuiContainer = GOManager.GetChildByName(_instance.AssetRoot, "Gui");

            ShowOutline(true);
            InitLogoShadow();

            _instance.PauseWindow = GOManager.LoadFromResources("Gui/Menu", null);
            _instance.PauseWindow.gameObject.SetActive(false);


            // Gives fixed depths to the whole level root (100) and the objects container (95)
            // before each child is adjusted by the three updates below.
            GOManager.SetZ(_instance.AssetRoot, 100, false);

            GOManager.SetZ(_instance.ObjectsContainer, 95, false);
            _instance.UpdateWallsZIndex();
            _instance.UpdateUObjectsZIndex();
            _instance.UpdateObjectsZIndex();

            // PlayLevel1Music has an empty body, so this call has no effect.
            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode)
                _instance.PlayLevel1Music();

            // The pause flag is switched off while state is reset and switched on again below, so
            // CheckPause can pause only after the reset is done.
            _instance._cantTriggerPause = false;
            _instance.Paused = false;
            _instance.GameMessageTriggered = false;

            Instance.CopMaxChaseTimer = 300;
            Instance.IsWinGame = false;
            Instance.IsWinGameWithCheat = false;
            Instance.timeCounter = 0;
            Instance.FinishTime = 0;
            TargetController.NeedRescanAstar();

            _instance._cantTriggerPause = true;

            _instance.IsLoosedGame = false;

            // The game screen is told the level is ready only if it exists, and only after the
            // task queue's 90-frame delay.
            if (App.View.Gui.GameScrn != null) {
                _instance.taskManager.Pause(90); //wait for 90 frames for gui
                _instance.taskManager.AddInstantTask(() => App.View.Gui.GameScrn.LevelIsInit(), false);
            }

            _instance.findItemController.Init();

            // Workshop modes skip this, so currentLevelNum keeps whatever value was set before
            // Init, and the status checks below use that value.
            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode) {
                SaveGameData saveGameData = SaveGameController.Instance.GetSaveGameData();
                _instance.currentLevelNum = saveGameData.CurrentLevelNum;
                Debug.Log("_instance.currentLevelNum=" + _instance.currentLevelNum);
            }

            if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.ShowCredits)) {
                GameObject creditsGameObject = GOManager.GetChildByName(_instance.GuiContainer, "Credits");

                if (creditsGameObject != null) {
                    creditsGameObject.SetActive(true);
                }
            }

            // The camera zoom is only ever raised here; nothing in Init sets it back to 1x for
            // other levels.
            if (LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.ZoomFactor2x)) {
                tk2dCamera tk2dCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
                tk2dCamera.ZoomFactor = 2f;
            }

            // Twitch is always set up outside the workshop and then switched off when the level
            // lacks the TwitchIntegration status. Destruct later shuts it down whichever way it
            // was left.
            if (!_instance.IsWorkshop && !_instance.IsWorkshopPlayMode) {
                _instance.twitchIRC = GameObject.Find("TwitchController").GetComponent<TwitchIRC>();
                _instance.twitchIRC.Init();
                TwitchInteractionController.Instance.Init();
                if (!LevelManager.CompareToStatus(_instance.currentLevelNum, LevelManager.LevelStatusE.TwitchIntegration)) {
                    TwitchInteractionController.Instance.Disable();
                }

                AlienFXLightsController.Instance.Init();
            }

            GameOptionsController.Instance.CheckFullscreen();

            _instance.updateUserListController.Init();
        }

        /// <summary>
        /// Casting the tick count to int keeps only its low 32 bits, so the seed can be negative,
        /// and in rare cases zero, which makes the next Init draw a new one.
        /// </summary>
        public static void RandomizeGameSeed() {
            _instance._currentGameSeed = (int) (DateTime.Now.Ticks);
        }

        /// <summary>
        /// Adds each NPC through the single-body overload, so duplicates in the list are skipped.
        /// </summary>
        public void AddInvestigationBody(List<NpcBase> npcList) {
            foreach (NpcBase npc in npcList) {
                AddInvestigationBody(npc);
            }
        }

        /// <summary>
        /// Only an NPC not already listed is flagged IsReportedToCops and added; a second report of
        /// the same body changes nothing.
        /// </summary>
        public void AddInvestigationBody(NpcBase npc) {
            if (!_bodiesToInvestigateList.Contains(npc)) {
                npc.StatusData.IsReportedToCops = true;
                _bodiesToInvestigateList.Add(npc);
            }
        }

        /// <summary>
        /// Rebuilds the list from NPC status alone, dropping any entry whose status no longer
        /// matches. Unlike AddInvestigationBody, it does not set IsReportedToCops.
        /// </summary>
        public void ReSearchInvestigationList() {
            _bodiesToInvestigateList.Clear();
            foreach (NpcBase npc in NpcController.GetNpcList()) {
                if (NpcStatusDataController.CompareToStatus(npc, NpcStatusDataController.StatusE.ReportedButNotCovered)) {
                    _bodiesToInvestigateList.Add(npc);
                }
            }
        }

        /// <summary>
        /// Sends an ambulance for reported but uncovered bodies. When no spec NPCs remain, every
        /// NPC not carrying another loses its under-investigation mark. The number of doctors
        /// equals the number of such bodies, clamped to 4: 2 bodies bring 2 doctors, 6 bring 4.
        /// With no such bodies, no vehicle is sent. A vehicle that arrives leaves once every NPC it
        /// spawned is gone.
        /// </summary>
        public void CheckAmbulance() {
            if (NpcController.GetSpecList().Count <= 0) {
                NpcController.GetNpcList().ForEach(e => {
                                                       if (e.StatusData.CarryingNpc == null) {
                                                           e.StatusData.UnderInvestigation = false;
                                                       }
                                                   });
            }

            var list = new List<NpcAiController.NpcAiTypeE>();
            int count = NpcController.GetNpcList().Count(e => NpcStatusDataController.CompareToStatus(e, NpcStatusDataController.StatusE.ReportedButNotCovered));
            if (count > 0) {
                count = Mathf.Clamp(count, 0, 4);

                list.AddRange(Enumerable.Repeat(NpcAiController.NpcAiTypeE.Doctor, count));

                var carDoctors = NpcVehicleController.Instance.DriveInNpcVehicleSub(NpcVehicleBaseAi.VehicleAiSubTypeE.Doctor, list, string.Empty);
                if (carDoctors != null) {
                    carDoctors.SetDriveOutCondition(NpcVehicleBaseAi.DriveOutConditionE.OnAllSpawnedNpcNull, 0);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller also change what the
        /// controller tracks.
        /// </summary>
        public List<NpcBase> GetInvestigationBodyList() {
            return _bodiesToInvestigateList;
        }

        /// <summary>
        /// Toggles mute for the ambient and music channels only. Unmuting sets fixed volumes
        /// (ambient 1, music 0.5) and does not restore any volume that was in effect before muting.
        /// </summary>
        public static void SwitchMute() {
            Instance.Muted = !Instance.Muted;
            if (Instance.Muted) {
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Ambient, 0.0f);
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Music, 0.0f);
            } else {
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Ambient, 1f);
                AudioController.Instance.SetAudioVolumeAll(AudioController.ChannelTypeE.Music, 0.5f);
            }
        }

        /// <summary>
        /// Called often, likely once per frame: it counts time, then pauses on Escape or the pad
        /// menu button unless a skip reason applies. In workshop modes it returns before counting.
        /// </summary>
        public static void CheckPause() {
            if (_instance.IsWorkshop || _instance.IsWorkshopPlayMode) {
                return;
            }

            _instance.timeCounter++;

            // Any of these blocks pausing, and each early exit clears IgnorePauseCheck, so that
            // flag suppresses only a single call.
            if (_instance.IgnorePauseCheck || _instance.Paused || !_instance._cantTriggerPause || App.View.Gui.Shadow.IsShow()) {
                _instance.IgnorePauseCheck = false;
                return;
            }

            // Escape or the pad's menu button pauses; the same keys on the pause screen continue,
            // and MenuInputManager's IgnorePauseCheck keeps that press from pausing again here.
            if (Input.GetKeyDown(KeyCode.Escape) || InputManager.ActiveDevice.MenuWasPressed) {
                _instance.Paused = true;
                App.View.Gui.GamePauseScrn.Show();
            }
        }

        /// <summary>
        /// Set by AbortParty and not cleared anywhere in this class.
        /// </summary>
        public bool isAbortParty;

        /// <summary>
        /// Cancels the running party. Pending events, the party timer, hype and the drawn line are
        /// cleared, and the timer HUD shows that the party is being cancelled. Each NPC that is
        /// neither the player nor already leaving gets the AbortParty effect once, through
        /// AddUnique. A failed progression event is then sent to analytics.
        /// </summary>
        public static void AbortParty() {
            _instance.isAbortParty = true;
            WindowsController.Instance.TriggerEventWindow.ClearEvents();
            GameOptionsController.Instance.UpdateSaveSlotLabel();
            PartyTimerController.AbortTimer();
            WindowsController.Instance.TimerHUDWindow.ShowCanceling();
            HipeController.Clear();
            LineController.ClearLine();
            Debug.Log("AbortParty");
            foreach (NpcBase npc in NpcController.GetNpcList()) {
                if (!npc.StatusData.IsLeavingParty && !npc.StatusData.IsPlayer) {
                    StatusEffectController.AddUnique(npc, StatusEffectData.EffectTidE.AbortParty);
                }
            }

            AnalyticsController.AnalyticsController.SendAnalyticsEvent(GAProgressionStatus.Fail, "PartyFlow", "Party", "AbortParty", 1);
        }

        /// <summary>
        /// Ends a party with a win. Achievements are granted first, then the day count, last theme,
        /// worn items, new-content markers and XP are written to player data. The visitor numbers
        /// are stored in the win screen data, and the party is saved. The level is destroyed and
        /// the win scene loaded only after the screen fades in, so nothing is torn down while it is
        /// still visible.
        /// </summary>
        public void CompleteParty() {
            WindowsController.Instance.TriggerEventWindow.ClearEvents();

            CheckAchievements();

            Debug.Log("CompleteParty");

            HipeController.Clear();
            LineController.ClearLine();

            PlayerDataController.GetPlayerData().AddDaysPlayerData(1);
            PlayerDataController.GetPlayerData().LastThemeType = PartyData.WinScreenData.ThemeType;
            PlayerDataController.SavePlayerData();

            PlayerItemDataController.WearItems();

            PlayerDataController.SubtractionNewTheme((int) PartyData.WinScreenData.ThemeType);
            PartyData.WinScreenData.PersonTypeList.ForEach(e => PlayerDataController.SubtractionNewPerson((int) e));
            PlayerDataController.SubtractionNewRoom((int) PartyData.WinScreenData.RoomType);

            // XP is raised by the player's current like count.
            PlayerDataController.ChangeXP(PlayerDataController.GetPlayerData().GetLikes());

            PartyData.WinScreenData.Comes = CalculationController.VisitorsCountOnParty;
            PartyData.WinScreenData.Thrilled = CalculationController.Enjoyed;
            // Enjoyed visitors are those counted at the end who were neither thrilled nor
            // disappointed. For example, 20 final visitors with 5 thrilled and 3 disappointed give
            // 12.
            PartyData.WinScreenData.Enjoyed = CalculationController.FinalCountPartyVisitors - CalculationController.Enjoyed - CalculationController.GetAllDisappointmentCount();

            PlayerDataController.GetPlayerData().SaveParty(PartyData.WinScreenData);

            GameOptionsController.Instance.UpdateSaveSlotLabel();

            const float fadeTime = 0.5f;

            ShadowNguiController.FadeIn(fadeTime, () => {
                                                      Instance.DestructLevel();
                                                      // Leaves workshop mode without the first argument
                                                      // set and asks the menu to open the workshop main
                                                      // screen, then loads the "WinTest" scene.
                                                      WorkshopController.QuitWorkshop(false, BrisaZoMainMenu.BrisaZoAction.OpenWorkshopMainScreen);
                                                      SceneManager.LoadScene("WinTest");
                                                  }, ShadowNguiController.LoaderImageE.Logo);
        }

        public void PlayLevel1Music() {
        }

        /// <summary>
        /// Gives each child of the dynamic UObjects container the depth returned by FixZIndex plus
        /// 0.55, replacing its own local z. Objects on dynamic objects therefore sit at a fixed
        /// offset from their base depth.
        /// </summary>
        public void UpdateUObjectsZIndex() {
            for (int childIndex = 0; childIndex < _instance.UObjectsDynamicContainer.transform.childCount; childIndex++) {
                Transform childTransform = _instance.UObjectsDynamicContainer.transform.GetChild(childIndex);
                float uObjectBaseZIndex = GOManager.FixZIndex(childTransform);
                GOManager.SetZ(childTransform.gameObject, uObjectBaseZIndex + 0.55f, false);
            }
        }

        /// <summary>
        /// Unlike the UObjects update, this adds the child's current local z to the value from
        /// FixZIndex, so the offset already on each object is kept.
        /// </summary>
        public void UpdateObjectsZIndex() {
            for (int childIndex = 0; childIndex < _instance.DynamicObjectsContainer.transform.childCount; childIndex++) {
                Transform childTransform = _instance.DynamicObjectsContainer.transform.GetChild(childIndex);
                float uObjectBaseZIndex = GOManager.FixZIndex(childTransform);
                GOManager.SetZ(childTransform.gameObject, childTransform.localPosition.z + uObjectBaseZIndex, false);
            }
        }

        /// <summary>
        /// Same as the objects update, but 0.01 lower, so a wall and an object at the same computed
        /// depth do not share one z. Which one draws in front depends on the camera's depth
        /// direction.
        /// </summary>
        public void UpdateWallsZIndex() {
            for (int childIndex = 0; childIndex < _instance.WallsContainer.transform.childCount; childIndex++) {
                Transform childTransform = _instance.WallsContainer.transform.GetChild(childIndex);
                float uObjectBaseZIndex = GOManager.FixZIndex(childTransform);
                GOManager.SetZ(childTransform.gameObject, childTransform.localPosition.z + uObjectBaseZIndex - 0.01f, false);
            }
        }

        /// <summary>
        /// Turns off physics contacts between layer 9 and itself, and between layer 9 and layers
        /// 12, 8 and 14. These settings are global to the physics engine and last until changed.
        /// </summary>
        public void IgnoreCollisionMasks() {
            Physics.IgnoreLayerCollision(9, 9);

            Physics.IgnoreLayerCollision(9, 12);
            Physics.IgnoreLayerCollision(9, 8);
            Physics.IgnoreLayerCollision(9, 14);
        }

        /// <summary>
        /// Grants the finish achievement that matches the colour of the party room's calendar day.
        /// A colour with no case here grants nothing.
        /// </summary>
        public void CheckAchievements() {
            Debug.Log("GameController::CheckAchievements");
            switch (PartyData.GetRoomData(PartyData.WinScreenData.RoomType).dayType) {
                case CalendarDay.ColorE.Common:
                    Debug.Log("CalendarDay.ColorE.Common");
                    AchievementController.AchievementController.Instance.ProcessAchievement(StatsAndAchievements.EClientGameState.FinishGreenParty);
                    break;
                case CalendarDay.ColorE.Red:
                    AchievementController.AchievementController.Instance.ProcessAchievement(StatsAndAchievements.EClientGameState.FinishRedParty);
                    break;
                case CalendarDay.ColorE.Yellow:
                    AchievementController.AchievementController.Instance.ProcessAchievement(StatsAndAchievements.EClientGameState.FinishYellowParty);
                    break;
                case CalendarDay.ColorE.Blue:
                    AchievementController.AchievementController.Instance.ProcessAchievement(StatsAndAchievements.EClientGameState.FinishBlueParty);
                    break;
                case CalendarDay.ColorE.Velvet:
                    AchievementController.AchievementController.Instance.ProcessAchievement(StatsAndAchievements.EClientGameState.FinishVelvetParty);
                    break;
            }
        }

        /// <summary>
        /// Tears down the level's runtime objects: NPCs, weapons, targets, UObjects and vehicles.
        /// It also clears the party timer, the body list, audio, areas and spawners, then asks
        /// Unity to unload assets no longer referenced. It does not load a scene; the callers do
        /// that afterwards.
        /// </summary>
        public void DestructLevel() {
            HipeController.Clear();
            LineController.ClearLine();

            Debug.Log("DestructLevel");

            // Dropping the arrest target early keeps PointEveryoneToKiller from acting on an NPC
            // that is about to be destroyed.
            _instance.PoliceArrestNpc = null;

            NpcController.DestroyAllNpc();

            DamageController.DestroyAllWeaponInst();

            TargetController.DestroyAllTarget();

            UObjectsController.DestroyAllUObject();
            NpcVehicleController.Instance.DestroyAllUObject();
            TargetTweenController.Instance.ResetTargetTweenController();

            PartyTimerController.DeleteTimer();


            _bodiesToInvestigateList.Clear();

            AudioController.Instance.ResetController();
            AreaManager.Destruct();
            SpawnerController.Destruct();

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Restarts the current level. Pausing and user-list updates stop, and the level number is
        /// written to the save as both the current and played level, so the reload starts the same
        /// level. When randomizeSeed is false the seed is kept. The restart-key handler is removed
        /// so it cannot fire again during the fade. After the fade, the level is destroyed, and the
        /// main menu with the open-game action loads if the pause screen is set up; otherwise the
        /// "test2" scene loads.
        /// </summary>
        public void ReloadLevel(bool randomizeSeed) {
            _instance.updateUserListController.Destruct();

            _instance.PauseWindow.SetActive(false);
            _instance.Paused = false;
            _instance._cantTriggerPause = false;
            _instance.GameMessageTriggered = true;
            _instance.supplyController.Destruct();

            if (randomizeSeed) {
                RandomizeGameSeed();
            }

            SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = _instance.currentLevelNum;
            SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = _instance.currentLevelNum;
            
            BrisaZoMainMenu.enterPoint.Level = SaveGameController.Instance.GetSaveGameData().GetLevel();

            SaveGameController.Instance.Save();

            // Twitch is shut down before the fade starts, so no chat interaction reaches a level
            // that is about to be destroyed.
            TwitchInteractionController.Instance.Destruct();
            FrameCreator.RemoveNormal(ReadRawInputToRestart);
            Debug.Log("ReloadLevel");
            ShadowNguiController.FadeIn(0.5f, () => {
                                                  DestructLevel();
                                                  if (App.View.Gui.GamePauseScrn != null && App.View.Gui.GamePauseScrn.IsInit()) {
                                                      BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.OpenGame;
                                                      SceneManager.LoadScene("MainMenu");
                                                  } else {
                                                      SceneManager.LoadScene("test2");
                                                  }
                                              }, ShadowNguiController.LoaderImageE.Random);
        }

        /// <summary>
        /// Leaves the level for the main menu by default, or for the world map when destination is
        /// OpenMap. Flags and controllers are stopped at once, while the level objects are
        /// destroyed inside the fade callback just before the scene loads. Outside the workshop,
        /// going to the title menu with played level 13 resets the saved current and played levels
        /// to 1 and saves.
        /// </summary>
        public void QuitLevel(BrisaZoMainMenu.BrisaZoAction destination = BrisaZoMainMenu.BrisaZoAction.OpenBoardScreen, string sceneName = "MainMenu") {
            Debug.Log("QuitLevel");
            HipeController.Clear();
            LineController.ClearLine();

            _instance.updateUserListController.Destruct();

            _instance.PauseWindow.SetActive(false);
            _instance.Paused = false;
            _instance._cantTriggerPause = false;
            _instance.GameMessageTriggered = true;
            _instance.supplyController.Destruct();
            TwitchInteractionController.Instance.Destruct();

            if (!Instance.IsWorkshop && !Instance.IsWorkshopPlayMode && destination.Equals(BrisaZoMainMenu.BrisaZoAction.OpenTitleMenu)) {
                if (SaveGameController.Instance.GetSaveGameData().PlayedLevelNum == 13) {
                    SaveGameController.Instance.GetSaveGameData().CurrentLevelNum = 1;
                    SaveGameController.Instance.GetSaveGameData().PlayedLevelNum = 1;
                    SaveGameController.Instance.Save();
                }
            }

            ShadowNguiController.FadeIn(0.5f, () => {
                                                  _instance.PoliceArrestNpc = null;
                                                  _instance.IsWorkshopPlayMode = false;

                                                  // The player's inventory is emptied only outside the
                                                  // workshop, and only if a player NPC still exists.
                                                  if (!Instance.IsWorkshop && NpcController.GetPlayer() != null) {
                                                      NpcController.GetPlayer().GetInventory().Clear();
                                                  }


                                                  NpcController.DestroyAllNpc();

                                                  DamageController.DestroyAllWeaponInst();

                                                  TargetController.DestroyAllTarget();
                                                  UObjectsController.DestroyAllUObject();

                                                  NpcVehicleController.Instance.DestroyAllUObject();

                                                  TargetTweenController.Instance.ResetTargetTweenController();
                                                  PartyTimerController.DeleteTimer();

                                                  AudioController.Instance.ResetController();
                                                  AreaManager.Destruct();

                                                  // When a workshop level was being played, the cached
                                                  // level data is dropped so the next load does not
                                                  // reuse it.
                                                  if (_instance.playWorkshopLevel) {
                                                      LevelManager.LastLoadedData = null;
                                                  }

                                                  SpawnerController.Destruct();

                                                  if (destination == BrisaZoMainMenu.BrisaZoAction.OpenMap) {
                                                      BrisaZoMainMenu.brisaZoAction = destination;
                                                      SceneManager.LoadScene("WorldMapRes");
                                                  } else {
                                                      BrisaZoMainMenu.brisaZoAction = destination;
                                                      SceneManager.LoadScene("MainMenu");
                                                  }
                                              }, ShadowNguiController.LoaderImageE.Logo);
        }

        /// <summary>
        /// Clears the menu input context and resets audio before loading the cutscene scene with
        /// the CutsceneMenu action set.
        /// </summary>
        public void CutsceneFromMenu() {
            MenuInputManager.Instance.SetMenuContext(null);
            AudioController.Instance.ResetController();
            BrisaZoMainMenu.brisaZoAction = BrisaZoMainMenu.BrisaZoAction.CutsceneMenu;
            SceneManager.LoadScene("cutscene");
        }

        /// <summary>
        /// Has NPCs near the arrested NPC who are able to point do so at it. It uses a 200-unit
        /// radius and passes the other arguments to GetNearbyNpcList as they are. It then registers
        /// the restart-key check on every normal frame, and ReloadLevel removes that check again.
        /// Does nothing when no arrest target is set.
        /// </summary>
        public void PointEveryoneToKiller() {
            if (PoliceArrestNpc == null) {
                return;
            }

            List<NpcBase> npcList = NpcController.GetNearbyNpcList(PoliceArrestNpc, 200f, NpcStatusDataController.StatusE.CanPointToKiller, true, false, 512);

            foreach (NpcBase npc in npcList) {
                NpcController.PointFingerToKiller(npc, PoliceArrestNpc);
            }

            FrameCreator.AddNormal(ReadRawInputToRestart, 0f, false);
        }

        /// <summary>
        /// Removes handcuffs from every NPC, not only the arrested one, before dropping the arrest
        /// target.
        /// </summary>
        public void NullPoliceArrestNpc() {
            NpcController.GetNpcList().ForEach(e => e.StatusData.IsHandcuffs = false);
            Instance.PoliceArrestNpc = null;
        }

        /// <summary>
        /// A shorter teardown than DestructLevel: it also stops Twitch, but leaves the party timer,
        /// spawners, hype, line, body list and unused assets untouched.
        /// </summary>
        public void Destruct() {
            TwitchInteractionController.Instance.Destruct();
            NpcController.DestroyAllNpc();
            DamageController.DestroyAllWeaponInst();
            TargetController.DestroyAllTarget();
            UObjectsController.DestroyAllUObject();
            NpcVehicleController.Instance.DestroyAllUObject();
            TargetTweenController.Instance.ResetTargetTweenController();
            AudioController.Instance.ResetController();
            AreaManager.Destruct();
        }

        public void SetPoliceArrestNpc(NpcBase npc) {
            Instance.PoliceArrestNpc = npc;
        }

        /// <summary>
        /// Checked each frame once PointEveryoneToKiller registers it. R, Return or the pad's first
        /// action button reloads the level with the same seed. In workshop play mode the keys are
        /// ignored.
        /// </summary>
        private void ReadRawInputToRestart() {
            if (Instance.IsWorkshopPlayMode) {
                return;
            }

            if (Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Return) || (InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed)) {
                _instance.ReloadLevel(false);
            }
        }


        /// <summary>
        /// Not used anywhere in this class.
        /// </summary>
        public WorkshopController workshopController;
        public string workshopLevelPath = string.Empty;
        private ComboTableController comboTableController;

        /// <summary>
        /// Read from the save in Init outside the workshop. ReloadLevel writes it back to the save,
        /// and the level status checks in Init use it.
        /// </summary>
        public int currentLevelNum;
        /// <summary>
        /// When true, QuitLevel clears LevelManager.LastLoadedData before leaving.
        /// </summary>
        public bool playWorkshopLevel;

        /// <summary>
        /// Created once with the shared instance. Init starts it, and ReloadLevel and QuitLevel
        /// stop it.
        /// </summary>
        public UpdateUserListController updateUserListController = new UpdateUserListController();
    }
}
