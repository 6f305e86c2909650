/*
 * Keeps the game's player data and the Dialogue System's Lua state in step, and adds the
 * variables, locations and actors the dialogs need to a dialogue database. At startup,
 * InitDataBasePath pushes cash, level, fans and unlocked themes, rooms and persons into Lua. It
 * then copies each quest's state from the player data and reads Lua back through SyncPlayerData.
 * SyncPlayerData pulls Lua values into PlayerDataController, either as direct changes or, in
 * reward mode, as quest rewards, and then saves and checks for game over. Separately, UpdateData
 * has PartyData.Load call CreateTemplate, which adds only the missing entries to the assigned
 * DialogueDatabase and resyncs it.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;
using EClientGameState = Assets.Scripts.Controllers.Game.AchievementController.StatsAndAchievements.EClientGameState;

namespace Assets.Dialogue_System.TestDialogs
{
    /// <summary>
    /// The static members work on the global Lua state and player data, so they can be called
    /// without an instance. The instance members need DataBase assigned and only edit that database
    /// asset.
    /// </summary>
    public class DataBaseSyncController : MonoBehaviour
    {
        public DialogueDatabase DataBase;
        /// <summary>
        /// Holds the object returned by PartyData.Load, which CreateTemplate destroys once the
        /// database has been filled in.
        /// </summary>
        private GameObject _loadedObj;
        private Template _templateData;
        /// <summary>
        /// Running ids handed to newly created locations and variables. Both are bumped once per
        /// check, whether or not an entry gets created.
        /// </summary>
        private int _locationIdCount;
        private int _varIdCount;

        private readonly DialogueLocalizationData _localizationData = new DialogueLocalizationData();
        /// <summary>
        /// These static flags make each tutorial analytics event in CheckQuest1Info fire at most
        /// once per run. Destruct does not reset them.
        /// </summary>
        private static bool _questStart;
        private static bool _acceptInfo;
        private static bool _endInfo;
        private static bool _acceptQuest;
        /// <summary>
        /// Guards InitDataBasePath so the startup sync runs once until Destruct clears it.
        /// </summary>
        private static bool _isInit;

        private NGUIDialogueUI _nguiDialogUi;

        public static DialogueSystemController DialogSysController;

        /// <summary>
        /// Does nothing but log when no database is assigned. Otherwise the template creation runs
        /// as the Load callback, because the party data must be available before fields can be made
        /// from it.
        /// </summary>
        public void UpdateData()
        {
            if (DataBase != null)
            {
                _loadedObj = PartyData.Load(CreateTemplate);
            }
            else
            {
                Debug.Log("No Data Base Assigned");
            }
        }

        /// <summary>
        /// The order of steps matters. Lua has to hold the current player values before
        /// SyncPlayerData reads them back, or the computed deltas would change the player's cash
        /// and fans.
        /// </summary>
        public static void InitDataBasePath()
        {
            if (_isInit)
            {
                return;
            }
            _isInit = true;
            // Sets the static controller that GetValidConverstaionsCount reads. This throws if no
            // GameObject named "Dialogue Manager" exists in the scene.
            DialogSysController = GameObject.Find("Dialogue Manager").GetComponent<DialogueSystemController>();
            UpdateSavedVariables();
            SyncQuestData();
            SyncPlayerData();
        }

        /// <summary>
        /// Player data to Lua only. Each theme, room and person becomes a boolean location field,
        /// keyed by its face or name, that is true when the player has unlocked it.
        /// </summary>
        public static void UpdateSavedVariables()
        {
            DialogueLua.SetVariable("CashCnt", PlayerDataController.GetPlayerData().GetCash());
            DialogueLua.SetVariable("Level", PlayerDataController.GetPlayerData().GetLevel());
            DialogueLua.SetVariable("DaysCountBeforeQuest", PlayerDataController.GetPlayerData().DayCountBeforeQuest);
            DialogueLua.SetVariable("MarenaAcept", PlayerDataController.GetPlayerData().MarenaAcept);
            // Builds one variable per PeopleGradeE value by concatenating the enum name, for
            // example "FansRed". CreateVariables and the sync methods use the same names.
            foreach (var e in Enum.GetValues(typeof(PeopleGradeE)))
            {
                    DialogueLua.SetVariable("Fans"+e, PlayerDataController.GetPlayerData().GetFansCnt((PeopleGradeE)e));
            }
            var themes = PlayerDataController.GetPlayerData().GetAvailThemes();
            var dataPartyTheme = PartyData.GetThemesDataDic();
            foreach (var id in dataPartyTheme.Keys)
            {
                DialogueLua.SetLocationField("Theme", PartyData.GetThemeData(id).face, themes.Contains(id));
            }
            var rooms = PlayerDataController.GetPlayerData().GetAvailRoom();
            var dataPartyRooms = PartyData.GetRoomsData();
            foreach (var room in dataPartyRooms)
            {
                DialogueLua.SetLocationField("Room", PartyData.GetRoomData(room.id).name, rooms.Contains(room.id));
            }
            var person = PlayerDataController.GetPlayerData().GetAvailPerson();
            var dataPartyPerson = PartyData.GetPersonDataDic();
            foreach (var id in dataPartyPerson.Keys)
            {
                DialogueLua.SetLocationField("Person", PartyData.GetPersonData(id).name, person.Contains(id));
            }
        }

        /// <summary>
        /// The rewards flag chooses how Lua changes reach the player. False applies them directly
        /// through SyncData. True routes gains through QuestContoller rewards through SyncRewards.
        /// In both cases the player data is then refreshed and saved, and the end-game flag is
        /// checked.
        /// </summary>
        public static void SyncPlayerData(bool rewards = false)
        {
            if (rewards)
            {
                SyncRewards();
            }
            else
            {
                SyncData();
            }

            PlayerDataController.RefreshQuestData();
            PlayerDataController.SavePlayerData();
            CheckEndGameAccept();
        }
        /// <summary>
        /// Opens the game-over window whenever the Lua variable EndGameAccept is true. The variable
        /// is not cleared here, so every later sync opens it again.
        /// </summary>
        public static void CheckEndGameAccept()
        {
            if (DialogueLua.GetVariable("EndGameAccept").AsBool)
            {
                WindowsController.Instance.GameOverWindow.TweenGameOverWindow(true,true);
            }
        }

        /// <summary>
        /// Lets a later InitDataBasePath run the full startup sync again, and detaches all Dialogue
        /// Manager observers.
        /// </summary>
        public static void Destruct()
        {
            _isInit = false;
            DialogueManager.RemoveAllObservers();
        }

        #region Private Methods

        /// <summary>
        /// Lua is the source of truth for cash, fans and the accept value. Cash and fans are
        /// applied as the difference from the current player value. For example, Lua CashCnt 150
        /// against player cash 100 gives ChangeCashCnt(50). Equal values make no call.
        /// </summary>
        private static void SyncData()
        {
            int deltaCnt;
            var cashCnt = DialogueLua.GetVariable("CashCnt").AsInt;
            deltaCnt = cashCnt - PlayerDataController.GetCashCnt();
            if (deltaCnt != 0)
            {
                PlayerDataController.ChangeCashCnt(deltaCnt);
            }
            // Unlike cash, this is passed as the absolute Lua value rather than a delta.
            var marena = DialogueLua.GetVariable("MarenaAcept");
            PlayerDataController.ChangeMarenaAcept(marena.AsInt);
            foreach (var e in Enum.GetValues(typeof(PeopleGradeE)))
            {
                var fansCnt = DialogueLua.GetVariable("Fans" + e);
                deltaCnt = fansCnt.AsInt - PlayerDataController.GetPlayerData().GetFansCnt((PeopleGradeE)e);
                if (deltaCnt != 0)
                {
                    PlayerDataController.ChangeFansCnt((PeopleGradeE)e, deltaCnt);
                }
            }

            // Works as a one-shot mailbox. The dialog writes an achievement key, and it is handled
            // and then cleared so the next sync does not process it again.
            var achievementToProcess = DialogueLua.GetVariable("AchievementToProcess").AsString;
            if (!string.IsNullOrEmpty(achievementToProcess))
            {
                AchievementController.Instance.ProcessAchievement(achievementToProcess);
                DialogueLua.SetVariable("AchievementToProcess", string.Empty);
            }
            
            // These three calls go the other way. They push the player's unlocked themes, rooms
            // and persons back into Lua, so dialog changes to those location fields are
            // overwritten rather than read.
            SyncThemes();
            SyncRooms();
            SyncPersons();
            SyncFirstQuest();

        }
        /// <summary>
        /// Copies the four tutorial step strings from Lua into the player data. CheckQuest1Info
        /// then may clear the player-data copy once the matching analytics event has been sent.
        /// </summary>
        private static void SyncFirstQuest()
        {
            var startQuest = DialogueLua.GetVariable("StartQuest");
            PlayerDataController.ChangeStartQuest(startQuest.AsString);

            var acceptInfo = DialogueLua.GetVariable("AcceptInfo");
            PlayerDataController.ChangeAcceptInfo(acceptInfo.AsString);

            var endInfo = DialogueLua.GetVariable("EndInfo");
            PlayerDataController.ChangeEndInfo(endInfo.AsString);

            var acceptQuest = DialogueLua.GetVariable("AcceptQuest");
            PlayerDataController.ChangeAcceptQuest(acceptQuest.AsString);

            CheckQuest1Info();
        }

        /// <summary>
        /// Same delta rule as SyncData, but only losses are applied at once. Gains become pending
        /// quest rewards. For example, Lua FansRed 12 against player 10 adds a "FansRed" reward of
        /// 2. Lua 7 against 10 calls ChangeFansCnt with -3.
        /// </summary>
        private static void SyncRewards()
        {
            int deltaCnt;
            var cashCnt = DialogueLua.GetVariable("CashCnt");
            deltaCnt = cashCnt.AsInt - PlayerDataController.GetCashCnt();
            if (deltaCnt > 0)
            {
                QuestContoller.Instance.AddReward("CashCnt", deltaCnt, string.Empty);
            }
            if (deltaCnt < 0)
            {
                PlayerDataController.ChangeCashCnt(deltaCnt);
            }
            foreach (var e in Enum.GetValues(typeof(PeopleGradeE)))
            {
                var fansCnt = DialogueLua.GetVariable("Fans" + e);
                deltaCnt = fansCnt.AsInt - PlayerDataController.GetPlayerData().GetFansCnt((PeopleGradeE)e);
                if (deltaCnt > 0)
                {
                    QuestContoller.Instance.AddReward("Fans" + e, deltaCnt, string.Empty);
                }
                if (deltaCnt < 0)
                {
                     PlayerDataController.ChangeFansCnt((PeopleGradeE)e, deltaCnt);
                }
            }
            // These *ToOpenID variables hold an id to unlock rather than a count. Any nonzero
            // value becomes a reward and is reset to 0, so it is granted once.
            var personToOpen = DialogueLua.GetVariable("PersonToOpenID");
            deltaCnt = personToOpen.AsInt;
            if (deltaCnt != 0)
            {
                QuestContoller.Instance.AddReward("PersonToOpen", deltaCnt, string.Empty);
                DialogueLua.SetVariable("PersonToOpenID", 0);
            }
            var themeToOpen = DialogueLua.GetVariable("ThemeToOpenID");
            deltaCnt = themeToOpen.AsInt;
            if (deltaCnt != 0)
            {
                QuestContoller.Instance.AddReward("ThemeToOpen", deltaCnt, string.Empty);
                DialogueLua.SetVariable("ThemeToOpenID", 0);
            }
            var roomToOpen = DialogueLua.GetVariable("RoomToOpenID");
            deltaCnt = roomToOpen.AsInt;
            if (deltaCnt != 0)
            {
                QuestContoller.Instance.AddReward("RoomToOpen", deltaCnt, string.Empty);
                DialogueLua.SetVariable("RoomToOpenID", 0);
            }
            // From here, the counters and flags are copied as absolute values, overwriting the
            // player data with whatever Lua holds.
            var val = DialogueLua.GetVariable("PrisQuestsDone");
            PlayerDataController.ChangePrisCounter(val.AsInt);
            val = DialogueLua.GetVariable("KeyfQuestsDone");
            PlayerDataController.ChangeKeyfCounter(val.AsInt);
            val = DialogueLua.GetVariable("MarenaQuestsDone");
            PlayerDataController.ChangeMarenaCounter(val.AsInt);
            val = DialogueLua.GetVariable("QuintenQuestsDone");
            PlayerDataController.ChangeQuintenCounter(val.AsInt);
            val = DialogueLua.GetVariable("DaysCountBeforeQuest");
            PlayerDataController.ChangeDaysCountBeforeQuest(val.AsInt);
            val = DialogueLua.GetVariable("HalfPriceBar");
            PlayerDataController.ChangeHalfPriceBar(val.AsInt);

            val = DialogueLua.GetVariable("WorstParty");
            PlayerDataController.ChangeWorstParty(val.AsBool);
             val = DialogueLua.GetVariable("MostExpences");
             PlayerDataController.ChangeMostExpences(val.AsBool);
             val = DialogueLua.GetVariable("MostProfit");
             PlayerDataController.ChangeMostProfit(val.AsBool);
             val = DialogueLua.GetVariable("MostLikes");
             PlayerDataController.ChangeMostLikes(val.AsBool);
             PlayerDataController.ChangeMarenaAcept(DialogueLua.GetVariable("MarenaAcept").AsInt);
            CheckAchievements();
        }
        /// <summary>
        /// Each step fires only when the Lua string equals its exact marker and its static flag is
        /// still unset. After firing, the flag blocks repeats even though the Lua variable keeps
        /// its value.
        /// </summary>
        private static void CheckQuest1Info()
        {
            var startQ = DialogueLua.GetVariable("StartQuest");
            if (startQ.AsString == "Start" && !_questStart)
            {
                AnalyticsController.AddCategoryEvent("Tutorial", "TutorialQuest1", "Start");
                _questStart = true;
                PlayerDataController.GetPlayerData().SetStartQuest(string.Empty);
            }
            var acceptInfo = DialogueLua.GetVariable("AcceptInfo");
            if (acceptInfo.AsString == "AcceptInfo" && !_acceptInfo)
            {
                AnalyticsController.AddCategoryEvent("Tutorial", "TutorialQuest1", "AcceptInfo");
                _acceptInfo = true;
                PlayerDataController.GetPlayerData().SetAcceptInfo(string.Empty);
            }
            var endInfo = DialogueLua.GetVariable("EndInfo");
            if (endInfo.AsString == "EndInfo" && !_endInfo)
            {
                AnalyticsController.AddCategoryEvent("Tutorial", "TutorialQuest1", "EndInfo");
                _endInfo = true;
                PlayerDataController.GetPlayerData().SetEndInfo(string.Empty);
            }
            var acceptQ = DialogueLua.GetVariable("AcceptQuest");
            if (acceptQ.AsString == "AcceptQuest" && !_acceptQuest)
            {
                AnalyticsController.AddCategoryEvent("Tutorial", "TutorialQuest1", "AcceptQuest");
                _acceptQuest = true;
                PlayerDataController.GetPlayerData().SetAcceptQuest(string.Empty);
            }
        }

        /// <summary>
        /// Called only from the reward path. Counters are checked against fixed thresholds, for
        /// example QuintenQuestsFail at 4 or more, and ProcessAchievement runs on every sync while
        /// the condition holds.
        /// </summary>
        private static void CheckAchievements()
        {
            var val = DialogueLua.GetVariable("QuintenQuestsFail");
            if (val.AsInt >= 4)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.QuintenFailed);
            }
            val = DialogueLua.GetVariable("MeredithQuestsDone");
            if (val.AsInt >= 2)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.MeredithSuccess);
            }
            val = DialogueLua.GetVariable("WorstParty");
            if (val.AsBool)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.TopDisapoint);
            }
            val = DialogueLua.GetVariable("MostExpences");
            if (val.AsBool)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.TopCost);
            }
            val = DialogueLua.GetVariable("MostProfit");
            if (val.AsBool)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.TopProfit);
            }
            val = DialogueLua.GetVariable("MostLikes");
            if (val.AsBool)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.TopLike);
            }
            val = DialogueLua.GetVariable("KeyfQuestFailed");
            if (val.AsInt >= 2)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.KeyfQuestFailed);
            }
            val = DialogueLua.GetVariable("ScottTylerQuestsDone");
            if (val.AsInt >= 6)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.TylerSuccess);
            }
            val = DialogueLua.GetVariable("SetQuestsDone");
            if (val.AsInt >= 6)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.SethSuccess);
            }
            val = DialogueLua.GetVariable("RosesQuestsDone");
            if (val.AsInt >= 3)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.RosesSuccess);
            }
            val = DialogueLua.GetVariable("GigasethSuccess");
            if (val.AsInt >= 1)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.GigasethSuccess);
            }
            val = DialogueLua.GetVariable("SethFinalSuccess");
            if (val.AsInt >= 1)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.SethFinal);
            }
            val = DialogueLua.GetVariable("MarenaFinalSuccess");
            if (val.AsInt >= 1)
            {
                AchievementController.Instance.ProcessAchievement(EClientGameState.MarenaFinal);
            }
            // The *UniqueQuest variables are one-shot slots. A non-empty string is passed to the
            // achievement controller, then the slot is emptied so the same quest is not added
            // again on the next sync.
            string vString;
            val = DialogueLua.GetVariable("ArcusUniqueQuest");
            vString = val.AsString;
            if (!string.IsNullOrEmpty(vString))
            {
                AchievementController.Instance.AddArcusUniqueQuest(vString);
                DialogueLua.SetVariable("ArcusUniqueQuest", string.Empty);
            }
            val = DialogueLua.GetVariable("KeyfUniqueQuest");
            vString = val.AsString;
            if (!string.IsNullOrEmpty(vString))
            {
                AchievementController.Instance.AddKeyfUniqueQuest(vString);
                DialogueLua.SetVariable("KeyfUniqueQuest", string.Empty);
            }
            val = DialogueLua.GetVariable("MarenaUniqueQuest");
            vString = val.AsString;
            if (!string.IsNullOrEmpty(vString))
            {
                AchievementController.Instance.AddMarenaUniqueQuest(vString);
                DialogueLua.SetVariable("MarenaUniqueQuest", string.Empty);
            }
            val = DialogueLua.GetVariable("PrisUniqueQuest");
            vString = val.AsString;
            if (!string.IsNullOrEmpty(vString))
            {
                AchievementController.Instance.AddPrisUniqueQuest(vString);
                DialogueLua.SetVariable("PrisUniqueQuest", string.Empty);
            }
            vString = DialogueLua.GetVariable("MarenaSethUniqueQuest").AsString;
            if (!string.IsNullOrEmpty(vString))
            {
                AchievementController.Instance.AddMarenaSethUniqueQuest(vString);
                DialogueLua.SetVariable("MarenaSethUniqueQuest", string.Empty);
            }
        }

        /// <summary>
        /// Writes a location field only when its Lua boolean differs from the player's unlock
        /// state, so unchanged entries are left alone.
        /// </summary>
        private static void SyncThemes()
        {
            var themes = PlayerDataController.GetPlayerData().GetAvailThemes();
            var dataPartyTheme = PartyData.GetThemesDataDic();
            foreach (var id in dataPartyTheme.Keys)
            {
                if (DialogueLua.GetLocationField("Theme", PartyData.GetThemeData(id).face).AsBool != themes.Contains(id))
                {
                    DialogueLua.SetLocationField("Theme", PartyData.GetThemeData(id).face, themes.Contains(id));
                }
            }
        }
        private static void SyncRooms()
        {
            var rooms = PlayerDataController.GetPlayerData().GetAvailRoom();
            var dataPartyRooms = PartyData.GetRoomsData();
            foreach (var room in dataPartyRooms)
            {
                // Rooms are keyed by their name here, while themes are keyed by their face field.
                if (DialogueLua.GetLocationField("Room", PartyData.GetRoomData(room.id).name).AsBool != rooms.Contains(room.id))
                {
                    DialogueLua.SetLocationField("Room", PartyData.GetRoomData(room.id).name, rooms.Contains(room.id));
                }
            }
        }
        private static void SyncPersons()
        {
            var person = PlayerDataController.GetPlayerData().GetAvailPerson();
            var dataPartyPerson = PartyData.GetPersonDataDic();
            foreach (var id in dataPartyPerson.Keys)
            {
                if (DialogueLua.GetLocationField("Person", PartyData.GetPersonData(id).name).AsBool != person.Contains(id))
                {
                    DialogueLua.SetLocationField("Person", PartyData.GetPersonData(id).name, person.Contains(id));
                }
            }
        }

        #endregion

        #region CreateTemplate methods

        /// <summary>
        /// Order matters. Locations, actors and variables must be in DataBase before SyncVariables
        /// and SyncLocations copy them. Resetting _varIdCount makes the next run hand out the same
        /// ids in the same order.
        /// </summary>
        private void CreateTemplate()
        {
            _templateData = new Template();
            //create theme data 
            CreateThemeData();
            //create person data
            CreatePersonData();
            //create actor data
            CreateActorData();
            //create variables
            CreateVariables();
            // create rooms data
            CreateRoomsData();
            _varIdCount = 0;
            //sync
            DataBase.SyncVariables();
            DataBase.SyncLocations();
            DestroyImmediate(_loadedObj);
        }
        
        /// <summary>
        /// Each call adds the variable only if the database lacks one with that name, so values
        /// already edited in the database are kept. Ids follow call order, so "CashCnt", the fifth
        /// call, gets id 5 if created.
        /// </summary>
        private void CreateVariables()
        {
            CheckAndCreateVar("CurrentYear", "0", FieldType.Number);
            CheckAndCreateVar("CurrentMonth", "0", FieldType.Number);
            CheckAndCreateVar("CurrentDay", "0", FieldType.Number);
            CheckAndCreateVar("LikesCnt", "0", FieldType.Number);
            CheckAndCreateVar("CashCnt", "0", FieldType.Number);
            CheckAndCreateVar("Level", "0", FieldType.Number);
            CheckAndCreateVar("AllFansCnt", "0", FieldType.Number);
            CheckAndCreateVar("XP", "0", FieldType.Number);
            CheckAndCreateVar("Fans" + PeopleGradeE.Blue, "0", FieldType.Number);
            CheckAndCreateVar("Fans" + PeopleGradeE.Common, "0", FieldType.Number);
            CheckAndCreateVar("Fans" + PeopleGradeE.Red, "0", FieldType.Number);
            CheckAndCreateVar("Fans" + PeopleGradeE.Velvet, "0", FieldType.Number);
            CheckAndCreateVar("Fans" + PeopleGradeE.Yellow, "0", FieldType.Number);
            CheckAndCreateVar("BoxingSuccess", "false", FieldType.Boolean);
            CheckAndCreateVar("BeerOnParty", "false", FieldType.Boolean);
            CheckAndCreateVar("TriggerAction", string.Empty, FieldType.Text);

            CheckAndCreateVar("OutHater", "0", FieldType.Number);

            CheckAndCreateVar("Themes" + PeopleGradeE.Blue, "0", FieldType.Number);
            CheckAndCreateVar("Themes" + PeopleGradeE.Common, "0", FieldType.Number);
            CheckAndCreateVar("Themes" + PeopleGradeE.Red, "0", FieldType.Number);
            CheckAndCreateVar("Themes" + PeopleGradeE.Velvet, "0", FieldType.Number);
            CheckAndCreateVar("Themes" + PeopleGradeE.Yellow, "0", FieldType.Number);
            CheckAndCreateVar("Rooms" + PeopleGradeE.Blue, "0", FieldType.Number);
            CheckAndCreateVar("Rooms" + PeopleGradeE.Common, "0", FieldType.Number);
            CheckAndCreateVar("Rooms" + PeopleGradeE.Red, "0", FieldType.Number);
            CheckAndCreateVar("Rooms" + PeopleGradeE.Velvet, "0", FieldType.Number);
            CheckAndCreateVar("Rooms" + PeopleGradeE.Yellow, "0", FieldType.Number);

            CheckAndCreateVar("PersonToOpenID", "0", FieldType.Number);
            CheckAndCreateVar("ThemeToOpenID", "0", FieldType.Number);
            CheckAndCreateVar("RoomToOpenID", "0", FieldType.Number);
            CheckAndCreateVar("PrisQuestsDone", "0", FieldType.Number);
            CheckAndCreateVar("KeyfQuestsDone", "0", FieldType.Number);
            CheckAndCreateVar("MarenaQuestsDone", "0", FieldType.Number);
            CheckAndCreateVar("QuintenQuestsDone", "0", FieldType.Number);
            CheckAndCreateVar("DaysCountBeforeQuest", "0", FieldType.Number);
            CheckAndCreateVar("HalfPriceBar", "0", FieldType.Number);
            CheckAndCreateVar("StartQuest", "0", FieldType.Text);
            CheckAndCreateVar("AcceptInfo", "0", FieldType.Text);
            CheckAndCreateVar("EndInfo", "0", FieldType.Text);
            CheckAndCreateVar("AcceptQuest", "0", FieldType.Text);
            CheckAndCreateVar("RandomReward", "0", FieldType.Number);
        }
        /// <summary>
        /// Counts the conversations in the controller's initial database whose first entry's
        /// conditions evaluate true in Lua. This needs InitDataBasePath to have set
        /// DialogSysController.
        /// </summary>
        public static int GetValidConverstaionsCount()
        {
            var list = DialogSysController.initialDatabase.conversations;
            return list.Count(e => Lua.IsTrue(e.GetFirstDialogueEntry().conditionsString));
        }
        /// <summary>
        /// Adds one boolean field, defaulting to false, per theme face to the themes location.
        /// Fields that already exist keep their values.
        /// </summary>
        private void CreateThemeData()
        {
            var loc = CheckAndCreateLocation(PartyData.themesFileName);
            var themesData = PartyData.GetThemesDataDic();
            foreach (var theme in themesData)
            {
                if (!loc.FieldExists(theme.Value.face))
                {
                    loc.fields.Add(new Field(theme.Value.face, "false", FieldType.Boolean));
                }
            }
        }
        /// <summary>
        /// Copies each quest's stored state from the player data into the Dialogue System. It walks
        /// the quests grouped by each QuestState value, so every quest known to QuestLog is
        /// visited.
        /// </summary>
        public static  void SyncQuestData()
        {
            foreach (QuestState qs in Enum.GetValues(typeof(QuestState)))
            {
                var quests = QuestLog.GetAllQuests(qs);
                foreach (var q in quests)
                {
                    QuestLog.SetQuestState(q,PlayerDataController.GetPlayerData().GetQuestState(q));
                }
            }

        }

        /// <summary>
        /// Same pattern as CreateThemeData, keyed by person name in the person location.
        /// </summary>
        private void CreatePersonData()
        {
            var loc = CheckAndCreateLocation(PartyData.personFileName);
            var personData = PartyData.GetPersonDataDic();
            foreach (var person in personData)
            {
                if (!loc.FieldExists(person.Value.name))
                {
                    loc.fields.Add(new Field(person.Value.name, "false", FieldType.Boolean));
                }
            }
        }
        private void CreateRoomsData()
        {
            var loc = CheckAndCreateLocation(PartyData.roomsFileName);
            var roomsData = PartyData.GetRoomsData();
            foreach (var room in roomsData)
            {
                if (!loc.FieldExists(room.name))
                {
                    loc.fields.Add(new Field(room.name, "false", FieldType.Boolean));
                }
            }
        }
        /// <summary>
        /// Makes sure every dialog NPC from PartyData has an actor in the database and matching
        /// runtime Lua fields.
        /// </summary>
        private void CreateActorData()
        {
            var dialogNpcData = PartyData.GetDialogNpcDataDic();
            foreach (var npc in dialogNpcData)
            {
                CheckAndCreateActor(npc.Value);
            }
        }
        /// <summary>
        /// Looks up the actor by name, not by id, so a name already in the database is reused even
        /// when its id differs. A new actor is flagged as the player only when the name is exactly
        /// "Player".
        /// </summary>
        private void CheckAndCreateActor(DialogNpcData newNpc)
        {
            Actor act = null;
            act = DataBase.GetActor(newNpc.name);
            if (act == null)
            {
                act = _templateData.CreateActor(newNpc.id, newNpc.name, newNpc.name == "Player");
                act.fields.Add(new Field("faction", newNpc.faction.ToString(), FieldType.Text));
                act.fields.Add(new Field("face", newNpc.face, FieldType.Text));
                DataBase.actors.Add(act);
            }
            // Covers actors that existed before these fields were introduced. For a new actor,
            // both fields were just added, so these checks are false.
            if (!act.FieldExists("faction"))
            {
                act.fields.Add(new Field("faction", newNpc.faction.ToString(), FieldType.Text));
            }
            if (!act.FieldExists("face"))
            {
                act.fields.Add(new Field("face", newNpc.face, FieldType.Text));
            }
            // The runtime Lua actor table is always updated with id, face and faction from
            // PartyData, even when the database actor already held other values.
            DialogueLua.SetActorField(newNpc.name, "id", newNpc.id);
            DialogueLua.SetActorField(newNpc.name, "face", newNpc.face);
            DialogueLua.SetActorField(newNpc.name, "faction", newNpc.faction);
        }
        /// <summary>
        /// Returns the value of the first field whose title matches exactly, compared
        /// case-sensitively, or "N/A" when there is none.
        /// </summary>
        public static string TryGetConvFieldValue(Conversation entry, string fieldName)
        {
            var result = "N/A";
            var f = entry.fields.FirstOrDefault(e => e.title == fieldName);
            if (f != null)
            {
                result = f.value;
            }
            return result;
        }
        public static string TryGetDiagFieldValue(DialogueEntry entry, string fieldName)
        {
            var result = "N/A";
            var f = entry.fields.FirstOrDefault(e => e.title == fieldName);
            if (f != null)
            {
                result = f.value;
            }
            return result;
        }
        /// <summary>
        /// Looks up or creates the location by name and forces its Name to match. It returns null
        /// when DataBase already has a variable with that name. The id counter still advances in
        /// every case.
        /// </summary>
        private Location CheckAndCreateLocation(string nameField)
        {
            _locationIdCount++;
            Location loc = null;
            if (DataBase.GetVariable(nameField) == null)
            {
                loc = DataBase.GetLocation(nameField);
                if (loc == null)
                {
                    loc = _templateData.CreateLocation(_locationIdCount, nameField);
                    DataBase.locations.Add(loc);
                }
                loc.Name = nameField;
            }

            return loc;
        }
        /// <summary>
        /// Creates the variable with the next id, the default value and the type only when no
        /// variable of that name exists. An existing variable is left untouched, type included.
        /// </summary>
        private void CheckAndCreateVar(string nameField, string value, FieldType fieldType)
        {
            _varIdCount++;
            if (DataBase.GetVariable(nameField) == null)
            {
                var varr = _templateData.CreateVariable(_varIdCount, nameField, value);
                varr.Type = fieldType;
                DataBase.variables.Add(varr);
            }
        }
        #endregion
    }
}
