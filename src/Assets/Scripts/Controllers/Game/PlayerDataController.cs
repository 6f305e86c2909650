/*
 * Keeps one process-wide PlayerData object for the active save slot and exposes static getters and
 * mutators over it. Cash and fan changes also feed quest progress counters and refresh the HUD.
 * Loading deserializes a binary file from Application.persistentDataPath; when there is no file,
 * or reading fails, it builds a new-game state through LoadDefaultData and saves it at once.
 * Saving writes a temporary file first and then swaps it in for the slot file. File names come
 * from _data.SlotId, so NewGame and Load must leave the right SlotId in _data before Save runs,
 * and LoadPlayerData loads only once until Unload clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game.AchievementController;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core;
using Assets.Scripts.Workshop;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Eagerly created singleton: the static methods and the Instance property all work on the same
    /// _instance and its _data.
    /// </summary>
    public class PlayerDataController
    {
        /// <summary>
        /// Test settings component, resolved lazily by GetTestData. Its Imba, UseTestData, CashCnt,
        /// FansCnt, FansList and date feed the new-game defaults and the starting unlocks.
        /// </summary>
        private PartyTesterMono _testMono;

        private static PlayerDataController _instance = new PlayerDataController();
        /// <summary>
        /// Set by LoadPlayerData after a load and cleared only by Unload, so later LoadPlayerData
        /// calls are ignored until then.
        /// </summary>
        private bool _isLoaded;

        public static PlayerDataController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Replaced wholesale by NewGame and Load. A reference taken earlier through GetPlayerData
        /// still points to the object that was replaced.
        /// </summary>
        private PlayerData _data = new PlayerData();
        /// <summary>
        /// Relative slot file names such as "/playerdata_slot_2.gd", filled only by
        /// CheckAvailableSaveFiles.
        /// </summary>
        private List<string> availableSaveFiles = new List<string>();

        /// <summary>
        /// Writes the player data and then the item data. PlayerItemDataController keeps its own
        /// storage.
        /// </summary>
        public static void SavePlayerData()
        {
            _instance.Save();
            PlayerItemDataController.Save();
        }

        /// <summary>
        /// SlotId is read only after Load, so item data follows whatever PlayerData object Load
        /// left in _data: deserialized, or new if the file was missing or unreadable.
        /// </summary>
        public static void LoadPlayerData(string filename)
        {
            if (_instance._isLoaded) return;
            _instance.Load(filename);
            _instance._isLoaded = true;
            PlayerItemDataController.Load(_instance._data.SlotId);
        }

        public void Init()
        {
        }

        /// <summary>
        /// Rescans the slot files so that IsExistAnySave and GetAvailableSaveFiles reflect what is
        /// on disk.
        /// </summary>
        public void Ensure()
        {
            CheckAvailableSaveFiles();
        }


        /// <summary>
        /// Clears only the load flag. _data stays in memory until the next Load or NewGame replaces
        /// it.
        /// </summary>
        public void Unload()
        {
            _isLoaded = false;
        }

        public static PartyTesterMono GetTestData()
        {
            if (_instance._testMono == null)
                LoadTestData();
            return _instance._testMono;
        }

        /// <summary>
        /// True when any earlier party has both this theme and this room. The enum values are
        /// compared as ints.
        /// </summary>
        public static bool IsPartyResearched(int themeId, int roomId)
        {
            return _instance._data.GetPrevParties().Any(e => (int) e.ThemeType == themeId && (int) e.RoomType == roomId);
        }

        /// <summary>
        /// Checks only the most recent earlier party. The Count test short-circuits, so an empty
        /// history returns false and Last() is never called on it.
        /// </summary>
        public static bool IsPrevThemeType(ThemeSelectionWindow.ThemeTypeE type)
        {
            return _instance._data.GetPrevParties().Count > 0 &&
                   _instance._data.GetPrevParties().Last().ThemeType == type;
        }

        /// <summary>
        /// Reuses an already instantiated tester found by its "(Clone)" object name, and loads the
        /// resource prefab only when none exists in the scene.
        /// </summary>
        private static void LoadTestData()
        {
            var partyTesterGO = GameObject.Find("PartyDataTester(Clone)");
            if (partyTesterGO == null)
                partyTesterGO = Assets.Scripts.Core.GameObjectManager.GOManager.LoadFromResources("PartyData/PartyDataTester");
            _instance._testMono = partyTesterGO.GetComponent<PartyTesterMono>();
        }

        /// <summary>
        /// Builds the new-game state on the current _data. LoadTestData runs first because the
        /// date, the fan list and the test cash all read _testMono.
        /// </summary>
        private static void LoadDefaultData()
        {
            LoadTestData();
            _instance._data.SetNewRoom();
            _instance._data.SetNewTheme();
            _instance._data.SetNewPerson();
            _instance._data.SetPlayerDateTime(_instance._testMono.GetDateTime().Year,
                _instance._testMono.GetDateTime().Month, _instance._testMono.GetDateTime().Day);
            _instance._data.AddFans(_instance._testMono.FansList);
            // Test cash goes through ChangeCashCnt, so a negative CashCnt clamps the cash at zero
            // instead of making it negative.
            if (_instance._testMono.UseTestData)
                ChangeCashCnt(_instance._testMono.CashCnt);
            // Unlocks the starting themes, then persons, then rooms. The ids of everything now
            // available are marked as visited, so the starting content begins in the visited
            // state.
            StartOpenTheme(92);
            StartOpenPerson();
            StartOpenRoom();
            _instance._data.SetVisitNewRoom(_instance._data.GetAvailRoom(), true);
            _instance._data.SetVisitNewTheme(_instance._data.GetAvailThemes(), true);
            _instance._data.SetVisitNewPerson(_instance._data.GetAvailPerson(), true);
            // Fans are added straight to PlayerData, which skips the quest counters and the HUD.
            // Worked example with FansCnt 5: Common gets 55, Blue 15, and Yellow, Red and Velvet
            // get 5 each.
            _instance._data.GetSavedInflectors().Clear();
            var fansCnt = GetTestData().FansCnt;
            GetPlayerData().AddFans(PeopleGradeE.Common, 50 + fansCnt);
            GetPlayerData().AddFans(PeopleGradeE.Blue, 10 + fansCnt);
            GetPlayerData().AddFans(PeopleGradeE.Yellow, fansCnt);
            GetPlayerData().AddFans(PeopleGradeE.Red, fansCnt);
            GetPlayerData().AddFans(PeopleGradeE.Velvet, fansCnt);

            PartyData.GetRoomsData().ForEach(e =>
            {
                GetPlayerData();
            });

            // Quest counters and quest text fields are set back to zero or empty for the new game.
            GetPlayerData().SetPrisCounter(0);
            GetPlayerData().SetKeyfCounter(0);
            GetPlayerData().SetMarenaCounter(0);
            GetPlayerData().SetQuintenCounter(0);
            GetPlayerData().SetDaysCountBeforeQuest(0);
            GetPlayerData().SetMoneyCountQuest(0);
            GetPlayerData().SetFansCountQuest(0);
            GetPlayerData().SetHalfPriceBar(0);
            GetPlayerData().SetHideGreatCoyenCounter(false);
            GetPlayerData().SetStartQuest(string.Empty);
            GetPlayerData().SetAcceptInfo(string.Empty);
            GetPlayerData().SetEndInfo(string.Empty);
            GetPlayerData().SetAcceptQuest(string.Empty);
            ClearRewardsForNewGame();

            // Adds one charge entry per room to whatever the list already holds.
            CreateRoomsChargeList();

            // Cheats run last, so their cash, level, fans and unlocks add to the defaults set
            // above.
            if (GameOptionsController.Instance.UseCheats)
                _instance.CheatForQuests();
        }

        /// <summary>
        /// Appends without clearing, so each call adds one more entry per room to the charge list.
        /// </summary>
        public static void CreateRoomsChargeList()
        {
            var allRooms = PartyData.GetRoomsData();
            allRooms.ForEach(e =>
            {
                GetPlayerData().GetRoomchargesList().Add(PlayerData.CreateChargesData(e));
            });
        }

        /// <summary>
        /// Returns the first charge entry whose Id matches, or null when the location has no entry.
        /// </summary>
        public RoomChargeData GetChargeData(int locationId)
        {
            return GetPlayerData().GetRoomchargesList().FirstOrDefault(e => e.Id == locationId);
        }

        /// <summary>
        /// Replaces the available room list outright. Without Imba it holds only rooms with
        /// openLevel 0; with Imba it holds every room with a non-negative openLevel.
        /// </summary>
        public static void StartOpenRoom()
        {
            var allRooms = PartyData.GetRoomsData();
            var startOpenedRooms = allRooms.Where(e => e.openLevel == 0).ToList().ConvertAll(e => e.id).ToList();
            if (GetTestData().Imba)
                startOpenedRooms = allRooms.Where(e => e.openLevel >= 0).ToList().ConvertAll(e => e.id).ToList();

            GetPlayerData().SetAvailRoom(startOpenedRooms);
        }

        /// <summary>
        /// Records the face control type, then re-sorts the marketing list only when the theme
        /// selection window exists.
        /// </summary>
        public static void OpenFaceControll(FaceControll.FaceControllType type)
        {
            GetPlayerData().AddFaceControll(type);
            if (WindowsController.Instance.ThemeSelectionWindow != null)
                WindowsController.Instance.ThemeSelectionWindow.GetMarketingChoose().GetFaceControll()
                    .SortList(GetPlayerData().GetFaceControllList());
        }

        /// <summary>
        /// These three helpers only set the visited flag for one id; nothing is added to or removed
        /// from the available lists.
        /// </summary>
        public static void SubtractionNewRoom(int roomType)
        {
            _instance._data.SetVisitNewRoom(roomType, true);
        }

        public static void SubtractionNewTheme(int themeType)
        {
            _instance._data.SetVisitNewTheme(themeType, true);
        }

        public static void SubtractionNewPerson(int personId)
        {
            _instance._data.SetVisitNewPerson(personId, true);
        }


        public static PlayerData GetPlayerData()
        {
            return _instance._data;
        }

        public static int GetCashCnt()
        {
            return _instance._data.GetCash();
        }

        public static int GetXp()
        {
            return _instance._data.GetXP();
        }

        public static int GetLikesCnt()
        {
            return _instance._data.GetLikes();
        }

        public static int ObjectsNeedOpen
        {
            get { return _instance._data.GetObjectsNeedOpen(); }
            set { _instance._data.SetObjectsNeedOpen(value); }
        }

        public static int GetFansCnt()
        {
            return _instance._data.GetAllFansCnt();
        }

        /// <summary>
        /// Adding zero returns true with no side effects. A change that would take cash below zero
        /// instead sets it to exactly zero and returns false. Example: cash 30 and val -50 gives 30
        /// - 50 &lt; 0, so the private call gets -30 and cash ends at 0. Cash 30 and val -20 leaves
        /// 10 and returns true.
        /// </summary>
        public static bool ChangeCashCnt(int val)
        {
            if (val == 0)
                return true;
            var result = _instance._data.GetCash() + val >= 0;
            if (result)
                ChangeCashCntPrivate(val);
            else
                ChangeCashCntPrivate(-_instance._data.GetCash());
            return result;
        }

        /// <summary>
        /// Quest work runs only when the quest list is not null. If GetTriggerCount accepts the
        /// accumulated MoneyCountQuest, that total is processed first, then this change is
        /// processed, then it is added to the total. Example: total 100 and val 50 may process 100,
        /// then processes 50, and the total becomes 150.
        /// </summary>
        private static void ChangeCashCntPrivate(int val)
        {
            _instance._data.SetCash(_instance._data.GetCash() + val);

            if (QuestContoller.Instance.GetAllQuests() != null)
            {
                if (QuestContoller.Instance.GetTriggerCount(QuestTrigger.TriggerType.WeeklyIncome,
                    GetMoneyCountQuest()))
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.WeeklyIncome,
                        GetMoneyCountQuest());
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.WeeklyIncome, val);
                AddMoneyCountQuest(val);
            }

            // The HUD refreshes only while its window exists, so changes made before the HUD is
            // created are shown at its next update.
            if (WindowsController.Instance.GameHUDWindow != null)
                WindowsController.Instance.GameHUDWindow.UpdateData();
        }

        public static void ChangePartyName(int id)
        {
            Instance._data.SetPartyName(id);
        }

        public static List<int> GetPartyName()
        {
            return _instance._data.GetPartyName();
        }

        public static void ResetLikesCnt()
        {
            _instance._data.SetLikes(0);
        }

        /// <summary>
        /// Zero is ignored, and any other value is added to the current likes as given.
        /// </summary>
        public static void ChangeLikesCnt(int val)
        {
            if (val == 0) return;
            _instance._data.SetLikes(_instance._data.GetLikes() + val);
            if (WindowsController.Instance.GameHUDWindow != null)
                WindowsController.Instance.GameHUDWindow.UpdateData();
        }
        /// <summary>
        /// Positive values go to AddFans. Zero and negative values go to RemoveFans with the value
        /// as given, still negative. Quest handling mirrors ChangeCashCntPrivate, using
        /// NewFansCount and the FansCountQuest total. SetPlusPeople records the change, and the HUD
        /// refreshes only when updateHUD is true and the window exists.
        /// </summary>
        public static void ChangeFansCnt(PeopleGradeE grade, int val, bool updateHUD = true)
        {
            Debug.Log("ChangeFansCnt: " + grade.ToString() + " |value: " + val);            
            if (val > 0)
            {
                Debug.Log(">0");
                _instance._data.AddFans(grade, val);
            }
            else
            {
                Debug.Log("<0");
                _instance._data.RemoveFans(grade, val);
            }

            if (QuestContoller.Instance.GetAllQuests() != null)
            {
                if (QuestContoller.Instance.GetTriggerCount(QuestTrigger.TriggerType.NewFansCount,
                    GetFansCountQuest()))
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NewFansCount,
                        GetFansCountQuest());
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.NewFansCount, val);
                AddFansCountQuest(val);
            }

            _instance._data.SetPlusPeople(grade, val);
            if (WindowsController.Instance.GameHUDWindow != null)
            {
                if (updateHUD)
                {
                    Debug.Log(" ++++ updateHUD ++++");
                    WindowsController.Instance.GameHUDWindow.UpdateData();
                }
            }            
        }

        /// <summary>
        /// val is a delta added to the level. The ReachLevel achievement is reset first and then
        /// processed with the new absolute level.
        /// </summary>
        public static void ChangeLevel(int val)
        {
            _instance._data.SetLevel(_instance._data.GetLevel() + val);
            AchievementController.AchievementController.Instance.ResetAchievement(
                StatsAndAchievements.EClientGameState.ReachLevel);
            AchievementController.AchievementController.Instance.ProcessAchievement(
                StatsAndAchievements.EClientGameState.ReachLevel, _instance._data.GetLevel());
        }

        /// <summary>
        /// val is a delta added to XP and also stored as the last XP gain. No level change happens
        /// here.
        /// </summary>
        public static void ChangeXP(int val)
        {
            _instance._data.SetXP(_instance._data.GetXP() + val);
			_instance._data.SetLastAddXP (val);
        }

        /// <summary>
        /// The Change* helpers below store val as the new absolute value; they do not add it to the
        /// old one.
        /// </summary>
        public static void ChangePrisCounter(int val)
        {
            _instance._data.SetPrisCounter(val);
        }

        public static void ChangeStartQuest(string val)
        {
            _instance._data.SetStartQuest(val);
        }

        public static void ChangeAcceptInfo(string val)
        {
            _instance._data.SetAcceptInfo(val);
        }

        public static void ChangeEndInfo(string val)
        {
            _instance._data.SetEndInfo(val);
        }

        public static void ChangeAcceptQuest(string val)
        {
            _instance._data.SetAcceptQuest(val);
        }

        public static void ChangeKeyfCounter(int val)
        {
            _instance._data.SetKeyfCounter(val);
        }

        public static void ChangeMarenaCounter(int val)
        {
            _instance._data.SetMarenaCounter(val);
        }

        public static void ChangeHideGreatCoyenCounter(bool val)
        {
            _instance._data.SetHideGreatCoyenCounter(val);
        }

        public static void ChangeQuintenCounter(int val)
        {
            _instance._data.SetQuintenCounter(val);
        }

        public static void ChangeDaysCountBeforeQuest(int val)
        {
            _instance._data.SetDaysCountBeforeQuest(val);
        }

        public static void ChangeMarenaAcept(int val)
        {
            _instance._data.SetMarenaAcept(val);
        }

        public static void ChangeMoneyCountQuest(int val)
        {
            _instance._data.SetMoneyCountQuest(val);
        }

        public static void ChangeFansCountQuest(int val)
        {
            _instance._data.SetFansCountQuest(val);
        }

        public static void ChangeHalfPriceBar(int val)
        {
            _instance._data.SetHalfPriceBar(val);
        }

        /// <summary>
        /// Unlike ChangeDaysCountBeforeQuest, this adds val to the stored count.
        /// </summary>
        public static void AddDaysCountBeforeQuest(int val)
        {
            _instance._data.AddDaysCountBeforeQuest(val);
        }

        public static int GetDaysCountBeforeQuest()
        {
            return _instance._data.GetDaysCountBeforeQuest();
        }

        public static void ChangeWorstParty(bool val)
        {
            _instance._data.SetWorstParty(val);
        }

        public static void ChangeMostExpences(bool val)
        {
            _instance._data.SetMostExpences(val);
        }

        public static void ChangeMostProfit(bool val)
        {
            _instance._data.SetMostProfit(val);
        }

        public static void ChangeMostLikes(bool val)
        {
            _instance._data.SetMostLikes(val);
        }

        public static void ChangeLastDay(int cnt)
        {
            _instance._data.SetLastDay(cnt);
        }

        public static int GetLastDay()
        {
            return _instance._data.GetLastDay();
        }

        /// <summary>
        /// Running total that ChangeCashCntPrivate adds each cash change to and passes to the
        /// WeeklyIncome trigger.
        /// </summary>
        public static void AddMoneyCountQuest(int val)
        {
            _instance._data.AddMoneyCountQuest(val);
        }

        public static int GetMoneyCountQuest()
        {
            return _instance._data.GetMoneyCountQuest();
        }

        /// <summary>
        /// Running total that ChangeFansCnt adds each fan change to and passes to the NewFansCount
        /// trigger.
        /// </summary>
        public static void AddFansCountQuest(int val)
        {
            _instance._data.AddFansCountQuest(val);
        }

        public static int GetFansCountQuest()
        {
            return _instance._data.GetFansCountQuest();
        }

        /// <summary>
        /// Goes through OpenRoom and OpenTheme, so ids already open are skipped and each theme
        /// opened here is registered for its achievement.
        /// </summary>
        public static void OpenAllContent()
        {
            PartyData.GetRoomsData().ForEach(e => { OpenRoom(e.id); });
            foreach (var theme in PartyData.GetThemesDataDic())
                OpenTheme(theme.Key);
        }

        /// <summary>
        /// Works on a copy and stores it with SetAvailRoom, so the list returned by GetAvailRoom is
        /// not changed in place. Ids already open, or unknown to PartyData, leave the list
        /// untouched.
        /// </summary>
        public static void OpenRoom(int id)
        {
            var newList = new List<int>();
            newList.AddRange(_instance._data.GetAvailRoom());
            if (!newList.Contains(id) && PartyData.GetRoomData(id) != null)
            {
                newList.Add(id);
                _instance._data.SetAvailRoom(newList);
            }
        }

        /// <summary>
        /// The theme is registered with AddThemeForUnique only when it is newly opened, so repeated
        /// calls do not register it twice.
        /// </summary>
        public static void OpenTheme(int id)
        {
            var newList = new List<int>();
            newList.AddRange(_instance._data.GetAvailThemes());
            if (!newList.Contains(id) && PartyData.GetThemesDataDic().ContainsKey(id))
            {
                newList.Add(id);
                AchievementController.AchievementController.Instance.AddThemeForUnique(id);
                _instance._data.SetAvailThemes(newList);
            }
        }

        public static void AddPlayerDayProgress(float val)
        {
            _instance._data.SetDayProgress(_instance._data.GetDayProgress() + val);
        }

        /// <summary>
        /// Same copy-and-replace pattern as OpenRoom; a person is registered with
        /// AddPersonForUnique only when newly opened.
        /// </summary>
        public static void OpenPerson(int id)
        {
            var newList = new List<int>();
            newList.AddRange(_instance._data.GetAvailPerson());
            if (!newList.Contains(id) && PartyData.GetPersonDataDic().ContainsKey(id))
            {
                newList.Add(id);
                AchievementController.AchievementController.Instance.AddPersonForUnique(id);
                _instance._data.SetAvailPerson(newList);
            }
        }

        /// <summary>
        /// Candidates are rooms not yet open. With onlyEqualsLevel the openLevel must equal level;
        /// otherwise openLevel &lt;= level &lt;= maxopen. Fewer candidates than count returns them
        /// all in data order. Otherwise count distinct ids are drawn, each removed once picked.
        /// Example: candidates [4, 7, 9] with count 2 picks an index in 0..2, because
        /// Random.Range's int form excludes its maximum, then an index in 0..1 from the two left.
        /// </summary>
        public static List<int> GetNotOpenRoom(int count, int level, bool onlyEqualsLevel = false)
        {
            var alreadyOpened = _instance._data.GetAvailRoom();
            var allData = PartyData.GetRoomsData();

            var allIds = allData.ConvertAll(e => e.id).ToList().Except(alreadyOpened).ToList();

            List<int> filterId;
            if (onlyEqualsLevel)
                filterId = allIds.Where(e => PartyData.GetRoomData(e).openLevel == level).ToList();
            else
                filterId = allIds.Where(e =>
                        PartyData.GetRoomData(e).openLevel <= level && PartyData.GetRoomData(e).maxopen >= level)
                    .ToList();
            if (filterId.Count < count)
                return filterId;
            var result = new List<int>();
            for (var i = 0; i < count; i++)
            {
                // Removing the picked id keeps the draws distinct, and Count shrinks so the next
                // index stays in range.
                var index = Random.Range(0, filterId.Count);
                result.Add(filterId[index]);
                filterId.RemoveAt(index);
            }

            return result;
        }

        /// <summary>
        /// Same selection as GetNotOpenRoom, except that ids above maxID are also dropped. A
        /// candidate count equal to count is returned in dictionary order without drawing.
        /// </summary>
        public static List<int> GetNotOpenTheme(int count, int level, bool onlyEqualsLevel = false, int maxID = 92)
        {
            var themesListOpen = _instance._data.GetAvailThemes();
            var filterId = PartyData.GetThemesDataDic().Select(e => e.Key).ToList();
            filterId.RemoveAll(e => themesListOpen.Contains(e) || e > maxID);

            List<int> resultFilteredId;
            if (onlyEqualsLevel)
                resultFilteredId = filterId.Where(e => PartyData.GetThemeData(e).openLevel == level).ToList();
            else
                resultFilteredId = filterId.Where(e =>
                        PartyData.GetThemeData(e).openLevel <= level && PartyData.GetThemeData(e).maxopen >= level)
                    .ToList();

            if (resultFilteredId.Count <= count)
                return resultFilteredId;
            if (resultFilteredId.Count > count)
            {
                List<int> result = new List<int>();
                for (int i = 0; i < count; i++)
                {
                    var index = Random.Range(0, resultFilteredId.Count);
                    result.Add(resultFilteredId[index]);
                    resultFilteredId.RemoveAt(index);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Clears the available themes and then opens the starting set. Without Imba it picks 3
        /// distinct ids at random from the themes with openLevel 0, id &lt;= maxID and dayType
        /// "Common", giving up after 100 draws, so fewer than 3 may open. With Imba it opens every
        /// theme with openLevel &gt;= 0 and id &lt;= maxID, whatever its dayType.
        /// </summary>
        public static void StartOpenTheme(int maxID = 92)
        {
            _instance._data.ClearAvailThemes();
            var allData = PartyData.GetThemesDataDic();
            var ids = allData.Select(e => e.Key).ToList();

            var l1 = ids.Where(e =>
                    PartyData.GetThemeData(e).openLevel == 0 && e <= maxID &&
                    PartyData.GetThemeData(e).dayType == "Common")
                .ToList();
            var startCount = 3;
            if (GetTestData().Imba)
            {
                l1 = ids.Where(e => PartyData.GetThemeData(e).openLevel >= 0 && e <= maxID).ToList();
                foreach (var VARIABLE in l1)
                    OpenTheme(VARIABLE);
            }
            else
            {
                var result = new List<int>();
                result.AddRange(_instance._data.GetAvailThemes());
                var i = 0;
                var j = 0;
                // j counts all draws, repeats included, so the loop ends even when fewer than
                // three distinct candidates exist.
                while (i < startCount && j < 100)
                {
                    j++;
                    var index = Random.Range(0, l1.Count);
                    var id = l1[index];
                    if (!_instance._data.GetAvailThemes().Contains(id) &&
                        PartyData.GetThemesDataDic().ContainsKey(id))
                    {
                        OpenTheme(id);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Does not clear the available persons first. Without Imba, person 1 is opened before the
        /// random draws, so if it is a candidate it is skipped as already open. Then up to 3 random
        /// "Common" persons with openLevel 0 are opened, with at most 200 draws. The method returns
        /// right after person 1 when there are no candidates.
        /// </summary>
        public static void StartOpenPerson()
        {
            var themesListOpen = _instance._data.GetAvailPerson();
            var allData = PartyData.GetPersonDataDic();
            var ids = allData.Select(e => e.Key).ToList();
            var l1 = ids.Where(elem =>
                    PartyData.GetPersonData(elem).openLevel == 0 && PartyData.GetPersonData(elem).grade == "Common")
                .ToList();
            var result = new List<int>();
            var startCount = 3;
            if (GetTestData().Imba)
            {
                l1 = ids.Where(e => PartyData.GetPersonData(e).openLevel >= 0).ToList();
                foreach (var person in l1)
                    OpenPerson(person);
            }
            else
            {
                result.AddRange(_instance._data.GetAvailPerson());
                var i = 0;
                var j = 0;
                OpenPerson(1);
                if (l1.Count == 0) return;
                while (i < startCount)
                {
                    if (j >= 200) return;
                    j++;
                    var index = Random.Range(0, l1.Count);
                    if (index < 0 || _instance._data.GetAvailPerson().Contains(l1[index])) continue;
                    OpenPerson(l1[index]);
                    i++;
                }
            }
        }

        /// <summary>
        /// Candidates are persons not yet open whose enable flag is set and where openLevel &lt;=
        /// level &lt;= maxLevel. A list no longer than count is returned whole; otherwise count
        /// distinct ids are drawn at random, as in GetNotOpenRoom.
        /// </summary>
        public static List<int> GetNotOpenPerson(int count, int level)
        {
            var alreadyOpened = _instance._data.GetAvailPerson();
            var allData = PartyData.GetPersonDataDic();
            var ids = allData.Select(e => e.Key).ToList();
            var allIds = ids.ToList().Except(alreadyOpened).ToList();

            List<int> filterId;
            filterId = allIds.Where(e =>
                    PartyData.GetPersonData(e).openLevel <= level && PartyData.GetPersonData(e).maxLevel >= level &&
                    PartyData.GetPersonData(e).enable).ToList();
            if (filterId.Count <= count)
                return filterId;
            var result = new List<int>();
            if (filterId.Count > count)
            {
                for (var i = 0; i < count; i++)
                {
                    var index = Random.Range(0, filterId.Count);
                    result.Add(filterId[index]);
                    filterId.RemoveAt(index);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// SlotId is set before anything else because item data clearing and Save both depend on
        /// it. Quests are initialised and then loaded after the defaults, and the slot is saved at
        /// once. _isLoaded is left as it is.
        /// </summary>
        public static void NewGame(int id)
        {
            _instance._data = new PlayerData();
            _instance._data.SlotId = id;
            PlayerItemDataController.ClearPlayerItemData(id);
            LoadDefaultData();
            InitQuestData();
            LoadQuestData();
            GameOptionsController.Instance.UpdateSaveSlotLabel();
            _instance.Save();
        }

        public static List<QuestReward> GetRewardsList()
        {
            return _instance._data.GetRewardsList();
        }

        public static void ClearRewardsForNewGame()
        {
            _instance._data.ClearRewardsForNewGame();
        }

        public static void InitQuestData()
        {
            _instance._data.InitQuests();
        }
        
        /// <summary>
        /// Refreshes the stored quest data, then has QuestContoller refresh its current quests.
        /// </summary>
        public static void RefreshQuestData()
        {
            _instance._data.RefreshQuestData();
			QuestContoller.Instance.RefreshCurrentQuests ();
        }

        public static void LoadQuestData()
        {
            _instance._data.LoadQuests();
        }

        /// <summary>
        /// Serializes _data into the slot's .tmp file. Only after that succeeds is the slot file
        /// deleted and the temp file moved into its place, so a failed write leaves the previous
        /// save intact. The delete comes first because File.Move does not overwrite an existing
        /// target, and File.Delete does not throw when the file is absent.
        /// </summary>
        private void Save()
        {
            Debug.Log(" ++++ SAVEDATA ++++");
            if (_instance._data == null)
                return;
            var result = false;
            try
            {
                var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The slot names begin with "/", so plain concatenation gives a path inside
                // persistentDataPath.
                var filePath = Application.persistentDataPath + GetTmpPlayerDataName();
                var fileStream = System.IO.File.Create(filePath);
                bf.Serialize(fileStream, _instance._data);
                fileStream.Close();
                result = true;
            }
            catch (Exception ex)
            {
                Debug.Log("Save game exception" + ex);
            }
            finally
            {
                if (result)
                {
                    System.IO.File.Delete(Application.persistentDataPath + GetPlayerDataName());
                    System.IO.File.Move(Application.persistentDataPath + GetTmpPlayerDataName(),
                        Application.persistentDataPath + GetPlayerDataName());
                }
            }
        }

        /// <summary>
        /// filename is relative to persistentDataPath, in the form GetPlayerDataNameWithId returns.
        /// When a new state is built here, Save writes it under the new object's SlotId, not
        /// necessarily under filename.
        /// </summary>
        private void Load(string filename)
        {
            Debug.Log(" ++++ LOADDATA ++++");
            try
            {
                if (System.IO.File.Exists(Application.persistentDataPath + filename))
                {
                    var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    var file = System.IO.File.Open(Application.persistentDataPath + filename,
                        System.IO.FileMode.Open);
                    // The deserialized object replaces _data entirely, including its SlotId.
                    _instance._data = (PlayerData) bf.Deserialize(file);
                    file.Close();
                    if (BrisaZoMainMenu.enterPoint.UseTestData)
                        LoadTestData();
                    InitQuestData();
                }
                else
                {
                    // Missing file: LoadQuestData runs before the defaults and InitQuestData after
                    // the save. The exception path below runs neither quest call.
                    _instance._data = new PlayerData();
                    LoadQuestData();
                    LoadDefaultData();
                    Save();
                    InitQuestData();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Load save game exception" + ex);
                _instance._data = new PlayerData();
                LoadDefaultData();
                Save();
            }
        }

        /// <summary>
        /// Slot file name built from the current data's SlotId. Save and the temp name depend on
        /// it.
        /// </summary>
        private string GetPlayerDataName()
        {
            return "/playerdata_slot_" + GetPlayerData().SlotId + ".gd";
        }

        public static string GetPlayerDataNameWithId(int id)
        {
            return "/playerdata_slot_" + id + ".gd";
        }

        /// <summary>
        /// Temporary file beside the slot file; Save writes here first and then renames it.
        /// </summary>
        private string GetTmpPlayerDataName()
        {
            return GetPlayerDataName() + ".tmp";
        }

        /// <summary>
        /// Reflects only the last CheckAvailableSaveFiles scan run through Ensure, not the disk
        /// state right now.
        /// </summary>
        public static bool IsExistAnySave()
        {
            return Instance.availableSaveFiles.Count > 0;
        }

        /// <summary>
        /// Checks slots 1 through MAX_SAVEGAME_SLOT inclusive. With no files found the slot count
        /// is reset, and the count found is then passed on to CheckCorrectSaveGameSlotCount.
        /// </summary>
        private void CheckAvailableSaveFiles()
        {
            Instance.availableSaveFiles.Clear();
            for (int i = 1; i <= GameOptionsController.MAX_SAVEGAME_SLOT; i++)
            {
                string slotName = GetPlayerDataNameWithId(i);
                if (System.IO.File.Exists(Application.persistentDataPath + slotName))
                    Instance.availableSaveFiles.Add(slotName);
            }

            if (Instance.availableSaveFiles.Count == 0)
            {
                GameOptionsController.Instance.ResetSaveGameSlotCount();
            }

            GameOptionsController.Instance.CheckCorrectSaveGameSlotCount(Instance.availableSaveFiles.Count);
        }
        
        /// <summary>
        /// Deletes the slot file and the slot's workshop folder, recursively, when each exists.
        /// availableSaveFiles keeps the old name until the next Ensure.
        /// </summary>
        public void RemoveSaveGameBySlotId(int id)
        {
            if (System.IO.File.Exists(Application.persistentDataPath + GetPlayerDataNameWithId(id)))
            {
                System.IO.File.Delete(Application.persistentDataPath + GetPlayerDataNameWithId(id));
            }
            if (System.IO.Directory.Exists(Application.persistentDataPath + "/workshop/slot_" + id))
            {
                System.IO.Directory.Delete(Application.persistentDataPath + "/workshop/slot_" + id, true);
            }
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, so a later rescan changes what callers hold.
        /// </summary>
        public List<string> GetAvailableSaveFiles()
        {
            return availableSaveFiles;
        }

        /// <summary>
        /// Opens rooms, themes and persons according to each option flag. Then cash, level and fans
        /// are applied through ChangeCashCnt, ChangeLevel and ChangeFansCnt, so clamping, the
        /// achievement update, the quest totals and the HUD refresh all apply. It runs after
        /// LoadDefaultData has zeroed those totals.
        /// </summary>
        public void CheatForQuests()
        {
            if (GameOptionsController.Instance.AllLocationsOpen)
            {
                var allRooms = PartyData.GetRoomsData();
                foreach (var roomData in allRooms)
                    OpenRoom(roomData.id);
            }

            if (GameOptionsController.Instance.AllThemesOpen)
            {
                var allThemeData = PartyData.GetThemesDataDic().Values.ToList();
                foreach (var themeData in allThemeData)
                    OpenTheme(themeData.id);
            }

            if (GameOptionsController.Instance.AllPersonsOpen)
            {
                var allPersonData = PartyData.GetPersonDataDic().Values.ToList();
                foreach (var personData in allPersonData)
                    OpenPerson(personData.id);
            }

            ChangeCashCnt(GameOptionsController.Instance.StartMoneyCount);
            ChangeLevel(GameOptionsController.Instance.LevelOnStart);
            ChangeFansCnt(PeopleGradeE.Common, GameOptionsController.Instance.StartFansCount);
            ChangeFansCnt(PeopleGradeE.Blue, GameOptionsController.Instance.StartFansCount);
            ChangeFansCnt(PeopleGradeE.Yellow, GameOptionsController.Instance.StartFansCount);
            ChangeFansCnt(PeopleGradeE.Red, GameOptionsController.Instance.StartFansCount);
            ChangeFansCnt(PeopleGradeE.Velvet, GameOptionsController.Instance.StartFansCount);
        }

        /// <summary>
        /// Does nothing when no auto parties are stored. Otherwise each one saves its result, and,
        /// when the tablet window exists, its party list is refreshed and it is shown with a
        /// callback that runs the report button handler.
        /// </summary>
        public void TryProcessAutoParty()
        {
            var autoPartyList = GetPlayerData().GetAutoPartyList();
            if (autoPartyList.Count == 0) return;

            autoPartyList.ForEach(delegate(AutoPartyData auto) { auto.SaveAutoPartyResult(); });

            var wnd = WindowsController.Instance.MobileTabletWindow;
            if (wnd != null)
            {
                wnd.UpdatePartyList();
                wnd.ShowInWindow(delegate() { wnd.ReportButtonClick(); });
            }
        }

        /// <summary>
        /// True when any stored auto party uses this poster's theme type.
        /// </summary>
        public bool IsAutoPatyTheme(ThemePoster theme)
        {
            var autoPartyList = GetPlayerData().GetAutoPartyList();
            if (autoPartyList.Count == 0) return false;

            return autoPartyList.Where(delegate(AutoPartyData party) { return party.ThemeType == theme.GetThemeType(); })
                       .Count() > 0;
        }

        /// <summary>
        /// True when any stored auto party is held in this room, matched by room id.
        /// </summary>
        public bool IsAutoPatyLoc(RoomData room)
        {
            var autoPartyList = GetPlayerData().GetAutoPartyList();
            if (autoPartyList.Count == 0) return false;

            return autoPartyList.Where(delegate(AutoPartyData party) { return party.RoomId == room.id; }).Count() > 0;
        }

        /// <summary>
        /// Returns the first stored auto party for this room, or null when none matches.
        /// </summary>
        public AutoPartyData GetAutoPatyByLoc(RoomData room)
        {
            var autoPartyList = GetPlayerData().GetAutoPartyList();
            if (autoPartyList.Count == 0) return null;

            var filtered = autoPartyList.Where(delegate(AutoPartyData party) { return party.RoomId == room.id; });
            if (filtered.Any())
                return filtered.First();

            return null;
        }
    }
}
