/*
 * Holds one save's player progress: cash, likes, fans per grade, the in-game calendar date, level
 * and XP, unlocked rooms, themes and persons, chat and conversation history, quest states, rewards
 * and auto parties. Many setters also copy the new value into a Dialogue System Lua variable of a
 * fixed name, so dialogue conditions read the same numbers the game uses. Getters hand back the
 * internal lists and dictionaries themselves, so callers that modify them change saved state. Some
 * methods call other controllers (PartyData, QuestContoller, WindowsController,
 * GameOptionsController, MapInflectorController) to rebuild or refresh data. The date fields start
 * at zero, so SetPlayerDateTime must run with a valid date before any method that builds a
 * DateTime from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.WorldMap;
using Assets.Scripts.Workshop;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.MobileTabletWindow;
using Assets.Scripts.Windows.QuestDialog;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace Assets.Scripts.Controllers.Game
{
    [Serializable]
    public class PlayerData
    {
        private int currentSlotId;
        private string currentSlotName = "slot";

        public int SlotId
        {
            get { return currentSlotId; }
            set
            {
                currentSlotId = value;
                currentSlotName += "_" + currentSlotId;
            }
        }

        /// <summary>
        /// Snapshot of the active map inflectors, replaced as a whole by SaveInflectors.
        /// </summary>
        private List<MapInflectorData> _savedInflectorsDataList = new List<MapInflectorData>();
        /// <summary>
        /// One entry per conversation id, each holding that conversation's step history; entries
        /// are created by SaveConversationStep.
        /// </summary>
        private List<PlayerConversationData> _playerConversationsProgress = new List<PlayerConversationData>();

        private int _cashCnt;
        private int _likesCnt;
        private int _likesCntAll;
        private int _fansCntAll;
        private int _currentYear;
        private int _currentMonth;
        private int _currentDay;
        private int _lastDay;
        private float _currentDayProgress;
        private int _level;
        private int _prevLevel;
        private int _XP;
        private int _lastAddXP;
        private List<int> levelsToOpen = new List<int>();
        private List<RoomChargeData> _roomsChargedList = new List<RoomChargeData>();
        
        /// <summary>
        /// Flag per room id, set through SetVisitNewRoom; SetNewRoom resets every known room to
        /// false. The theme and person dictionaries below follow the same pattern.
        /// </summary>
        private Dictionary<int, bool> _newRoomTidDic = new Dictionary<int, bool>();
        private Dictionary<int, bool> _newThemeTidDic = new Dictionary<int, bool>();
        private Dictionary<int, bool> _newPersonTidDic = new Dictionary<int, bool>();
        
        /// <summary>
        /// Fan count per grade; a grade with no entry counts as zero everywhere it is read.
        /// </summary>
        private Dictionary<PeopleGradeE, int> _fansDataDic = new Dictionary<PeopleGradeE, int>();
        /// <summary>
        /// Per-grade number that SetMinusPeople overwrites and SetPlusPeople adds to, with no
        /// floor.
        /// </summary>
        private Dictionary<PeopleGradeE, int> _minusPeoples = new Dictionary<PeopleGradeE, int>();
        
        private List<int> _roomTidList = new List<int>();
        private List<int> _themesTidList = new List<int>();
        private List<int> _personTidList = new List<int>();
        
        private List<WinScreenData> _playedParties = new List<WinScreenData>();
        private List<int> _partyNameList = new List<int>();
        private List<TopChatData> _topChatList = new List<TopChatData>();

        
        private List<QuestReward> _rewardsList = new List<QuestReward>();
       
        /// <summary>
        /// Chat id to message count, sharing its keys with the viewed dictionary below; SetChatData
        /// and RemoveCharData add and remove both together so a lookup in one is valid in the
        /// other.
        /// </summary>
        private Dictionary<int, int> _chatCreatedDic = new Dictionary<int, int>();
        private Dictionary<int, int> _chatViewedDic = new Dictionary<int, int>();
        /// <summary>
        /// Counter behind GetNewItemId; it only ever grows.
        /// </summary>
        private int atomicItemId;
        
        private List<AutoPartyData> _autoPartyList = new List<AutoPartyData>();
        private List<ThemeSelectionWindow.ThemeTypeE> _condactedAutoPartyList = new List<ThemeSelectionWindow.ThemeTypeE>();
        
        public int PrisQuestsDone;
        public int KeyfQuestsDone;
        public int MarenaQuestsDone;
        public int QuintenQuestsDone;
        
        // КВЕСТЫ СЛОВАРЬ ID КВЕСТА + КОЛ-ВО ВЫПОЛНЕНИЙ 
        Dictionary<string, int> _objectivesQuest = new Dictionary<string, int>();

        public int DayCountBeforeQuest;
        public int MarenaAcept;
        public int MoneyCountQuest;
        public int FansCountQuest;
        public int HalfPriceBar;
        public bool HideGreatCoyen;
        public bool WorstParty;
        public bool MostExpences;
        public bool MostProfit;
        public bool MostLikes;
        
        private string _roomSound;
        
        public string StartQuest;
        public string AcceptInfo;
        public string EndInfo;
        public string AcceptQuest;
        private int _objectsNeedOpen;

        private ThemeSelectionWindow.ThemeTypeE _lastThemeType;

        private List<int> _faceControllList = new List<int>();

        /// <summary>
        /// Quest name to the state last recorded for it; seeded by InitQuests and overwritten by
        /// RefreshQuestData and SetQuestState.
        /// </summary>
        private Dictionary<string, QuestState> _questStatesDic = new Dictionary<string, QuestState>();
        public Dictionary<string, Quest.Quest> QuestsDic = new Dictionary<string, Quest.Quest>();

        /// <summary>
        /// Builds the starting charge state for a room: energy at the room's energy_max, with no
        /// recharge, no overheat and the overheat flag off.
        /// </summary>
        public static RoomChargeData CreateChargesData(RoomData roomData)
        {
            RoomChargeData createData = new RoomChargeData();
            createData.Id = roomData.id;
            createData.CurrentEnergy = roomData.energy_max;
            createData.CurrentRecharge = 0;
            createData.CurrentOverHeat = 0;
            createData.IsOverheat = false;

            return createData;
        }

        /// <summary>
        /// The list is created here if it is null, so adding works even when the field was never
        /// initialised.
        /// </summary>
        public void AddAutoParty(AutoPartyData autoParty)
        {
            if (_autoPartyList == null)
            {
                _autoPartyList = new List<AutoPartyData>();
            }
            
            _autoPartyList.Add(autoParty);
        }

        /// <summary>
        /// Remove drops only the first matching entry; an entry not in the list is ignored.
        /// </summary>
        public void RemoveAutoParty (AutoPartyData autoParty)
        {
            if (_autoPartyList.Contains(autoParty))
            {
                _autoPartyList.Remove(autoParty);
            }
        }

        public List<AutoPartyData> GetAutoPartyList ()
        {
            return _autoPartyList;
        }

        public List<RoomChargeData> GetRoomchargesList()
        {
            return _roomsChargedList;
        }

        public List<RoomChargeData> GetChargeList ()
        {
            return _roomsChargedList;
        }

        /// <summary>
        /// When the charge list is null or empty it is rebuilt through PlayerDataController before
        /// the lookup. The lookup returns the first entry whose Id equals locationId, or null when
        /// none does.
        /// </summary>
        public RoomChargeData GetChargeData (int locationId)
        {
            if(_roomsChargedList==null || _roomsChargedList.Count <= 0)
            {
                PlayerDataController.GetPlayerData()._roomsChargedList = new List<RoomChargeData>();
                PlayerDataController.CreateRoomsChargeList();
            }
            
            return _roomsChargedList.FirstOrDefault(e => e.Id == locationId);
        }

        /// <summary>
        /// Returns the stored step list of the conversation itself, not a copy, or a new empty list
        /// when the conversation has no entry yet.
        /// </summary>
        public List<DialogMessageData> GetConversationHistoryList (int convId)
        {
            List<DialogMessageData> dialogMessages = new List<DialogMessageData>();
            
            PlayerConversationData convData = _playerConversationsProgress.FirstOrDefault(e => e.ConversationId == convId);
            if (convData != null)
            {
                dialogMessages = convData.StepHistoryList;
            }

            return dialogMessages;
        }

        /// <summary>
        /// A step is appended unless it is a DISCONNECT system message whose DialogId is already in
        /// the history; that keeps repeated disconnect notices from piling up while every other
        /// step is kept, duplicates included. The first step of an unknown conversation creates its
        /// entry from that message.
        /// </summary>
        public void SaveConversationStep (DialogMessageData diagMessage)
        {
            PlayerConversationData convData =
                _playerConversationsProgress.FirstOrDefault(e => e.ConversationId == diagMessage.ConversationId);

            if(convData != null)
            {
                if (convData.StepHistoryList.All(e => e.DialogId != diagMessage.DialogId) ||
                    diagMessage.SystemMessageType != BaseDialogManager.SystemMessageType.DISCONNECT)
                {
                    convData.StepHistoryList.Add(diagMessage);
                }
            }
            else
            {
                _playerConversationsProgress.Add(new PlayerConversationData(diagMessage));
            }
        }

        public List<int> GetFaceControllList ()
        {
            return _faceControllList;
        }

        /// <summary>
        /// Stores the enum as its int value and ignores a type already in the list.
        /// </summary>
        public void AddFaceControll (FaceControll.FaceControllType type)
        {
            if (!_faceControllList.Contains((int) type))
            {
                _faceControllList.Add((int)type);
            }
        }

       
        public string RoomSound
        {
            get
            {
                return _roomSound;
            }
            set { _roomSound = value; }
        }

        /// <summary>
        /// Keeps the passed dictionary by reference, so later changes by the caller show up here.
        /// </summary>
        public void SetObjectivesQuestDic(Dictionary<string, int> questsDic)
        {
            _objectivesQuest = questsDic;
        }

        public Dictionary<string, int> GetObjectivesQuestDic()
        {
            return _objectivesQuest;
        }

        public int GetObjectsNeedOpen()
        {
            return _objectsNeedOpen;
        }

        public void SetObjectsNeedOpen(int value)
        {
            _objectsNeedOpen = value;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException while the year, month and day fields do not form a
        /// valid date, for example before SetPlayerDateTime has run.
        /// </summary>
        public DateTime GetPLayerDateTime()
        {
            return new DateTime(_currentYear, _currentMonth, _currentDay);
        }

        public List<MapInflectorData> GetSavedInflectors()
        {
            return _savedInflectorsDataList;
        }

        public List<TopChatData> GetTopChatDatas()
        {
            return _topChatList;
        }

        public void AddTopData(TopChatData data)
        {
            _topChatList.Add(data);
        }

        /// <summary>
        /// The first call for a chat only registers it with both counts at 0, ignoring messageCnt
        /// and isRead. Later calls set the created count to messageCnt and, when isRead, raise the
        /// viewed count to at least messageCnt without ever lowering it. Example: created 5, viewed
        /// 3, then SetChatData(id, 7, true) leaves both at 7, while SetChatData(id, 7) leaves
        /// viewed at 3.
        /// </summary>
        public void SetChatData(int chatId, int messageCnt = 0, bool isRead = false)
        {
            if (!_chatCreatedDic.ContainsKey(chatId))
            {
                _chatCreatedDic.Add(chatId, 0);
                _chatViewedDic.Add(chatId, 0);
            }
            else
            {
                if (isRead)
                {
                    _chatViewedDic[chatId] = _chatViewedDic[chatId] >= messageCnt ? _chatViewedDic[chatId] : messageCnt;
                }
                _chatCreatedDic[chatId] = messageCnt;
            }
        }

        /// <summary>
        /// Zeroing the viewed count makes the chat count as updated again in GetUpdatedChatCount as
        /// long as its created count is above zero.
        /// </summary>
        public void SetChatAsUnreaded(int chatId)
        {
            if (_chatViewedDic.ContainsKey(chatId))
            {
                _chatViewedDic[chatId] = 0;
            }
        }

        public void RemoveCharData(int chatId)
        {
            if (_chatCreatedDic.ContainsKey(chatId))
            {
                _chatCreatedDic.Remove(chatId);
                _chatViewedDic.Remove(chatId);
            }
        }

        /// <summary>
        /// Counts chats whose created count is above zero and above their viewed count; with
        /// created 7 and viewed 3 the chat counts, with created 7 and viewed 7 it does not.
        /// </summary>
        internal int GetUpdatedChatCount()
        {
            return _chatCreatedDic.Keys.Count(chatId => _chatCreatedDic[chatId] > 0 &&
                                                       _chatCreatedDic[chatId] > _chatViewedDic[chatId]);
        }

        /// <summary>
        /// Counts chats registered by SetChatData whose created count is still 0, which is the
        /// state after the first call.
        /// </summary>
        internal int GetNewChatCount()
        {
            return _chatCreatedDic.Keys.Count(chatId => _chatCreatedDic[chatId] == 0);
        }

        /// <summary>
        /// Clearing first makes the saved list match the currently active inflectors exactly, with
        /// none carried over from an earlier save.
        /// </summary>
        public void SaveInflectors()
        {
            _savedInflectorsDataList.Clear();

            foreach (MapCrowdInflector mapCrowdInflector in MapInflectorController.GetActiveInflectors())
            {
                _savedInflectorsDataList.Add(mapCrowdInflector.GetData());
            }
        }

        public void SetDayProgress (float progress)
        {
            _currentDayProgress = progress;
        }
        public float GetDayProgress ()
        {
            return _currentDayProgress;
        }

        public void SetMinusPeople (PeopleGradeE grade, int i)
        {
            if (_minusPeoples.ContainsKey(grade))
            {
                _minusPeoples[grade] = i;
            }
            else
            {
                _minusPeoples.Add(grade, i);
            }
        }

        /// <summary>
        /// Adds to the stored value, creating the entry at 0 first, so a negative i lowers it and
        /// the result can go below zero.
        /// </summary>
        public void SetPlusPeople(PeopleGradeE grade, int i)
        {
            if (_minusPeoples.ContainsKey(grade))
            {
                _minusPeoples[grade] = _minusPeoples[grade] + i;
            }
            else
            {
                _minusPeoples.Add(grade, 0);
                _minusPeoples[grade] = _minusPeoples[grade] + i;
            }
        }
        public int GetMinusPeople (PeopleGradeE grade)
        {
            return _minusPeoples.ContainsKey(grade) ? _minusPeoples[grade] : 0;
        }

        /// <summary>
        /// Zero days does nothing at all, day progress included. Otherwise day progress is reset,
        /// each room charge gets one ProcessDay call with the room data of the same id (or the
        /// default when none matches), and the date is moved with DateTime.AddDays, which rolls
        /// over months and years: the 30th of a 31-day month plus 3 days lands on the 2nd of the
        /// next month. The calendar window is then switched to the new month.
        /// </summary>
        public void AddDaysPlayerData(int days)
        {
            if (days == 0)
            {
                return;
            }


            SetDayProgress(0);
            
            _roomsChargedList.ForEach(e =>
            {
                e.ProcessDay(PartyData.GetRoomsData().FirstOrDefault(d => d.id == e.Id));
            });

            DateTime currentDateTime = new DateTime(_currentYear, _currentMonth, _currentDay);
            currentDateTime = currentDateTime.AddDays(days);
            
            SetPlayerDateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);
            
            WindowsController.Instance.CalendarWindow.ChangeCurrentMonth(GetPLayerDateTime().Month);
        }

        /// <summary>
        /// The values are stored and mirrored to Lua without checking, so an impossible date only
        /// fails later, when a DateTime is built from them. The save slot label is refreshed after
        /// every change.
        /// </summary>
        public void SetPlayerDateTime(int year, int month, int day)
        {
            _currentYear = year;
            _currentMonth = month;
            _currentDay = day;
            
            DialogueLua.SetVariable("CurrentYear", _currentYear);
            DialogueLua.SetVariable("CurrentMonth", _currentMonth);
            DialogueLua.SetVariable("CurrentDay", _currentDay);
            
            GameOptionsController.Instance.UpdateSaveSlotLabel();
        }

        /// <summary>
        /// Date as day, short month name and year in the culture from Localisator, then " $" and
        /// the cash amount after SimpleIntConverter.
        /// </summary>
        public string GetSaveSlotLabel()
        {
            string   date =  new DateTime(_currentYear, _currentMonth, _currentDay).ToString("dd MMM yyyy", Localisator.GetCulture());
            return date + " $" + SimpleIntConverter.Convert(_cashCnt.ToString());

        }
        /// <summary>
        /// Same format as GetSaveSlotLabel, but always dated the first of January of the current
        /// year.
        /// </summary>
        public string GetDefaultSaveSlotLabel()
        {
            string   date =  new DateTime(_currentYear, 1, 1).ToString("dd MMM yyyy", Localisator.GetCulture());
            return date + " $" + SimpleIntConverter.Convert(_cashCnt.ToString());

        }

        /// <summary>
        /// Each list entry adds one fan of its grade, so a grade listed three times gains three; a
        /// null or empty list changes nothing.
        /// </summary>
        public void AddFans (List<PeopleGradeE> fansDataList)
        {
            if (fansDataList == null || fansDataList.Count <= 0)
            {
                return;
            }

            foreach (PeopleGradeE fanGrade in fansDataList)
            {
                AddFans(fanGrade);
            }
        }

        /// <summary>
        /// Creates the grade entry at 0 when missing, adds cnt, then mirrors the grade's count to a
        /// Lua variable named "Fans" followed by the enum name, and the total to AllFansCnt.
        /// </summary>
        public void AddFans(PeopleGradeE fanGrade, int cnt = 1)
        {
            if (_fansDataDic.ContainsKey(fanGrade))
            {
                _fansDataDic[fanGrade] = _fansDataDic[fanGrade] + cnt;
            }
            else
            {
                _fansDataDic.Add(fanGrade, 0);
                _fansDataDic[fanGrade] = _fansDataDic[fanGrade] + cnt;
            }

            DialogueLua.SetVariable("Fans" + fanGrade, _fansDataDic[fanGrade]);
            DialogueLua.SetVariable("AllFansCnt", GetAllFansCnt());
        }

        public void RemoveFans(PeopleGradeE fanGrade, int i)
        {
            if (_fansDataDic.ContainsKey(fanGrade))
            {
                // The argument is added, so callers pass a negative number to remove fans; the
                // result is floored at zero. A grade with no entry is left unchanged. The counts
                // are mirrored to the Lua variables as AddFans does.
                _fansDataDic[fanGrade] = _fansDataDic[fanGrade] + i;
                if (_fansDataDic[fanGrade] < 0)
                {
                    _fansDataDic[fanGrade] = 0;
                }

                DialogueLua.SetVariable("Fans" + fanGrade, _fansDataDic[fanGrade]);
                DialogueLua.SetVariable("AllFansCnt", GetAllFansCnt());
            }
        }

        /// <summary>
        /// Sums every grade's count; zero when no fans have been added.
        /// </summary>
        public int GetAllFansCnt ()
        {
            int cnt = 0;
            foreach (KeyValuePair<PeopleGradeE,int> data in _fansDataDic)
            {
                cnt += data.Value;
            }

            return cnt;
        }
        
        /// <summary>
        /// Grades never added return 0 without logging; known grades log their count before
        /// returning it.
        /// </summary>
        public int GetFansCnt(PeopleGradeE grade)
        {
            if (!_fansDataDic.ContainsKey(grade))
            {
                return 0;
            }
            Debug.Log("GetFansCnt " + grade + " | " + _fansDataDic[grade]);
            return _fansDataDic[grade];
        }
        public int GetCash ()
        {
            return _cashCnt;
        }
        public void SetLastDay (int cnt)
        {
            _lastDay = cnt;
        }

        public int GetLastDay ()
        {
            return _lastDay;
        }
        /// <summary>
        /// Only the setters that call DialogueLua keep their Lua variable in step; assigning the
        /// public fields directly, or using SetXP, SetLastAddXP, SetLastDay or SetLikes, changes no
        /// Lua variable.
        /// </summary>
        public void SetCash (int cnt)
        {
            _cashCnt = cnt;
            DialogueLua.SetVariable("CashCnt", _cashCnt);
        }
        public void SetPrisCounter(int cnt)
        {
            PrisQuestsDone = cnt;
            DialogueLua.SetVariable("PrisQuestsDone", PrisQuestsDone);
        }
        public void SetStartQuest (string cnt)
        {
            StartQuest = cnt;
            DialogueLua.SetVariable("StartQuest", StartQuest);
        }
        public void SetAcceptInfo(string cnt)
        {
            AcceptInfo = cnt;
            DialogueLua.SetVariable("AcceptInfo", AcceptInfo);
        }
        public void SetEndInfo(string cnt)
        {
            EndInfo = cnt;
            DialogueLua.SetVariable("EndInfo", EndInfo);
        }
        public void SetAcceptQuest(string cnt)
        {
            AcceptQuest = cnt;
            DialogueLua.SetVariable("AcceptQuest", AcceptQuest);
        }
        public void SetKeyfCounter(int cnt)
        {
            KeyfQuestsDone = cnt;
            DialogueLua.SetVariable("KeyfQuestsDone", KeyfQuestsDone);
        }
        public void SetMarenaCounter(int cnt)
        {
            MarenaQuestsDone = cnt;
            DialogueLua.SetVariable("MarenaQuestsDone", MarenaQuestsDone);
        }
        public void SetHideGreatCoyenCounter(bool cnt)
        {
            HideGreatCoyen = cnt;
            DialogueLua.SetVariable("HideGreatCoyen", HideGreatCoyen);
        }
        public void SetQuintenCounter(int cnt)
        {
            QuintenQuestsDone = cnt;
            DialogueLua.SetVariable("QuintenQuestsDone", QuintenQuestsDone);
        }
        public void SetWorstParty(bool cnt)
        {
            WorstParty = cnt;
            DialogueLua.SetVariable("WorstParty", WorstParty);
        }
        public void SetMostExpences(bool cnt)
        {
            MostExpences = cnt;
            DialogueLua.SetVariable("MostExpences", MostExpences);
        }
        public void SetMostProfit(bool cnt)
        {
            MostProfit= cnt;
            DialogueLua.SetVariable("MostProfit", MostProfit);
        }
        public void SetMostLikes(bool cnt)
        {
            MostLikes = cnt;
            DialogueLua.SetVariable("MostLikes", MostLikes);
        }
        
        /// <summary>
        /// Reads the current value and writes the sum back through the setter, so the Lua copy is
        /// updated as well; a negative cnt lowers the count. The money and fans quest counters
        /// below work the same way.
        /// </summary>
        public void AddDaysCountBeforeQuest(int cnt)
        {
            SetDaysCountBeforeQuest(GetDaysCountBeforeQuest() + cnt);
        }
        
        public void SetDaysCountBeforeQuest(int cnt)
        {
            DayCountBeforeQuest = cnt;
            DialogueLua.SetVariable("DaysCountBeforeQuest", DayCountBeforeQuest);
        }
        
        public int GetDaysCountBeforeQuest()
        {
            return DayCountBeforeQuest;
        }
        
        public void SetMarenaAcept(int cnt)
        {
            MarenaAcept = cnt; 
            DialogueLua.SetVariable("MarenaAcept", MarenaAcept);
        }
        
        public int GetMarenaAcept()
        {
            return MarenaAcept;
        }
        
        public void AddMoneyCountQuest(int cnt)
        {
            SetMoneyCountQuest(GetMoneyCountQuest() + cnt);
        }

        public void SetMoneyCountQuest(int cnt)
        {
            MoneyCountQuest = cnt;
            DialogueLua.SetVariable("MoneyCountQuest", MoneyCountQuest);
        }

        public int GetMoneyCountQuest()
        {
            return MoneyCountQuest;
        }
        
        public void AddFansCountQuest(int cnt)
        {
            SetFansCountQuest(GetFansCountQuest() + cnt);
        }
        
        public void SetFansCountQuest(int cnt)
        {
            FansCountQuest = cnt;
            DialogueLua.SetVariable("FansCountQuest", FansCountQuest);
        }
        
        public int GetFansCountQuest()
        {
            return FansCountQuest;
        }
        
        
        
        public void SetHalfPriceBar(int cnt)
        {
            HalfPriceBar = cnt;
            DialogueLua.SetVariable("HalfPriceBar", HalfPriceBar);
        }
        
        /// <summary>
        /// Adds one to the previous-level counter and mirrors it to the Lua variable prevLevel.
        /// </summary>
        public void NextPrevLevel ()
        {
            _prevLevel += 1;
            DialogueLua.SetVariable("prevLevel", _prevLevel);
        }

        public void SetPrevLevel(int cnt)
        {
            _prevLevel = cnt;
            DialogueLua.SetVariable("prevLevel", _prevLevel);
        }
        public int GetPrevLevel()
        {
            return _prevLevel;
        }
        public void SetLevel (int cnt)
        {
            _level = cnt;
            DialogueLua.SetVariable("Level", _level);
        }
        public int GetLevel ()
        {
            return _level;
        }
        public void SetXP (int cnt)
        {
            _XP = cnt;
        }
        public int GetXP ()
        {
            return _XP;
        }

        public void SetLastAddXP (int cnt) {
            _lastAddXP = cnt;
        }
        
        public int GetLastAddXP () {
            return _lastAddXP;
        }
        

        public int GetLikes()
        {
            return _likesCnt;
        }

        /// <summary>
        /// Values at or below zero are stored as 0.
        /// </summary>
        public void SetLikes(int cnt)
        {
            _likesCnt = cnt;
            if (_likesCnt <= 0)
            {
                _likesCnt = 0;
            }
        }

        /// <summary>
        /// Adds the result only when no stored entry matches it through EqualsToData; SaveParty
        /// below adds without that check.
        /// </summary>
        public void SaveNewParty(WinScreenData data)
        {
            if (!_playedParties.Any(data.EqualsToData))
            {
                _playedParties.Add(data);
            }
        }
        
        public void SaveParty(WinScreenData data) {
            _playedParties.Add(data);
        }

        /// <summary>
        /// Appends the id every time, so the same id can appear more than once.
        /// </summary>
        public void SetPartyName(int id)
        {
            _partyNameList.Add(id);
        }
        public List<int> GetPartyName ()
        {
            return _partyNameList;
        }

        public List<WinScreenData> GetPrevParties ()
        {
            return _playedParties;
        }
        
        public List<int> GetAvailRoom ()
        {
            return _roomTidList;
        }

        /// <summary>
        /// The list is cleared before copying, so passing the list returned by GetAvailRoom leaves
        /// it empty. The same holds for SetAvailThemes and SetAvailPerson.
        /// </summary>
        public void SetAvailRoom(List<int> rooms)
        {
            _roomTidList.Clear();
            _roomTidList.AddRange(rooms);
        }

        public Dictionary<int, bool> GetNewRoomDic()
        {
            return _newRoomTidDic;
        }

        public Dictionary<int, bool> GetNewThemeDic()
        {
            return _newThemeTidDic;
        }
        

        public Dictionary<int, bool> GetNewPersonDic()
        {
            return _newPersonTidDic;
        }
        

        /// <summary>
        /// The indexer assignment adds the id when missing and overwrites it otherwise.
        /// </summary>
        public void SetVisitNewRoom(int id, bool visit)
        {
            _newRoomTidDic[id] = visit;
        }

        public void SetVisitNewRoom(List<int> list, bool visit)
        {
            for (int i = 0; i < list.Count; i++)
            {
                _newRoomTidDic[list[i]] = visit;
            }
        }

        /// <summary>
        /// Rebuilds the dictionary from PartyData's rooms with every flag false; Add throws if two
        /// rooms share an id.
        /// </summary>
        public void SetNewRoom ()
        {
            _newRoomTidDic.Clear();
            List<int> list = PartyData.GetRoomsData().ConvertAll(e => e.id).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                _newRoomTidDic.Add(list[i], false);
            }
        }
        
        /// <summary>
        /// Theme ids come from dictionary keys, which are unique, so the Add calls cannot collide.
        /// </summary>
        public void SetNewTheme ()
        {
            _newThemeTidDic.Clear();
            List<int> list = PartyData.GetThemesDataDic().Select(e => e.Key).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                _newThemeTidDic.Add(list[i], false);
            }
        }

        public void SetVisitNewTheme (List<int> list, bool visit) 
        {
            for (int i = 0; i < list.Count; i++)
            {
                _newThemeTidDic[list[i]] = visit;
            }
        }
        
        public void SetVisitNewTheme(int id, bool visit)
        {
            _newThemeTidDic[id] = visit;
        }

        /// <summary>
        /// Pre-increment, so a fresh instance hands out 1, then 2, and so on.
        /// </summary>
        public int GetNewItemId()
        {
            return ++atomicItemId;
        }
        
        public void SetNewPerson()
        {
            _newPersonTidDic.Clear();
            List<int> list = PartyData.GetPersonDataDic().Select(e => e.Key).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                _newPersonTidDic.Add(list[i], false);
            }
        }

        public void SetVisitNewPerson(int id, bool visit)
        {
            _newPersonTidDic[id] = visit;
        }

        public void SetVisitNewPerson(List<int> list, bool visit)
        {
            for (int i = 0; i < list.Count; i++)
            {
                _newPersonTidDic[list[i]] = visit;
            }
        }
        
        
        public List<int> GetAvailPerson ()
        {
            return _personTidList;
        }

        /// <summary>
        /// Keeps only the ids whose person data has enable set, looking each one up in PartyData.
        /// </summary>
        public void SetAvailPerson(List<int> personsList)
        {
            _personTidList.Clear();
            _personTidList.AddRange(personsList.Where(e=> PartyData.GetPersonData(e).enable).ToList());
        }

        public List<int> GetAvailThemes()
        {
            return _themesTidList;
        }

        public void SetAvailThemes (List<int> themes)
        {
            _themesTidList.Clear();
            _themesTidList.AddRange(themes);
        }


        public void ClearAvailThemes()
        {
            _themesTidList.Clear();
        }

        /// <summary>
        /// Only on the first call, while the dictionary is empty, every quest QuestLog knows in any
        /// of the listed states is recorded as Unassigned. LoadQuests runs on every call, after
        /// that seeding.
        /// </summary>
        public void InitQuests()
        {
            if (_questStatesDic.Count == 0)
            {
                QuestState difat = QuestState.Unassigned | QuestState.Active | QuestState.Success | QuestState.Failure | QuestState.Abandoned;
                List<string> quests = QuestLog.GetAllQuests(difat);
                foreach (string questName in quests)
                {
                    _questStatesDic.Add(questName, QuestState.Unassigned);
                }
            }
            
            LoadQuests();
        }
        
        /// <summary>
        /// Visits every QuestState value and records each quest QuestLog reports under it; a quest
        /// reported under more than one value keeps the last one visited. The rewards list is then
        /// replaced with the quest controller's list.
        /// </summary>
        public void RefreshQuestData ()
        {
            foreach (QuestState questState in Enum.GetValues(typeof(QuestState)))
            {
                foreach (string dim in QuestLog.GetAllQuests(questState))
                {
                    _questStatesDic[dim] = questState;
                }
            }
            SetRewardsList();
        }

        public void ClearRewardsForNewGame()
        {
            _rewardsList = new List<QuestReward>();
        }
        
        /// <summary>
        /// Recreates the list when the field is null, so callers never get null.
        /// </summary>
        public List<QuestReward> GetRewardsList ()
        {
            if (_rewardsList == null)
            {
                _rewardsList = new List<QuestReward>();
                return _rewardsList;          
            }
            else
            {
                return _rewardsList;
            }
        }

        private void SetRewardsList()
        {
            _rewardsList = QuestContoller.Instance.GetRewardsList();
        }

        /// <summary>
        /// Quest data is synced from the database before the quest controller is initialised.
        /// </summary>
        public void LoadQuests()
        {
            DataBaseSyncController.SyncQuestData();
            QuestContoller.Instance.Init();
        }

        public void SetQuestState (string name, QuestState state)
        {
            _questStatesDic[name] = state;
        }

        /// <summary>
        /// Quests never recorded read as Unassigned.
        /// </summary>
        public QuestState GetQuestState(string name)
        {
            return _questStatesDic.ContainsKey(name) ? 
                _questStatesDic[name] : QuestState.Unassigned;

        }

        public ThemeSelectionWindow.ThemeTypeE LastThemeType
        {
            get { return _lastThemeType; }
            set { _lastThemeType = value; }
        }

        /// <summary>
        /// False when the list is null or empty; otherwise true only when the theme is in it.
        /// </summary>
        public bool IsCondactedAutoParty (ThemeSelectionWindow.ThemeTypeE theme)
        {
            return _condactedAutoPartyList != null && _condactedAutoPartyList.Count != 0 &&
                   _condactedAutoPartyList.Contains(theme);
        }

        /// <summary>
        /// Duplicates are allowed, and nothing is added while the list is null.
        /// </summary>
        public void AddCondactedAutoPartyTheme(ThemeSelectionWindow.ThemeTypeE theme)
        {
            if (_condactedAutoPartyList != null)
            {
                _condactedAutoPartyList.Add(theme);
            }
        }

        public void ClearCondactedAutoPartyList()
        {
            if (_condactedAutoPartyList != null)
            {
                _condactedAutoPartyList.Clear();
            }
        }
    }
}
