/*
 * Holds the party's money and visitor bookkeeping in one shared instance. The static properties
 * read and write that instance's fields, and many setters first pass the incoming value through
 * DayEventsController.ProcessValueByDay, so the stored number already carries the current day's
 * adjustment. Visitors flow from AddPeopleToSpawn, which records a count per grade, to
 * CreateVisitorsList, which draws faces for each grade and sets InvitedPeopleCount, and then to
 * RetrieveRandomVisitorData, which hands them out one at a time. ResetDisappointmentList and
 * ResetDebugBalanceData must seed their counters before the update methods run, and ResetAllValues
 * clears the per-party figures between parties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.Npc;
using Assets.Scripts.SceneObjects;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Controllers.UObjects;

////////////////////////////
/// Calculation Controller
////////////////////////////

namespace Assets.Scripts.Controllers.Game
{
    public class CalculationController
    {
        /// <summary>
        /// Keys of debugBalanceData; each counter starts at zero after ResetDebugBalanceData and is
        /// raised by UpdateDebugBalanceData.
        /// </summary>
        public enum DebugBalanceE
        {
            Table,
            GameBox,
            Electricity,
        }

        /// <summary>
        /// Keys of DisappointmentListData.reasons, naming why a visitor was disappointed.
        /// </summary>
        public enum DisappointmentReasonsE
        {
            Place,
            Food,
            Game,
            Hype,
            Mood,
            Cost,
        }

        /// <summary>
        /// Per-grade tally of disappointments by reason. The dictionary starts empty and gains keys
        /// only through SetToList or clearList, so IncList and GetFromList need the reason to be
        /// present first; reading or incrementing an absent key throws KeyNotFoundException.
        /// </summary>
        public class DisappointmentListData
        {
            public Dictionary<DisappointmentReasonsE, int> reasons = new Dictionary<DisappointmentReasonsE, int>();

            public DisappointmentListData()
            {
            }

            public void IncList(DisappointmentReasonsE reason, int value)
            {
                // The += reads the current value before writing, so it throws if this reason was
                // never set.
                reasons[reason] += value;
            }

            public void SetToList(DisappointmentReasonsE reason, int value)
            {
                reasons[reason] = value;
            }

            public int GetFromList(DisappointmentReasonsE reason)
            {
                return reasons[reason];
            }

            /// <summary>
            /// Sums the values of whatever reasons are present; an empty tally gives 0.
            /// </summary>
            public int getCount()
            {
                int cnt = 0;

                foreach(KeyValuePair<DisappointmentReasonsE, int> kvp in reasons)
                {
                    cnt += kvp.Value;
                }

                return cnt;
            }

            /// <summary>
            /// Writing through the indexer adds missing keys, so this both zeroes and seeds exactly
            /// the five reasons listed.
            /// </summary>
            public void clearList()
            {
                reasons[DisappointmentReasonsE.Food] = 0;
                reasons[DisappointmentReasonsE.Game] = 0;
                reasons[DisappointmentReasonsE.Hype] = 0;
                reasons[DisappointmentReasonsE.Mood] = 0;
                reasons[DisappointmentReasonsE.Place] = 0;
            }
        }

        /// <summary>
        /// Single shared instance created when the type loads; the static properties below forward
        /// to its fields.
        /// </summary>
        private static readonly CalculationController _instance = new CalculationController();
        public static CalculationController Instance
        {
            get
            {
                return _instance;
            }
        }

        private int _cost;
        public int Cost{ get{ return _cost; } }

        private int _dontLike;
        public static int DontLike
        {
            get { return _instance._dontLike; }
            set { _instance._dontLike = value; }
        }

        private int _costMarketing;
        public static int CostMarketing
        {
            get { return _instance._costMarketing; }
            set
            {
                // Stores the day-adjusted value, and the getter returns it unchanged, so the raw
                // input is not kept. The setters for room cost, payment per person, rent time,
                // electricity, equipment and supply cost follow the same pattern with their own
                // event types.
                _instance._costMarketing = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.CostMarketing);
            }
        }
        private int _costRoom;
        public static int CostRoom
        {
            get { return _instance._costRoom; }

            set
            {
                _instance._costRoom = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.CostRoom);
            }
        }

        private int _paymentPerPerson;
        public static int PaymentPerPerson
        {
            get { return _instance._paymentPerPerson; }
            set
            {              
                _instance._paymentPerPerson = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.PaymentPerPerson);
            }
        }

        private string _gradeRoom = string.Empty;
        public static string GradeRoom
        {
            get { return _instance._gradeRoom; }
            set { _instance._gradeRoom = value; }
        }

        private int _timeRent;
        public static int TimeRent
        {
            get { return _instance._timeRent; }
            set { 
                _instance._timeRent = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.Time);
            }
        }

        private int _roomCapacity = 0;
        public static int RoomCapasity
        {
            get { return _instance._roomCapacity; }
            set { _instance._roomCapacity = value; }
        }

        private int _personsCost;
        public static int PersonsCost
        {
            get { return _instance._personsCost; }
            set { _instance._personsCost = value; }
        }
        /// <summary>
        /// Requested visitor count per grade, written by AddPeopleToSpawn and read by
        /// CreateVisitorsList, which truncates the floats to int.
        /// </summary>
        public Dictionary<PeopleGradeE, float> peopleToSpawn = new Dictionary<PeopleGradeE, float>();

        /// <summary>
        /// Grade that received the largest draw in the last CreateVisitorsList.
        /// </summary>
        public PeopleGradeE maxGrade = PeopleGradeE.Common;
        /// <summary>
        /// Per-grade count of satisfied fans, capped by the matching ZoneFansDict value in
        /// CheckSatisfiedFanAndAddToCrowd.
        /// </summary>
        public Dictionary<PeopleGradeE, int> SatisfiedFansInZoneDict = new Dictionary<PeopleGradeE, int>();
        /// <summary>
        /// Per-grade fan capacity, filled by SetZoneFansDict with counts already multiplied by
        /// _funFromZoneMod.
        /// </summary>
        public Dictionary<PeopleGradeE, int> ZoneFansDict = new Dictionary<PeopleGradeE, int>();

        public int testInt = 0;

        public Dictionary<PeopleGradeE, int> testDict = new Dictionary<PeopleGradeE, int>();
        /// <summary>
        /// Multiplier applied to each zone fan count in SetZoneFansDict; with 2, a zone reporting 3
        /// fans allows 6.
        /// </summary>
        private int _funFromZoneMod = 2;
        public Dictionary<DebugBalanceE, int> debugBalanceData = new Dictionary<DebugBalanceE, int>();

        /// <summary>
        /// Per-grade disappointment tallies. ResetDisappointmentList must fill this before
        /// UpdateDisappointmentList or the Get methods index into it.
        /// </summary>
        public Dictionary<PeopleGradeE, DisappointmentListData> DisappointmentList =
            new Dictionary<PeopleGradeE, DisappointmentListData>();

        /// <summary>
        /// Counts how many disappointment events carried each status modifier: one per
        /// UpdateDisappointmentList call, whatever value that call adds.
        /// </summary>
        public Dictionary<NpcStatusDataController.StatusModE, int> DisReasonList =
            new Dictionary<NpcStatusDataController.StatusModE, int>();

        public static int Enjoyed
        {
            get { return _instance._enjoyed; }
            set { _instance._enjoyed = value; }
        }

        private int _enjoyed = 0;

        public static int LeaveParty
        {
            get { return _instance._leaveParty; }
            set { _instance._leaveParty = value; }
        }

        private int _leaveParty = 0;

        private int _allVisitorsPayOnParty;
        public static int AllVisitorsPayOnParty
        {
            get
            {
                return _instance._allVisitorsPayOnParty;
            }
            set { _instance._allVisitorsPayOnParty = value; }
        }

        private int _visitorsPayOnParty;
        public static int VisitorsPayOnParty
        {
            get
            {
                return _instance._visitorsPayOnParty;
            }
            set { _instance._visitorsPayOnParty = value; }
        }

        private int _visitorsCountOnParty;
        public static int VisitorsCountOnParty
        {
            get { return _instance._visitorsCountOnParty; }
            set { _instance._visitorsCountOnParty = value; }
        }

        private int _maxVisitorsBasedOnPlace;
        public static int MaxVisitorsBasedOnPlace
        {
            get { return _instance._maxVisitorsBasedOnPlace; }
            set { _instance._maxVisitorsBasedOnPlace = value; }
        }

        private int _roomElectricity;
        public static int ElectricityBasedOnPlace
        {
            get { return _instance._roomElectricity; }
            set
            {
                _instance._roomElectricity = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.ElectricityBasedOnPlace);
            }
        }

        /// <summary>
        /// Returns the room cost plus the persons cost. Example: CostRoom 300 and PersonsCost 120
        /// give 420.
        /// </summary>
        public static int GetCostParty()
        {
            float roomCostToTime = BallanceController.GetRoomCostToTimeMod(_instance._gradeRoom, _instance._timeRent);
            int cr = Mathf.RoundToInt(CostRoom);
            int pc = PersonsCost;
            return cr + pc;
        }

        private int _equipmentCost;
        public static int EquipmentCost
        {
            get { return _instance._equipmentCost; }
            set
            {
                _instance._equipmentCost = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.EquipmentCost);
            }
        }

        private int _supplyCost;
        public static int SupplyCost
        {
            get { return _instance._supplyCost; }
            set
            {
                _instance._supplyCost = DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.FoodCost);
            }
        }

        /// <summary>
        /// Adds the value as given, without the day adjustment that the SupplyCost setter applies.
        /// </summary>
        public static void UpdateSupplyCost(int value)
        {
            _instance._supplyCost += value;
        }

        /// <summary>
        /// Adds the value as given, without the day adjustment that the EquipmentCost setter
        /// applies.
        /// </summary>
        public static void UpdateEquipmentCost(int value)
        {
            _instance._equipmentCost += value;
        }

        private int _profit;
        public static int Profit
        {
            get { return _instance._profit; }
            set { _instance._profit = value; }
        }
        public static void UpdateProfit(int value)
        {
            // Only the increment is day-adjusted; the profit already stored is not processed
            // again.
            _instance._profit += DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.Profit);           
        }

        private int _finalCountPartyVisitors;
        public static int FinalCountPartyVisitors
        {
            get { return _instance._finalCountPartyVisitors; }
            set { _instance._finalCountPartyVisitors = value; }
        }

        /// <summary>
        /// Applies the day adjustment on every read; the stored count stays raw when it is set
        /// through InvitedPeopleCount.
        /// </summary>
        public static int InvitedPeopleCountMod
        {
            get {
                return DayEventsController.ProcessValueByDay(_instance._invitedPeople, DayEventsController.DayEventType.InvitedPeopleCount);   
            }
        }

        public static int InvitedPeopleCount
        {
            get { return _instance._invitedPeople; }
            set { _instance._invitedPeople = value; }
        }

        /// <summary>
        /// Unlike the InvitedPeopleCount setter, this day-adjusts the added amount before summing
        /// it.
        /// </summary>
        public static void AddInvitedPeopleCount(int value)
        {
            _instance._invitedPeople += DayEventsController.ProcessValueByDay(value, DayEventsController.DayEventType.InvitedPeopleCount);
        }
        private int _maxPopularity;
        public static int MaxPopularity
        {
            get { return _instance._maxPopularity; }
            set { _instance._maxPopularity = value; }
        }

        private float _entryFee;
        /// <summary>
        /// Stores the raw fee and applies the EntryFee day adjustment on each read, so its setter
        /// behaves exactly like EntryFee's.
        /// </summary>
        public static float EntryFeeModed
        {
            get
            {

                return DayEventsController.ProcessValueByDay(_instance._entryFee, DayEventsController.DayEventType.EntryFee);
            }
            set
            {
                
                _instance._entryFee = value;
            }
            
        }

        public static float EntryFee
        {
            get { return _instance._entryFee; }
            set { _instance._entryFee = value; }
        }

        /// <summary>
        /// Fills both modifier lists from PartyData for CurrentThemeType, so the theme must be set
        /// first. The false argument asks for the positive list and true for the negative one.
        /// </summary>
        public static void LoadThemeMods()
        {
            _instance._currentThemeModsPositive = PartyData.GetModsTheme((int)CurrentThemeType, false);
            _instance._currentThemeModsNegative = PartyData.GetModsTheme((int)CurrentThemeType, true);
        }
        /// <summary>
        /// These public lists are also exposed through the static properties below; LoadThemeMods
        /// replaces the list objects instead of adding to them.
        /// </summary>
        public List<NpcStatusDataController.StatusModE> _currentThemeModsNegative = new List<NpcStatusDataController.StatusModE>();
        public List<NpcStatusDataController.StatusModE> _currentThemeModsPositive = new List<NpcStatusDataController.StatusModE>();
        public static List<NpcStatusDataController.StatusModE> CurrentThemeModsPositive
        {
            get { return _instance._currentThemeModsPositive; }
            set { _instance._currentThemeModsPositive = value; }
        }

        public static List<NpcStatusDataController.StatusModE> CurrentThemeModsNegative
        {
            get { return _instance._currentThemeModsNegative; }
            set { _instance._currentThemeModsNegative = value; }
        }
        

        private ThemeSelectionWindow.ThemeTypeE _currenthemeType;
        public static ThemeSelectionWindow.ThemeTypeE CurrentThemeType
        {
            get { return _instance._currenthemeType; }
            set { _instance._currenthemeType = value; }
        }

        private ThemeSelectionWindow.RoomTypeE _currentRoomType;
        public static ThemeSelectionWindow.RoomTypeE CurrentRoomType
        {
            get { return _instance._currentRoomType; }
            set { _instance._currentRoomType = value; }
        }

        /// <summary>
        /// Clears the spawn requests and satisfied counts but keeps ZoneFansDict, which only
        /// SetZoneFansDict replaces.
        /// </summary>
        public static void ClearSpawnPeople()
        {
            Instance.peopleToSpawn.Clear();
            Instance.SatisfiedFansInZoneDict.Clear();
        }

        /// <summary>
        /// Raises a grade's satisfied count by one, but only while it stays below that grade's zone
        /// capacity. Missing entries read as 0 through TryGetValue, so a grade absent from
        /// ZoneFansDict never gains satisfied fans. Example: with capacity 6 and 5 satisfied, the
        /// count becomes 6; a further call leaves it at 6.
        /// </summary>
        public static void CheckSatisfiedFanAndAddToCrowd(PeopleGradeE type)
        {
            int satisfiedCount = 0;
            _instance.SatisfiedFansInZoneDict.TryGetValue(type, out satisfiedCount);
            int currentZoneFansCount = 0;
            _instance.ZoneFansDict.TryGetValue(type, out currentZoneFansCount);

            if (satisfiedCount < currentZoneFansCount)
            {
                satisfiedCount++;
                if (!Instance.SatisfiedFansInZoneDict.ContainsKey(type))
                {
                    Instance.SatisfiedFansInZoneDict.Add(type, satisfiedCount);
                }
                else
                {
                    Instance.SatisfiedFansInZoneDict[type] = satisfiedCount;
                }
            }
        }

        /// <summary>
        /// Replaces any earlier count for the grade instead of adding to it.
        /// </summary>
        public static void AddPeopleToSpawn(PeopleGradeE type, float count)
        {
            if (Instance.peopleToSpawn.ContainsKey(type))
            {
                Instance.peopleToSpawn[type] = count;
            }
            else
            {
                Instance.peopleToSpawn.Add(type, count);

            }
        }

        /// <summary>
        /// Returns 0 for a grade with no request.
        /// </summary>
        public static float GetPeopleToSpawnByType(PeopleGradeE type)
        {
            if (Instance.peopleToSpawn.ContainsKey(type))
            {
                return Instance.peopleToSpawn[type];
            }
            else {
                return 0;
            }
        }

        private int _invitedPeople;
        /// <summary>
        /// Read by GetInvitedPeopleCountText, which day-adjusts it before formatting.
        /// </summary>
        public int totalPossibleVisitors;

        /// <summary>
        /// Pool of visitor faces that RetrieveRandomVisitorData draws from and shrinks.
        /// </summary>
        private List<VisitorData> visitorsList = new List<VisitorData>();
        /// <summary>
        /// Appends more Common-grade faces for the current theme, without changing
        /// InvitedPeopleCount or maxGrade.
        /// </summary>
        public static void incVisitorList(int count)
        {
            _instance.visitorsList.AddRange(PartyData.GetRandomPeopleFaceByGrade(PeopleGradeE.Common, count, (int)_instance._currenthemeType));
        }
        /// <summary>
        /// Rebuilds the visitor pool for five grades in the order Common, Blue, Yellow, Red,
        /// Velvet. Each grade gets its truncated spawn request plus 5 faces. maxGrade ends as the
        /// grade with the largest draw, and because the comparison is strict, a tie keeps the
        /// earlier grade.
        /// </summary>
        public static void CreateVisitorsList()
        {
            _instance._finalCountPartyVisitors = 0;
            _instance._allVisitorsPayOnParty = 0;
            _instance.visitorsList.Clear();
            _instance.maxGrade = PeopleGradeE.Common;
            int oldCount = 0;
            int currentCount = 0;

            int themeType = (int)_instance._currenthemeType;
            // The fixed 5 per grade across five grades is the 25 subtracted at the end.
            currentCount = (int)GetPeopleToSpawnByType(PeopleGradeE.Common) + 5;
            _instance.visitorsList.AddRange(PartyData.GetRandomPeopleFaceByGrade(PeopleGradeE.Common, currentCount, themeType));
            if (oldCount < currentCount)
            {
                _instance.maxGrade = PeopleGradeE.Common;
                oldCount = currentCount;
            }
            currentCount = (int)GetPeopleToSpawnByType(PeopleGradeE.Blue) + 5;
            _instance.visitorsList.AddRange(PartyData.GetRandomPeopleFaceByGrade(PeopleGradeE.Blue, currentCount, themeType));
            if (oldCount < currentCount)
            {
                _instance.maxGrade = PeopleGradeE.Blue;
                oldCount = currentCount;
            }

            currentCount = (int)GetPeopleToSpawnByType(PeopleGradeE.Yellow) + 5;
            _instance.visitorsList.AddRange(PartyData.GetRandomPeopleFaceByGrade(PeopleGradeE.Yellow, currentCount, themeType));
            if (oldCount < currentCount)
            {
                _instance.maxGrade = PeopleGradeE.Yellow;
                oldCount = currentCount;
            }

            currentCount = (int)GetPeopleToSpawnByType(PeopleGradeE.Red) + 5;
            _instance.visitorsList.AddRange(PartyData.GetRandomPeopleFaceByGrade(PeopleGradeE.Red, currentCount, themeType));
            if (oldCount < currentCount)
            {
                _instance.maxGrade = PeopleGradeE.Red;
                oldCount = currentCount;
            }

            currentCount = (int)GetPeopleToSpawnByType(PeopleGradeE.Velvet) + 5;
            _instance.visitorsList.AddRange(PartyData.GetRandomPeopleFaceByGrade(PeopleGradeE.Velvet, currentCount, themeType));
            if (oldCount < currentCount)
            {
                _instance.maxGrade = PeopleGradeE.Velvet;
                oldCount = currentCount;
            }

            // Removes the 25 base faces, then adds the decor fun power as a truncated percentage.
            // Example: if each call returns the count asked for, requests of Common 10 and Blue 4
            // give draws of 15, 9, 5, 5 and 5, which is 39; 39 - 25 = 14; with decor power 50, 14
            // * 50 / 100 = 7. InvitedPeopleCount becomes 21 and maxGrade is Common.
            var decor =  (int)((_instance.visitorsList.Count - 25) * UObjectsController.GetAllFunPowerByType(UObjectBase.ObjectAiTypeE.Decor) / 100f);
            // Uses the plain setter, so no day adjustment is applied here.
            CalculationController.InvitedPeopleCount = _instance.visitorsList.Count - 25 + decor;
        }

        public static string GetInvitedPeopleCountText()
        {
            return DayEventsController.ProcessValueByDay(_instance.totalPossibleVisitors, DayEventsController.DayEventType.InvitedPeopleCount).ToString();
        }

        public static int getVisitorDataCount() { return _instance.visitorsList.Count; }

        /// <summary>
        /// Picks a random index (the int overload of Range excludes the upper bound), returns a
        /// clone and removes the original, so each face is handed out once. Returns null when the
        /// pool is empty or the chosen entry is null; a null entry stays in the list.
        /// </summary>
        public static VisitorData RetrieveRandomVisitorData()
        {
            VisitorData vd = null;
            if (_instance.visitorsList.Count > 0)
            {
                int rnd = UnityEngine.Random.Range(0, _instance.visitorsList.Count);
                VisitorData source = _instance.visitorsList[rnd];
                if (source != null)
                {
                    vd = VisitorData.Clone(source);
                    _instance.visitorsList.Remove(source);

                }
            }
            return vd;
        }

        /// <summary>
        /// Clears the per-party figures and the visitor pool, sets the likes count to 0 and then to
        /// the test data's value, and rebuilds the disappointment tallies. Entry fee, payment per
        /// person, electricity, theme type, spawn requests and the zone dictionaries keep their
        /// values.
        /// </summary>
        public static void ResetAllValues()
        {
            _instance._cost = 0;
            _instance._costMarketing = 0;
            _instance._costRoom = 0;
            _instance._timeRent = 0;
            _instance._personsCost = 0;
            _instance._gradeRoom = string.Empty;
            _instance._roomCapacity = 0;
            _instance._maxVisitorsBasedOnPlace = 0;
            _instance._equipmentCost = 0;
            _instance._currentRoomType = ThemeSelectionWindow.RoomTypeE.None;
            _instance._profit = 0;
            _instance._enjoyed = 0;
            _instance._equipmentCost = 0;
            _instance._invitedPeople = 0;
            _instance._profit = 0;
            _instance._supplyCost = 0;
            _instance._visitorsCountOnParty = 0;
            _instance._visitorsPayOnParty = 0;
            _instance._allVisitorsPayOnParty = 0;
            _instance.visitorsList.Clear();
            PlayerDataController.ChangeLikesCnt(0);
            PlayerDataController.ChangeLikesCnt(PlayerDataController.GetTestData().LikesCnt);
            _instance.DisReasonList.Clear();
            ResetDisappointmentList();
        }

        /// <summary>
        /// Replaces the capacities with the given counts times _funFromZoneMod. Add cannot meet a
        /// duplicate key, because the target was just cleared and the source is itself a
        /// dictionary.
        /// </summary>
        public static void SetZoneFansDict(Dictionary<PeopleGradeE, int> dict)
        {
            _instance.ZoneFansDict.Clear();
            foreach (KeyValuePair<PeopleGradeE, int> kvp in dict)
            {
                _instance.ZoneFansDict.Add(kvp.Key, kvp.Value * _instance._funFromZoneMod);
            }
        }

        /// <summary>
        /// Scales startPower by 1 plus the theme match and rounds; Mathf.RoundToInt sends halves to
        /// the even integer. Example: 10 and 0.25 give 12.5, which rounds to 12; 10 and 0.3 give
        /// 13.
        /// </summary>
        public static int CalcPower(int startPower, float acceptItemToTheme, float efficiency)
        {
            return Mathf.RoundToInt(startPower * (1 + acceptItemToTheme));
        }

        /// <summary>
        /// Returns 0 for a grade without a capacity entry.
        /// </summary>
        public static int GetCountFromZoneFunDict(PeopleGradeE grage)
        {
            int cnt = 0;
            _instance.ZoneFansDict.TryGetValue(grage, out cnt);
            return cnt;
        }

        /// <summary>
        /// Must run before UpdateDebugBalanceData, whose += throws on a missing key.
        /// </summary>
        public static void ResetDebugBalanceData()
        {
            _instance.debugBalanceData.Clear();

            _instance.debugBalanceData.Add(DebugBalanceE.Table, 0);
            _instance.debugBalanceData.Add(DebugBalanceE.GameBox, 0);
            _instance.debugBalanceData.Add(DebugBalanceE.Electricity, 0);
        }

        /// <summary>
        /// value defaults to 1, so a call without it counts one occurrence.
        /// </summary>
        public static void UpdateDebugBalanceData(DebugBalanceE type, int value = 1)
        {
            _instance.debugBalanceData[type] += value;
        }

        public static void incEnjoyList()
        {
            _instance._enjoyed++;
        }

        /// <summary>
        /// Adds value to the grade's tally for the reason and counts one event for the status,
        /// which is None when omitted. The grade needs an entry from ResetDisappointmentList and
        /// the reason a seeded key, or the indexing throws.
        /// </summary>
        public static void UpdateDisappointmentList(DisappointmentReasonsE type, PeopleGradeE grade, int value,
            NpcStatusDataController.StatusModE status = NpcStatusDataController.StatusModE.None)
        {
            _instance.DisappointmentList[grade].IncList(type, value);
            if (_instance.DisReasonList.ContainsKey(status))
            {
                _instance.DisReasonList[status]++;
            }
            else
            {
                _instance.DisReasonList.Add(status, 1);
            }
        }

        /// <summary>
        /// Creates fresh tallies for all six grades, including Closed, and seeds each one with
        /// zeroed reasons through clearList.
        /// </summary>
        public static void ResetDisappointmentList()
        {
            _instance.DisappointmentList[PeopleGradeE.Closed] = new DisappointmentListData();
            _instance.DisappointmentList[PeopleGradeE.Common] = new DisappointmentListData();
            _instance.DisappointmentList[PeopleGradeE.Blue] = new DisappointmentListData();
            _instance.DisappointmentList[PeopleGradeE.Red] = new DisappointmentListData();
            _instance.DisappointmentList[PeopleGradeE.Velvet] = new DisappointmentListData();
            _instance.DisappointmentList[PeopleGradeE.Yellow] = new DisappointmentListData();
            foreach (KeyValuePair<PeopleGradeE, DisappointmentListData> kvp in _instance.DisappointmentList)
            { kvp.Value.clearList(); }
        }

        public static int GetDisappointmentCountGrade(PeopleGradeE grade)
        {
            return _instance.DisappointmentList[grade].getCount();
        }

        /// <summary>
        /// Sums one reason over every grade's tally.
        /// </summary>
        public static int GetDisappointmentCountByReason(DisappointmentReasonsE reson)
        {
            int cnt = 0;
            foreach (KeyValuePair<PeopleGradeE, DisappointmentListData> kvp in _instance.DisappointmentList)
            {
                cnt += kvp.Value.GetFromList(reson);
            }
            return cnt;
        }
        /// <summary>
        /// Total of DisReasonList, which includes events recorded with status None.
        /// </summary>
        public static int GetDisCountByMod()
        {
            int cnt = 0;
            foreach (KeyValuePair<NpcStatusDataController.StatusModE, int> kvp in _instance.DisReasonList)
            {
                cnt += kvp.Value;
            }
            return cnt;
        }
        /// <summary>
        /// Returns 0 for a status that was never recorded.
        /// </summary>
        public static int GetDisByMod(NpcStatusDataController.StatusModE reson)
        {
            if (_instance.DisReasonList.ContainsKey(reson))
            {
                return _instance.DisReasonList[reson];
            }
            return 0;
        }

        /// <summary>
        /// Total over all grades and all reasons.
        /// </summary>
        public static int GetAllDisappointmentCount()
        {
            int cnt = 0;
            foreach (KeyValuePair<PeopleGradeE, DisappointmentListData> kvp in _instance.DisappointmentList)
            {
                cnt += kvp.Value.getCount();
            }
            return cnt;
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        public static void PrintDebugBalanceData()
        {
        }
    }
}
