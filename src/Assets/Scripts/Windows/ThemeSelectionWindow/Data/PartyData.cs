/*
 * Loads the game's data tables as JSON and keeps them in one shared instance, which the rest of
 * the game reads through static lookups. Load gives the whole table list to a single
 * XmlLoaderRequest, passing each table's remote address, its local path and a parse method. Each
 * parse method fills or replaces one collection on the instance. When every request has finished,
 * the queued completion callbacks run once and the loaded flag is set. After that, Load just runs
 * new callbacks until ChanageLanguage clears the flag. LoadDialogLocalisation fetches the two
 * dialogue tables on its own path.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    using Pathfinding.Serialization.JsonFx;
    using Assets.Dialogue_System.TestDialogs;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.AppData;
    using Assets.Scripts.Controllers.Audio;
    using Assets.Scripts.Controllers.Engine;
    using Assets.Scripts.Controllers.Game;
    using Assets.Scripts.Controllers.UObjects;
    using Assets.Scripts.Npc;
    using Assets.Scripts.WorldMap;
    using Assets.Scripts.Windows.GameOverWindow;
    using Assets.Scripts.Windows.MobileTabletWindow;
    using Assets.Scripts.Windows.ThemeSelectionWindow;
    using Assets.Scripts.Windows.WinScreenWindow;
    using UnityEngine;

    /// <summary>
    /// Instance fields hold the parsed tables, and every public member is static and reaches them
    /// through the single _instance.
    /// </summary>
    public class PartyData
    {
        /// <summary>
        /// Created eagerly when the type is first touched, so the static getters never see a null
        /// instance. The collections in it start empty until a load fills them.
        /// </summary>
        private static readonly PartyData _instance = new PartyData();

        /// <summary>
        /// Exposes the shared object, though every member shown here is static and uses _instance
        /// directly.
        /// </summary>
        public static PartyData Instance { get { return _instance; } }
        /// <summary>
        /// Always reloads the two dialogue localisation tables. It does not check _isLoad, and it
        /// leaves the gameplay tables and the loaded flag as they are.
        /// </summary>
        public static GameObject LoadDialogLocalisation(Action onComplete, bool alwaysLocal = false)
        {
            // Queued on the same list Load uses, so whichever load finishes first runs this
            // callback along with any others already queued.
            AddOnCompleteAction(onComplete);
            // Only logs the flag, because this path reloads whether or not the gameplay tables are
            // already loaded.
            Debug.Log("_instance._isLoad: " + _instance._isLoad);

            // A fresh GameObject hosts the loader component. It is returned to the caller, and
            // this method never destroys it.
            var loaderRequestGameObject = new GameObject("loader");
            // The two requests below share this one component, which is what lets OnFinishAll wait
            // for both of them.
            var xmlLoader = loaderRequestGameObject.AddComponent<XmlLoaderRequest>();

            //Conversation titles localisation
            xmlLoader.StartLoad(_googleDrive + convTitlesLocalisationName, localPath + convTitlesLocalisationName, ParseConvTitlesLocalisation, () => { Debug.Log("No such file"); }, false);

            //Diag entrys localisation
            xmlLoader.StartLoad(_googleDrive + diagEntrysLocalisationName, localPath + diagEntrysLocalisationName, ParseDiagEntrysLocalisation, () => { Debug.Log("No such file"); }, false);

            //After load all
            xmlLoader.OnFinishAll(() =>
            {
                // Runs when both localisation requests have finished, after their parse callbacks
                // have replaced the two lists.
                Debug.Log("___Oncomplete load DIALOG LOCALISATION DATA");
                // Drains the shared callback list, including callbacks queued by Load that have
                // not run yet.
                OnCompleteLoad();
            });

            // The caller receives the host object, for example to keep track of the loader while
            // it runs.
            return loaderRequestGameObject;
        }
        /// <summary>
        /// Replaces the list instance rather than clearing it, so a list fetched earlier through
        /// GetConversationTitleList keeps its old contents.
        /// </summary>
        private static void ParseConvTitlesLocalisation(string str)
        {
            // Expects a JSON array of title records, and the result is copied into a new list.
            var _data = JsonReader.Deserialize<ConvLocalisationTitlesData[]>(str);
            _instance._convTitlesLocalisationList = _data.ToList();
        }
        /// <summary>
        /// Works like the titles parser: it deserialises an array and swaps in a new list object.
        /// </summary>
        private static void ParseDiagEntrysLocalisation(string str)
        {
            var _data = JsonReader.Deserialize<DiagEntryLocData[]>(str);
            _instance._diagEntrysLocalisationList = _data.ToList();
        }
        /// <summary>
        /// Returns the live list, so a caller who changes it changes the stored data until the next
        /// reload swaps in a new list.
        /// </summary>
        public static List<ConvLocalisationTitlesData> GetConversationTitleList() { return _instance._convTitlesLocalisationList; }
        public static List<DiagEntryLocData> GetDialogEntrysList() { return _instance._diagEntrysLocalisationList; }

        /// <summary>
        /// Runs onComplete once the gameplay tables are present. If they are already loaded it does
        /// so at once and returns null. Otherwise it returns the GameObject hosting the loader.
        /// </summary>
        public static GameObject Load(Action onComplete, bool alwaysLocal = true)
        {
            // The language is read from the game options only while it is still unset. After that
            // it changes only through ChanageLanguage.
            if (string.IsNullOrEmpty(lang)) lang = GameOptionsController.Instance.Language;
            // The callback is queued before the loaded check, so the immediate path below runs it
            // together with anything queued earlier.
            AddOnCompleteAction(onComplete);

            // With data already loaded there is no loader, and callers must handle the null
            // return.
            if (_instance._isLoad)
            {
                // Runs and clears the queue synchronously, before Load returns.
                OnCompleteLoad();
                return null;
            }
            // Empties the tables in place, so references held to those collections see them empty
            // until their parsers refill them.
            ClearAllData();

            // The new host object carries one XmlLoaderRequest for every table below.
            var loaderRequestGameObject = new GameObject("loader");
            // Every StartLoad call and the final OnFinishAll are registered on this one component.
            var xmlLoader = loaderRequestGameObject.AddComponent<XmlLoaderRequest>();

            //AUDIO
            xmlLoader.StartLoad(_googleDrive + audioFileName, localPath + audioFileName, ParseAudio, () => { Debug.Log("No such file. AudioData"); }, true);

            //QUESTS
            xmlLoader.StartLoad(_googleDrive + questsFileName + "_" + lang, localPath + questsFileName + "_" + lang, ParseQuest, () => { Debug.Log("No such file. QuestsData"); }, true);
            // Localised tables append an underscore and the language to both addresses. With lang
            // set to "en", this one reads "PartyData/QuestTriggers_en" locally.
            xmlLoader.StartLoad(_googleDrive + questTriggersFileName + "_" + lang, localPath + questTriggersFileName + "_" + lang, ParseQuestTriggers, () => { Debug.Log("No such file. QuestTriggers"); }, true);
            xmlLoader.StartLoad(_googleDrive + themesFileName + "_" + lang, localPath + themesFileName + "_" + lang, ParseThemes, () => { Debug.Log("No such file"); }, true);
            xmlLoader.StartLoad(_googleDrive + dialogNpcFileName + "_" + lang, localPath + dialogNpcFileName + "_" + lang, ParseDialogNpc, () => { Debug.Log("No such file"); }, true);
            xmlLoader.StartLoad(_googleDrive + placesFileName, localPath + placesFileName, ParsePlaces, () => { Debug.Log("No such file"); }, true);
            xmlLoader.StartLoad(_googleDrive + roomsFileName + "_" + lang, localPath + roomsFileName + "_" + lang, ParseRooms, () => { Debug.Log("No such file"); }, true);
            xmlLoader.StartLoad(_googleDrive + advertiseFileName, localPath + advertiseFileName, ParseAdvertise, () => { Debug.Log("No such file"); }, true);
            // The remote address gets an extra mirrow=true parameter, while the local path stays
            // the plain table name.
            xmlLoader.StartLoad(_googleDrive + visitorsFileName + "&mirrow=true", localPath + visitorsFileName, ParseVisitors, () => { Debug.Log("No such file"); }, true);
            xmlLoader.StartLoad(_googleDrive + itemsFileName + "_" + lang, localPath + itemsFileName + "_" + lang, ParseItems, () => { Debug.Log("No such file. Items"); }, true);
            xmlLoader.StartLoad(_googleDrive + personFileName + "_" + lang, localPath + personFileName + "_" + lang, ParsePerson, () => { Debug.Log("No such file. Person"); }, true);
            xmlLoader.StartLoad(_googleDrive + crowdMapFileName, localPath + crowdMapFileName, ParseCrowdsSpawn, () => { Debug.Log("No such file. CrowdMap"); }, true);
            xmlLoader.StartLoad(_googleDrive + feedFileName + "_" + lang, localPath + feedFileName + "_" + lang, ParseFeed, () => { Debug.Log("No such file. Feed"); }, true);
            xmlLoader.StartLoad(_googleDrive + expFileName, localPath + expFileName, ParseExp, () => { Debug.Log("No such file. Exp"); }, true);

            xmlLoader.StartLoad(_googleDrive + dayEventsFileName + "_" + lang, localPath + dayEventsFileName + "_" + lang, ParseDayEvents, () => { Debug.Log("No such file. DayEvents"); }, true);
            xmlLoader.StartLoad(_googleDrive + dayTriggersFileName + "_" + lang, localPath + dayTriggersFileName + "_" + lang, ParseDayTriggers, () => { Debug.Log("No such file. DayTriggers"); }, true);
            xmlLoader.StartLoad(_googleDrive + calendarFileName, localPath + calendarFileName, ParseCalendar, () => { Debug.Log("No such file. Calendar"); }, true);
            xmlLoader.StartLoad(_googleDrive + peopleTmplFileName, localPath + peopleTmplFileName, ParsePeoplesTemplateData, () => { Debug.Log("No such file. PeopleTmplData"); }, true);

            xmlLoader.StartLoad(_googleDrive + popUpFileName, localPath + popUpFileName, ParsePopUp, () => { Debug.Log("No such file. PopUpData"); }, true);
            xmlLoader.StartLoad(_googleDrive + tipFileName + "_" + lang, localPath + tipFileName + "_" + lang, ParseTip, () => { Debug.Log("No such file. TipData"); }, true);
            xmlLoader.StartLoad(_googleDrive + eventsFileName + "_" + lang, localPath + eventsFileName + "_" + lang, ParseEvents, () => { Debug.Log("No such file. Events"); }, true);

            xmlLoader.StartLoad(_googleDrive + decorBehFileName, localPath + decorBehFileName, ParseDecorBeh, () => { Debug.Log("No such file. DecorBeh"); }, true);
            // Also has the extra remote parameter, and its parse method does nothing with the text
            // it receives.
            xmlLoader.StartLoad(_googleDrive + compatibilityDecorFileName + "&mirrow=true", localPath + compatibilityDecorFileName, ParseCompatibilityDecor, () => { Debug.Log("No such file. CompatibilityDecor"); }, true);

            xmlLoader.StartLoad(_googleDrive + hintFileName + "_" + lang, localPath + hintFileName + "_" + lang, ParseHints, () => { Debug.Log("No such file. Hint"); }, true);
            xmlLoader.StartLoad(_googleDrive + topPersonFileName, localPath + topPersonFileName, ParseTopPersonData, () => { Debug.Log("No such file. Top"); }, true);
            xmlLoader.StartLoad(_googleDrive + topPersonNamesFileName + "_" + lang, localPath + topPersonNamesFileName + "_" + lang, ParseTopPersonNames, () => { Debug.Log("No such file. TopPersons"); }, true);
            xmlLoader.StartLoad(_googleDrive + gameRanksFileName + "_" + lang, localPath + gameRanksFileName + "_" + lang, ParseGameRanks, () => { Debug.Log("No such file. Ranks"); }, true);

            // Fires once after every request above has finished, whether it succeeded or hit its
            // failure callback.
            xmlLoader.OnFinishAll(() =>
            {
                // Callbacks run before the flag is set, so a Load called from inside one still
                // sees the flag as false and starts a new load.
                OnCompleteLoad();
                // From here on, Load skips loading and goes straight to the callbacks until
                // ChanageLanguage clears this flag.
                _instance._isLoad = true;
            });

            // The caller receives the loader host object while its requests are still in progress.
            return loaderRequestGameObject;
        }
        /// <summary>
        /// Records the new language and marks the data as stale, but does not reload anything
        /// itself. The next Load call fetches the language-suffixed tables again. newLang must not
        /// be null.
        /// </summary>
        public static void ChanageLanguage(string newLang)
        {
            // Setting the same language again keeps the loaded data and the flag unchanged.
            if (newLang.Equals(lang))
            {
                return;
            }

            lang = newLang;
            // Clearing the flag makes the next Load call run ClearAllData and fetch every table
            // again.
            _instance._isLoad = false;
        }

        /// <summary>
        /// Callbacks wait in this list until a load finishes, or until the next Load call when data
        /// is already present.
        /// </summary>
        public static void AddOnCompleteAction(Action act) { _instance._onCompleteActionList.Add(act); }
        /// <summary>
        /// Removes one matching delegate, which lets a caller cancel its callback before a pending
        /// load completes.
        /// </summary>
        public static void RemoveOnCompleteAction(Action act) { _instance._onCompleteActionList.Remove(act); }
        /// <summary>
        /// Runs each queued callback in order and then empties the list, so every callback fires at
        /// most once per queueing.
        /// </summary>
        private static void OnCompleteLoad()
        {
            // Count is read again on every pass, so a callback that queues another one during the
            // loop also gets it run in this same drain.
            for (int i = 0; i < _instance._onCompleteActionList.Count; i++)
            {
                // Null delegates are skipped rather than invoked, so queueing null is harmless.
                if (_instance._onCompleteActionList[i] != null)
                {
                    _instance._onCompleteActionList[i]();
                }
            }
            // Clearing after the loop also discards the callbacks that were added while it ran.
            _instance._onCompleteActionList.Clear();
        }

        /// <summary>
        /// Prefix for local copies. Each table's local path is this prefix plus its name, and the
        /// localised tables add an underscore and the language.
        /// </summary>
        public readonly static string localPath = "PartyData/";

        public readonly static string themesFileName = "Theme";
        public readonly static string dialogNpcFileName = "DialogNpc";
        public readonly static string placesFileName = "Place";
        public readonly static string roomsFileName = "Room";
        public readonly static string visitorsFileName = "Visitors";
        public readonly static string advertiseFileName = "Advertise";
        public readonly static string itemsFileName = "Item";
        public readonly static string personFileName = "Person";
        public readonly static string crowdMapFileName = "CrowdMap";
        public readonly static string feedFileName = "Feed";

        public readonly static string dayEventsFileName = "DayEvents";
        public readonly static string dayTriggersFileName = "DayTriggers";
        public readonly static string expFileName = "Exp";

        public readonly static string calendarFileName = "Calendar";
        public readonly static string peopleTmplFileName = "PeopleTmpl";
        public readonly static string tipFileName = "Tip";
        public readonly static string popUpFileName = "PopUp";
        public readonly static string eventsFileName = "Events";

        public readonly static string decorBehFileName = "DecorBeh";
        public readonly static string compatibilityDecorFileName = "CompatibilityDecor";
        public readonly static string hintFileName = "Hint";
        public readonly static string audioFileName = "AudioData";
        public readonly static string questsFileName = "QuestsData";
        public readonly static string questTriggersFileName = "QuestTriggers";
        public readonly static string topPersonFileName = "Top";
        public readonly static string topPersonNamesFileName = "TopPersons";
        public readonly static string gameRanksFileName = "GameRanks";

        public readonly static string convTitlesLocalisationName = "ConversationTitlesList";
        public readonly static string diagEntrysLocalisationName = "DialogEntriesList";

        /// <summary>
        /// Base remote address. Each request appends a table name, plus an underscore and the
        /// language for localised tables, as the tableName query value.
        /// </summary>
        public readonly static string _googleDrive = "https://script.google.com/macros/s/YOUR_SCRIPT_DEPLOYMENT_ID/exec?tableName=";

        /// <summary>
        /// Static and shared by all loads. It stays null until the first Load copies the option
        /// language, or until ChanageLanguage sets it.
        /// </summary>
        private static string lang;

        /// <summary>
        /// True only after a full Load has finished. ChanageLanguage clears it, and
        /// LoadDialogLocalisation never sets it.
        /// </summary>
        private bool _isLoad;

        /// <summary>
        /// Filled only by LoadDialogLocalisation. ClearAllData does not touch these two lists.
        /// </summary>
        private List<ConvLocalisationTitlesData> _convTitlesLocalisationList = new List<ConvLocalisationTitlesData>();
        private List<DiagEntryLocData> _diagEntrysLocalisationList = new List<DiagEntryLocData>();
        /// <summary>
        /// Keyed by theme id. GetThemeData and GetPartyType cast the theme enum to int to find an
        /// entry.
        /// </summary>
        private Dictionary<int, ThemeData> _themesDataDic = new Dictionary<int, ThemeData>();
        private Dictionary<int, DialogNpcData> _dialogNpcDataDic = new Dictionary<int, DialogNpcData>();
        private Dictionary<int, PlaceData> _placesDataDic = new Dictionary<int, PlaceData>();
        private Dictionary<int, MapInflectorData> _crowdMapDataDic = new Dictionary<int, MapInflectorData>();
        private Dictionary<int, PersonData> _personDataDic = new Dictionary<int, PersonData>();
        private Dictionary<int, NotificationData> _feedDataDic = new Dictionary<int, NotificationData>();
        private Dictionary<int, DayEventData> _dayEventsDic = new Dictionary<int, DayEventData>();
        private Dictionary<int, DayTriggerData> _dayTriggersDic = new Dictionary<int, DayTriggerData>();
        private Dictionary<int, ExpData> _expDataDic = new Dictionary<int, ExpData>();
        private Dictionary<int, CalendarData> _calendarDataDic = new Dictionary<int, CalendarData>();
        /// <summary>
        /// After ParsePeoplesTemplateData runs, every defined grade has a list, which may be empty.
        /// </summary>
        private Dictionary<PeopleGradeE, List<PeopleTemplData>> _peopleTemplDataDic = new Dictionary<PeopleGradeE, List<PeopleTemplData>>();

        /// <summary>
        /// The list tables are replaced by new list objects when they are parsed, unlike the
        /// dictionaries, which are cleared and refilled in place.
        /// </summary>
        private List<RoomData> _roomsList = new List<RoomData>();
        private List<PartyItemData> _itemsList = new List<PartyItemData>();
        private List<VisitorsData> _visitors = new List<VisitorsData>();
        private List<AdvertiseData> _advertiseData = new List<AdvertiseData>();
        private List<TipData> _tipDataList = new List<TipData>();
        private List<PopUpData> _popUpDataList = new List<PopUpData>();
        private List<EventData> _eventsList = new List<EventData>();
        private List<AudioData> _audioList = new List<AudioData>();
        private List<QuestsData> _questsList = new List<QuestsData>();
        private List<TopPersonData> _topPersonList = new List<TopPersonData>();
        private List<TopPersonName> _topPersonNameList = new List<TopPersonName>();
        private List<GameRanks> _gameRanksList = new List<GameRanks>();

        /// <summary>
        /// Unlike the other dictionaries, its parser adds to it without clearing first. It is
        /// emptied by ClearAllData, which Load calls before loading.
        /// </summary>
        private Dictionary<int, QuestTriggers> _questTriggersList = new Dictionary<int, QuestTriggers>();
        /// <summary>
        /// Keyed by the record's name field, which GetDecorBehData matches against an enum member's
        /// ToString text.
        /// </summary>
        private Dictionary<string, DecorBehData> _decorBehDataDic = new Dictionary<string, DecorBehData>();
        private Dictionary<int, HintData> _hintDataDic = new Dictionary<int, HintData>();

        /// <summary>
        /// Created with the instance and never reloaded or cleared by any of the methods here.
        /// </summary>
        private FeedUIData _feedUIData = new FeedUIData();
        private WinScreenData _winScreenData = new WinScreenData();

        /// <summary>
        /// Per person id: Item1 holds the mods parsed from the positive field and Item2 those from
        /// the negative field. ClearAllData leaves both mod maps alone, and their parsers clear
        /// them.
        /// </summary>
        private Dictionary<int, Tuple<List<NpcStatusDataController.StatusModE>, List<NpcStatusDataController.StatusModE>>> _personMods = new Dictionary<int, Tuple<List<NpcStatusDataController.StatusModE>, List<NpcStatusDataController.StatusModE>>>();
        private Dictionary<int, Tuple<List<NpcStatusDataController.StatusModE>, List<NpcStatusDataController.StatusModE>>> _themeMods = new Dictionary<int, Tuple<List<NpcStatusDataController.StatusModE>, List<NpcStatusDataController.StatusModE>>>();
        /// <summary>
        /// Pending completion callbacks. Load and LoadDialogLocalisation share this list.
        /// </summary>
        private List<Action> _onCompleteActionList = new List<Action>();

        //===================================================================
        //=============== XML to Data =======================================
        private static void ParseAcceptTheme(string str) { }
        private static void ParseAcceptItem(string str) { }

        private static void ParseCompatibilityDecor(string str)
        { }
        /// <summary>
        /// Rebuilds the decor behaviour map keyed by name. A duplicate name makes Dictionary.Add
        /// throw partway through, leaving a partial map.
        /// </summary>
        private static void ParseDecorBeh(string str)
        {
            var _data = JsonReader.Deserialize<DecorBehData[]>(str);
            // Clears in place, so references to this map see the new contents after parsing.
            _instance._decorBehDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._decorBehDataDic.Add(_data[i].name, _data[i]);
            }
        }
        public static float GetCompatibilityDecor(int id_1, int id_2)
        {
            float val = 0f;
            return val;
        }
        /// <summary>
        /// Returns null when no record's name matches the enum member name exactly. The dictionary
        /// uses the default case-sensitive string comparison.
        /// </summary>
        public static DecorBehData GetDecorBehData(DecorBehController.DecorBehTypeE decorType)
        {
            DecorBehData data = null;
            // TryGetValue sets data to null on a miss, so a missing key gives null rather than an
            // exception.
            _instance._decorBehDataDic.TryGetValue(decorType.ToString(), out data);
            return data;
        }

        //=== ROOMS ===
        private static void ParseRooms(string str)
        {
            var _data = JsonReader.Deserialize<RoomData[]>(str);
            // Swaps in a new list in file order, and rooms are not sorted by id.
            _instance._roomsList = _data.ToList();
        }
        /// <summary>
        /// Keeps visitors sorted by id ascending. GetRandomPeopleFaceByTheme looks them up by id,
        /// where id is a theme id.
        /// </summary>
        private static void ParseVisitors(string str)
        {
            var _data = JsonReader.Deserialize<VisitorsData[]>(str);
            _instance._visitors = _data.ToList();
            // OrderBy is a stable sort, so visitors with equal ids keep their order from the file.
            _instance._visitors = _instance._visitors.OrderBy(e => e.id).ToList();
        }
        /// <summary>
        /// Items are stored sorted by id ascending. For example, ids 5, 2, 9 in the file end up as
        /// 2, 5, 9.
        /// </summary>
        private static void ParseItems(string str)
        {
            var _data = JsonReader.Deserialize<PartyItemData[]>(str);
            _instance._itemsList = _data.ToList();
            _instance._itemsList = _instance._itemsList.OrderBy(e => e.id).ToList();
        }
        //=== THEMES ===
        private static void ParseThemes(string str)
        {
            var _data = JsonReader.Deserialize<ThemeData[]>(str);
            // Both theme maps are cleared before refilling, so they hold exactly the same set of
            // ids.
            _instance._themesDataDic.Clear();

            // The mod tuples are rebuilt in step with the theme records. A duplicate theme id
            // throws on the first Add, before the second map is touched for that row.
            _instance._themeMods.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._themesDataDic.Add(_data[i].id, _data[i]);
                // Item1 is built from the positive text and Item2 from the negative text.
                // GetModsTheme returns one of them depending on its flag.
                _instance._themeMods.Add(_data[i].id, Tuple.Create(ModsController.GetModsFromString(_data[i].positive), ModsController.GetModsFromString(_data[i].negative)));
            }
        }
        //=== DIALOG NPC ===
        private static void ParseDialogNpc(string str)
        {
            // Keyed by id, and a repeated id in the table makes Add throw.
            var _data = JsonReader.Deserialize<DialogNpcData[]>(str);
            _instance._dialogNpcDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                // GetDialogNpcDataDic exposes this same dictionary, so callers see refills as they
                // happen.
                _instance._dialogNpcDataDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== ADVERTISE ===
        private static void ParseAdvertise(string str)
        {
            // Stored sorted by cost ascending. For example, costs 50, 10, 30 become 10, 30, 50.
            var _data = JsonReader.Deserialize<AdvertiseData[]>(str);
            _instance._advertiseData = _data.ToList();
            // Equal costs keep their file order because OrderBy is stable.
            _instance._advertiseData = _instance._advertiseData.OrderBy(e => e.cost).ToList();
        }

        //=== PLACES ===
        private static void ParsePlaces(string str)
        {
            // Places are keyed by id. GetPlaceData(BackgroundTypeE) casts the enum to int to look
            // one up.
            var _data = JsonReader.Deserialize<PlaceData[]>(str);
            _instance._placesDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._placesDataDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== PERSON ===
        private static void ParsePerson(string str)
        {
            // People records and their mod tuples are rebuilt together from the same array.
            PersonData[] _data = JsonReader.Deserialize<PersonData[]>(str);
            _instance._personDataDic.Clear();

            // ClearAllData does not clear the person map or its mods. They are emptied here just
            // before refilling.
            _instance._personMods.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._personDataDic.Add(_data[i].id, _data[i]);
                // Item1 holds positive mods and Item2 negative ones, as GetModsPerson expects.
                _instance._personMods.Add(_data[i].id, Tuple.Create(ModsController.GetModsFromString(_data[i].positive), ModsController.GetModsFromString(_data[i].negative)));
            }
        }
        //=== CROWD SPAWNS
        private static void ParseCrowdsSpawn(string str)
        {
            // Crowd map entries are keyed by the record's Id property, spelled with a capital
            // letter unlike the other tables.
            var _data = JsonReader.Deserialize<MapInflectorData[]>(str);
            _instance._crowdMapDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._crowdMapDataDic.Add(_data[i].Id, _data[i]);
            }
        }
        //=== HINTS
        private static void ParseHints(string str)
        {
            // Hints are keyed by numeric id. GetHintData(string) scans the values for a matching
            // key instead.
            var _data = JsonReader.Deserialize<HintData[]>(str);
            _instance._hintDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._hintDataDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== AUDIO
        private static void ParseAudio(string str)
        {
            // Audio rows are kept in file order, as a new list.
            var _data = JsonReader.Deserialize<AudioData[]>(str);
            _instance._audioList = _data.ToList();
        }
        /// <summary>
        /// Quest rows are kept in file order, and GetQuestsList returns this live list.
        /// </summary>
        private static void ParseQuest(string str)
        {
            var _data = JsonReader.Deserialize<QuestsData[]>(str);
            _instance._questsList = _data.ToList();
        }
        private static void ParseTopPersonData(string str)
        {
            var _data = JsonReader.Deserialize<TopPersonData[]>(str);
            _instance._topPersonList = _data.ToList();
        }
        private static void ParseTopPersonNames(string str)
        {
            var _data = JsonReader.Deserialize<TopPersonName[]>(str);
            _instance._topPersonNameList = _data.ToList();
        }
        private static void ParseGameRanks(string str)
        {
            var _data = JsonReader.Deserialize<GameRanks[]>(str);
            _instance._gameRanksList = _data.ToList();
        }
        /// <summary>
        /// Adds every trigger by id without clearing first, so a repeated id, within the file or
        /// left from an earlier parse, makes Add throw.
        /// </summary>
        private static void ParseQuestTriggers(string str)
        {
            var _data = JsonReader.Deserialize<QuestTriggers[]>(str);
            // No null check here, unlike the day event and day trigger parsers.
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._questTriggersList.Add(_data[i].id, _data[i]);
            }
        }
        //========= MODS
        public static List<NpcStatusDataController.StatusModE> GetModsPerson(int id, bool IsNegative)
        {
            // Returns null when the person id has no entry. Otherwise it returns the stored list
            // itself, not a copy.
            Tuple<List<NpcStatusDataController.StatusModE>, List<NpcStatusDataController.StatusModE>> tuple = null;
            List<NpcStatusDataController.StatusModE> result = null;
            if (_instance._personMods.TryGetValue(id, out tuple))
            {
                result = !IsNegative ? tuple.Item1 : tuple.Item2;
            }
            return result;
        }
        /// <summary>
        /// Mirrors GetModsPerson for themes: IsNegative false picks the positive list (Item1) and
        /// true picks the negative list (Item2).
        /// </summary>
        public static List<NpcStatusDataController.StatusModE> GetModsTheme(int id, bool IsNegative)
        {
            Tuple<List<NpcStatusDataController.StatusModE>, List<NpcStatusDataController.StatusModE>> tuple = null;
            List<NpcStatusDataController.StatusModE> result = null;
            if (_instance._themeMods.TryGetValue(id, out tuple))
            {
                result = !IsNegative ? tuple.Item1 : tuple.Item2;
            }
            return result;
        }

        //===================================================================
        //=============== Get Functions =======================================
        public static HintData GetHintData(int id)
        {
            // Returns null for an unknown hint id.
            HintData data = null;
            _instance._hintDataDic.TryGetValue(id, out data);
            return data;
        }
        /// <summary>
        /// Linear search over all hints in dictionary enumeration order. Returns the first hint
        /// whose key equals the argument, or null when none does.
        /// </summary>
        public static HintData GetHintData(string key)
        {
            return _instance._hintDataDic.Values.ToList().Find(e => e.key.Equals(key));
        }
        //=== CROWD MAP
        public static MapInflectorData GetInflectorData(int id)
        {
            // Returns null when no crowd map entry has this id.
            MapInflectorData data = null;
            if (_instance._crowdMapDataDic.ContainsKey(id))
            {
                _instance._crowdMapDataDic.TryGetValue(id, out data);
            }
            return data;
        }
        /// <summary>
        /// Returns the first event whose day and month match, ignoring the year, or null if none
        /// does. Among several matches, enumeration order decides.
        /// </summary>
        public static DayEventData GetDayEventData(int day, int month)
        {
            DayEventData data = null;

            // Linear scan over the whole map, because events are keyed by id, not by date.
            foreach (KeyValuePair<int, DayEventData> it in _instance._dayEventsDic)
            {
                if (it.Value.day == day && it.Value.month == month)
                {
                    data = it.Value;
                    break;
                }
            }

            return data;
        }
        /// <summary>
        /// Builds a new list each call, so changing the list does not change the map, though the
        /// records inside are the stored objects.
        /// </summary>
        public static List<DayTriggerData> GetDayTriggersList()
        {
            return _instance._dayTriggersDic.Values.ToList();
        }
        /// <summary>
        /// A new list of the stored event records, in dictionary enumeration order.
        /// </summary>
        public static List<DayEventData> GetDayEventsList()
        {
            return _instance._dayEventsDic.Values.ToList(); ;
        }
        //=== FEED
        private static void ParseFeed(string str)
        {
            // Feed notifications are keyed by id, and GetFeedData returns this dictionary itself.
            var _data = JsonReader.Deserialize<NotificationData[]>(str);
            _instance._feedDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                _instance._feedDataDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== DAY EVENTS
        private static void ParseDayEvents(string str)
        {
            // Rows that deserialise to null are skipped, so blank entries in the array do not
            // throw.
            DayEventData[] _data = JsonReader.Deserialize<DayEventData[]>(str);

            _instance._dayEventsDic.Clear();

            for (int i = 0; i < _data.Length; i++)
            {
                // Skipping nulls matters because reading the id of a null row would throw.
                if (_data[i] == null)
                {
                    continue;
                }

                _instance._dayEventsDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== DAY TRIGGERS
        private static void ParseDayTriggers(string str)
        {
            // Same null-skipping rule as the day events parser.
            DayTriggerData[] _data = JsonReader.Deserialize<DayTriggerData[]>(str);

            _instance._dayTriggersDic.Clear();

            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] == null)
                {
                    continue;
                }
                _instance._dayTriggersDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== EXP
        private static void ParseExp(string str)
        {
            // Experience rows are keyed by level number. GetLevel, GetExp and GetLevelTag all read
            // the key as the level.
            ExpData[] _data = JsonReader.Deserialize<ExpData[]>(str);
            _instance._expDataDic.Clear();
            for (int i = 0; i < _data.Length; i++)
            {
                // A repeated level id makes Add throw.
                _instance._expDataDic.Add(_data[i].id, _data[i]);
            }
        }
        //=== CALENDAR
        private static void ParseCalendar(string str)
        {
            // Calendar rows are keyed by id. The date getters below scan the values for matching
            // day, month and year fields.
            CalendarData[] _data = JsonReader.Deserialize<CalendarData[]>(str);

            _instance._calendarDataDic.Clear();

            for (int i = 0; i < _data.Length; i++)
            {
                _instance._calendarDataDic.Add(_data[i].id, _data[i]);
            }
        }
        //============ TIP
        private static void ParseTip(string str)
        {
            // Tip rows are kept in file order. GetTipMessage finds one by comparing its id with
            // the tip enum cast to int.
            TipData[] _data = JsonReader.Deserialize<TipData[]>(str);
            _instance._tipDataList = _data.ToList();
        }
        //============ EVENTS
        private static void ParseEvents(string str)
        {
            // Event rows are kept in file order. The name lookups below return the first row with
            // a given name.
            EventData[] _data = JsonReader.Deserialize<EventData[]>(str);
            _instance._eventsList = _data.ToList();
        }
        //============ POPUP
        private static void ParsePopUp(string str)
        {
            // Popup rows are kept in file order, and GetPopUpDataID returns the first row with a
            // given id.
            PopUpData[] _data = JsonReader.Deserialize<PopUpData[]>(str);
            _instance._popUpDataList = _data.ToList();
        }
        //============ PEOPLE TMPL
        private static void ParsePeoplesTemplateData(string str)
        {
            // Groups person templates by grade into one list per enum value.
            PeopleTemplData[] _data = JsonReader.Deserialize<PeopleTemplData[]>(str);

            _instance._peopleTemplDataDic.Clear();
            // Seeding an empty list for every defined grade means GetPeopleTmplList never misses
            // after this parse, even for a grade with no rows.
            foreach (PeopleGradeE grade in Enum.GetValues(typeof(PeopleGradeE)))
            {
                _instance._peopleTemplDataDic.Add(grade, new List<PeopleTemplData>());
            }

            // Rows keep their file order inside each grade's list.
            for (int i = 0; i < _data.Length; i++)
            {
                // A row whose grade is not a defined enum value has no seeded list and is dropped.
                if (_instance._peopleTemplDataDic.ContainsKey(_data[i].grade))
                {
                    _instance._peopleTemplDataDic[_data[i].grade].Add(_data[i]);
                }
            }
        }

        /// <summary>
        /// Returns the first popup with this id, or null when there is none.
        /// </summary>
        public static PopUpData GetPopUpDataID(int id)
        {
            return _instance._popUpDataList.Find(e => e.id == id);
        }
        //================== Data structure Getters =================== 
        public static List<PeopleTemplData> GetPeopleTmplList(PeopleGradeE grade)
        {
            // The new list here is discarded, because TryGetValue overwrites data with null on a
            // miss. An unknown grade, or a call before the templates are parsed or after
            // ClearAllData, returns null.
            List<PeopleTemplData> data = new List<PeopleTemplData>();
            // On a hit, the caller receives the stored list itself, not a copy.
            _instance._peopleTemplDataDic.TryGetValue(grade, out data);
            return data;
        }
        /// <summary>
        /// Picks one template face of the grade uniformly at random. Returns null when the chosen
        /// template or its face is null. The grade's list must exist and hold at least one entry.
        /// </summary>
        public static string GetRandomPeopleFaceByGrade(PeopleGradeE grade)
        {
            List<PeopleTemplData> peoplesList = GetPeopleTmplList(grade);
            // The integer overload of Random.Range excludes its upper bound, so with a Count of 3
            // the index is 0, 1 or 2.
            int random = UnityEngine.Random.Range(0, peoplesList.Count);

            string str = null;
            if (peoplesList[random] != null && peoplesList[random].face != null)
            {
                str = peoplesList[random].face;
            }
            return str;
        }

        /// <summary>
        /// Returns count names drawn with replacement from the visitor row whose id equals themeid.
        /// Names may repeat.
        /// </summary>
        public static List<string> GetRandomPeopleFaceByTheme(int themeid, int count)
        {
            List<string> faceList = new List<string>();

            // Find returns null when no visitor row has this id, which leads to the empty result
            // below.
            VisitorsData visitor = _instance._visitors.Find(e => e.id == themeid);

            int random = 0;
            string face = null;

            // A missing row or an empty name list gives an empty list, so callers must handle
            // getting fewer than count names.
            if (visitor == null || visitor.namelist == null || visitor.namelist.Length == 0)
            {
                return faceList;
            }

            // A count of zero or less skips the loop and returns an empty list.
            while (count > 0)
            {
                // Each draw is independent. For example, with 2 names and count 3, the result can
                // be the same name three times.
                random = UnityEngine.Random.Range(0, visitor.namelist.Length);

                // A null entry still uses up its draw, so the result can be shorter than count.
                if (visitor.namelist != null && visitor.namelist[random] != null)
                {
                    faceList.Add(visitor.namelist[random]);
                }
                count--;
            }

            return faceList;
        }

        /// <summary>
        /// Builds count visitors of the given grade, each with a random template face. When themeId
        /// is above 0, that face is swapped for a random pick from the theme's name list. If that
        /// list came back empty, the template face is kept. A null template also uses up
        /// one draw without adding a visitor.
        /// </summary>
        public static List<VisitorData> GetRandomPeopleFaceByGrade(PeopleGradeE grade, int count, int themeId = 0)
        {
            // Note that peoplesList can be null for an unknown grade, and the loop below then
            // throws when count is above zero.
            List<VisitorData> faceList = new List<VisitorData>();
            List<PeopleTemplData> peoplesList = GetPeopleTmplList(grade);
            // The theme names are drawn even when themeId is 0, but they are only used further
            // down when themeId is above 0.
            List<string> personFaceListByTheme = GetRandomPeopleFaceByTheme(themeId, count);

            int random = 0;
            int faceNumer = 0;

            // One template is drawn per iteration, and count drops whether or not a visitor is
            // added.
            while (count > 0)
            {
                random = UnityEngine.Random.Range(0, peoplesList.Count);
                // Drawn every pass. When the theme list is empty, Random.Range(0, 0) returns 0,
                // but the Count check below keeps that index from being used.
                faceNumer = UnityEngine.Random.Range(0, personFaceListByTheme.Count);

                if (peoplesList[random] != null && peoplesList[random].face != null)
                {
                    VisitorData visitorData = new VisitorData(peoplesList[random].face, grade, 0);

                    // For example, with themeId 3 and two theme names, each added visitor gets one
                    // of those two names in place of the template face.
                    if (themeId > 0 && personFaceListByTheme.Count > 0)
                    {
                        visitorData.face = personFaceListByTheme[faceNumer];
                    }

                    faceList.Add(visitorData);
                }
                count--;
            }

            return faceList;
        }
        /// <summary>
        /// First throws InvalidOperationException when no tip row has the enum's int value as its
        /// id. Tip data must be loaded before calling.
        /// </summary>
        public static string GetTipMessage(TipController.TipMessageE tip)
        {
            // Compares the enum member's integer value with the row id.
            return _instance._tipDataList.First(e => e.id == (int)tip).text;
        }
        /// <summary>
        /// Returns the live list, in file order.
        /// </summary>
        public static List<EventData> GetEventsList()
        {
            return _instance._eventsList;
        }
        /// <summary>
        /// Picks at random among the event's six message slots, skipping those set to "-". Returns
        /// an empty string for an unknown event or when every slot is "-".
        /// </summary>
        public static string GetEventRandomMessage(string eventName)
        {
            // Any followed by Find scans the list twice, and both stop at the first row with this
            // name.
            if (_instance._eventsList.Any(e => e.name == eventName))
            {
                EventData ed = _instance._eventsList.Find(e => e.name == eventName);
                List<string> strList = new List<string>();
                // The text "-" in a slot marks it as unused. For example, messages "A", "-", "B"
                // give two candidates.
                if (ed.eventMessage0 != "-")
                {
                    strList.Add(ed.eventMessage0);
                }

                if (ed.eventMessage1 != "-")
                {
                    strList.Add(ed.eventMessage1);
                }

                if (ed.eventMessage2 != "-")
                {
                    strList.Add(ed.eventMessage2);
                }

                if (ed.eventMessage3 != "-")
                {
                    strList.Add(ed.eventMessage3);
                }

                if (ed.eventMessage4 != "-")
                {
                    strList.Add(ed.eventMessage4);
                }

                if (ed.eventMessage5 != "-")
                {
                    strList.Add(ed.eventMessage5);
                }

                // Random.Range excludes its upper bound here, so any candidate index can come
                // back.
                if (strList.Count > 0)
                {
                    return strList[UnityEngine.Random.Range(0, strList.Count)];
                }
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the character icon of the first event with this name. Unknown names fall back to
        /// "SecurityIcon".
        /// </summary>
        public static string GetEventIcon(string eventName)
        {
            if (_instance._eventsList.Any(e => e.name == eventName))
            {
                return _instance._eventsList.Find(e => e.name == eventName).charIcon;
            }
            else
            {
                return "SecurityIcon";
            }
        }
        /// <summary>
        /// These plain getters return the stored collections themselves. A reload swaps in new list
        /// objects, so a list fetched earlier keeps the old data.
        /// </summary>
        public static List<AudioData> GetAudioList()
        {
            return _instance._audioList;
        }
        public static List<QuestsData> GetQuestsList()
        {
            return _instance._questsList;
        }
        public static Dictionary<int, QuestTriggers> GetQuestTriggersList()
        {
            return _instance._questTriggersList;
        }
        public static List<TopPersonData> GetTopPersonList()
        {
            return _instance._topPersonList;
        }
        public static List<TopPersonName> GetTopPersonNameList()
        {
            return _instance._topPersonNameList;
        }
        public static List<GameRanks> GetGameRanksList()
        {
            return _instance._gameRanksList;
        }
        public static FeedUIData FeedUIData
        {
            get { return _instance._feedUIData; }
        }
        /// <summary>
        /// The getter returns the stored object. The setter replaces it, and null is accepted as a
        /// value.
        /// </summary>
        public static WinScreenData WinScreenData
        {
            get { return _instance._winScreenData; }
            set
            {
                if (_instance._winScreenData == null)
                {
                    _instance._winScreenData = new WinScreenData();
                }
                _instance._winScreenData = value;
            }
        }
        /// <summary>
        /// Returns the fixed tag of the experience row whose key equals level, or an empty string
        /// when no such row exists.
        /// </summary>
        public static string GetLevelTag(int level)
        {
            ExpData exp = null;
            _instance._expDataDic.TryGetValue(level, out exp);
            if (exp != null)
            {
                return exp.fixedTag;
            }
            return string.Empty;
        }
        /// <summary>
        /// Finds the highest level whose needExp is at most exp. For example, with levels 1:0,
        /// 2:100 and 3:250, an exp of 180 gives 2. If no row qualifies, the result is 0.
        /// </summary>
        public static int GetLevel(int exp)
        {
            // Copies the pairs, so the result does not depend on the order in which the rows were
            // stored.
            List<KeyValuePair<int, ExpData>> dataList = _instance._expDataDic.ToList();
            int level = 0;

            // Every row is checked, and the largest qualifying key wins whatever its position.
            for (int i = 0; i < dataList.Count; i++)
            {
                if (exp >= dataList[i].Value.needExp)
                {
                    if (dataList[i].Key > level)
                    {
                        level = dataList[i].Key;
                    }
                }
            }

            return level;
        }
        /// <summary>
        /// Returns the experience needed for the given level, or 0 when that level has no row.
        /// </summary>
        public static int GetExp(int level)
        {
            ExpData data = null;
            if (_instance._expDataDic.TryGetValue(level, out data))
            {
                return data.needExp;
            }
            return 0;
        }
        public static float GetAcceptThemeValue(int typeParty_id, int room_id)
        {
            return 0f;
        }
        public static float GetAcceptThemeValue(ThemeSelectionWindow.ThemeTypeE theme, ThemeSelectionWindow.RoomTypeE room)
        {
            return 0f;
        }
        /// <summary>
        /// Maps a theme to its party type by parsing the record's typeParty text as a TypePartyE
        /// member name. A missing theme gives None.
        /// </summary>
        public static ThemeSelectionWindow.TypePartyE GetPartyType(ThemeSelectionWindow.ThemeTypeE theme)
        {
            ThemeData themeData = null;
            _instance._themesDataDic.TryGetValue((int)theme, out themeData);
            if (themeData == null)
            {
                return ThemeSelectionWindow.TypePartyE.None;
            }
            // Enum.Parse throws when typeParty is not a member name of TypePartyE, for example
            // when it is empty.
            return (ThemeSelectionWindow.TypePartyE)Enum.Parse(typeof(ThemeSelectionWindow.TypePartyE), themeData.typeParty);
        }
        public static float GetAcceptItemValue(int typeParty_id, int item_id)
        {
            return 0f;
        }
        public static float GetAcceptItemValue(ThemeSelectionWindow.ThemeTypeE theme, int item_id)
        {
            return 0f;
        }
        /// <summary>
        /// Returns the live dictionary, which is cleared and refilled in place on reload.
        /// </summary>
        public static Dictionary<int, NotificationData> GetFeedData()
        {
            return _instance._feedDataDic;
        }
        public static List<AdvertiseData> GetAdvertiseDataList()
        {
            return _instance._advertiseData;
        }
        /// <summary>
        /// Scans for the largest cost and returns 0 when no advertising rows are loaded. For
        /// example, costs 10, 30 and 50 give 50.
        /// </summary>
        public static int GetMaxAdvertiseCost()
        {
            int maxCost = 0;
            if (_instance._advertiseData.Count > 0)
            {
                maxCost = _instance._advertiseData[0].cost;
            }
            else
            {
                return 0;
            }
            // The loop starts at the first row already taken as the starting maximum, so that row
            // is compared with itself.
            for (int i = 0; i < _instance._advertiseData.Count; i++)
            {
                if (_instance._advertiseData[i].cost > maxCost)
                {
                    maxCost = _instance._advertiseData[i].cost;
                }
            }
            return maxCost;
        }
        /// <summary>
        /// Returns null when no theme has the enum's integer value as its id.
        /// </summary>
        public static ThemeData GetThemeData(ThemeSelectionWindow.ThemeTypeE themeType)
        {
            // The enum's integer value is the theme table id.
            int id = (int)themeType;
            ThemeData data = null;
            _instance._themesDataDic.TryGetValue(id, out data);
            return data;
        }
        public static ThemeData GetThemeData(int id)
        {
            ThemeData data = null;
            _instance._themesDataDic.TryGetValue(id, out data);
            return data;
        }
        /// <summary>
        /// Returns null for an unknown person id.
        /// </summary>
        public static PersonData GetPersonData(int id)
        {
            PersonData data = null;
            _instance._personDataDic.TryGetValue(id, out data);
            return data;
        }
        /// <summary>
        /// Returns the id of the first enabled person whose prefab name appears anywhere in
        /// prefabName, in dictionary enumeration order. With no match, it returns 1.
        /// </summary>
        public static int GetPersonID(string prefabName)
        {
            // The starting value 1 is what callers get when nothing matches.
            int id = 1;
            foreach (KeyValuePair<int, PersonData> kp in _instance._personDataDic)
            {
                // A substring test, so a short prefab name can match a longer prefabName. Disabled
                // rows are never matched.
                if (kp.Value.enable && prefabName.Contains(kp.Value.prefab))
                {
                    id = kp.Key;
                    break;
                }
            }

            return id;
        }
        /// <summary>
        /// Looks a room up by the enum's integer value as its id.
        /// </summary>
        public static RoomData GetRoomData(ThemeSelectionWindow.RoomTypeE roomType)
        {
            int id = (int)roomType;
            RoomData data = _instance._roomsList.FirstOrDefault(e => e.id == id);
            // A missing room gives a new default RoomData, not null, so callers never have to
            // check for null.
            return (data == null) ? new RoomData() : data;
        }
        public static RoomData GetRoomData(int id)
        {
            RoomData data = _instance._roomsList.FirstOrDefault(e => e.id == id);
            return (data == null) ? new RoomData() : data;
        }

        /// <summary>
        /// Returns the first calendar row matching all three date parts. With no match, it returns
        /// a new empty CalendarData, not null.
        /// </summary>
        public static CalendarData GetCalendarData(int day, int month, int year)
        {
            // The default object is what callers get when no row matches.
            CalendarData data = new CalendarData();

            // Linear scan over all rows, because the map is keyed by id, not by date.
            foreach (KeyValuePair<int, CalendarData> it in _instance._calendarDataDic)
            {
                if (it.Value.day == day && it.Value.month == month && it.Value.year == year)
                {
                    data = it.Value;
                    break;
                }
            }

            return data;
        }

        /// <summary>
        /// Collects every calendar row for the month and year, in dictionary enumeration order. The
        /// result may be empty.
        /// </summary>
        public static List<CalendarData> GetCalendarData(int month, int year)
        {
            List<CalendarData> dataList = new List<CalendarData>();

            foreach (KeyValuePair<int, CalendarData> it in _instance._calendarDataDic)
            {
                if (it.Value.month == month && it.Value.year == year)
                {
                    dataList.Add(it.Value);
                }
            }
            return dataList;
        }

        /// <summary>
        /// Builds a new list holding every calendar row.
        /// </summary>
        public static List<CalendarData> GetCalendarList()
        {
            List<CalendarData> calendarList = new List<CalendarData>();

            foreach (KeyValuePair<int, CalendarData> calendar in _instance._calendarDataDic)
            {
                calendarList.Add(calendar.Value);
            }

            return calendarList;
        }

        /// <summary>
        /// Returns the place id of the room with the enum's id. Find returns null for an unknown
        /// room, and reading place_id then throws.
        /// </summary>
        public static int GetPlaceID(ThemeSelectionWindow.RoomTypeE roomType)
        {
            int roomID = (int)roomType;

            // Unlike GetRoomData, this lookup does not fall back to a default room.
            return _instance._roomsList.Find(e => e.id == roomID).place_id;
        }

        /// <summary>
        /// Returns null when no place has the enum's integer value as its id.
        /// </summary>
        public static PlaceData GetPlaceData(ThemeSelectionWindow.BackgroundTypeE backgoundType)
        {
            int id = (int)backgoundType;
            PlaceData data = null;
            _instance._placesDataDic.TryGetValue(id, out data);
            return data;
        }
        public static PlaceData GetPlaceData(int id)
        {
            PlaceData data = null;
            _instance._placesDataDic.TryGetValue(id, out data);
            return data;
        }
        /// <summary>
        /// The background enum's integer value is compared with each room's place_id. The result
        /// may be empty.
        /// </summary>
        public static List<RoomData> GetRoomsData(ThemeSelectionWindow.BackgroundTypeE backgoundType)
        {
            int placeID = (int)backgoundType;

            return _instance._roomsList.Where(e => e.place_id == placeID).ToList();
        }

        /// <summary>
        /// A new filtered list of the rooms in this place, in stored order.
        /// </summary>
        public static List<RoomData> GetRoomsData(int place_id)
        {
            return _instance._roomsList.Where(e => e.place_id == place_id).ToList();
        }
        /// <summary>
        /// Returns the live room list, not a filtered copy.
        /// </summary>
        public static List<RoomData> GetRoomsData()
        {
            return _instance._roomsList;
        }
        /// <summary>
        /// These dictionary getters return the stored maps, which their parsers clear and refill in
        /// place.
        /// </summary>
        public static Dictionary<int, DialogNpcData> GetDialogNpcDataDic()
        {
            return _instance._dialogNpcDataDic;
        }

        public static Dictionary<int, ThemeData> GetThemesDataDic()
        {
            return _instance._themesDataDic;
        }

        public static Dictionary<int, PersonData> GetPersonDataDic()
        {
            return _instance._personDataDic;
        }

        public static Dictionary<int, PlaceData> GetPlaceDataDic()
        {
            return _instance._placesDataDic;
        }

        /// <summary>
        /// Returns the lowest room cost in the place. For example, costs 300, 150 and 200 give 150.
        /// </summary>
        public static int GetMinCostRoomInPlace(int place_id)
        {
            List<RoomData> roomList = GetRoomsData(place_id);

            // Sorts a copy, so the stored room order stays the same.
            roomList = roomList.OrderBy(e => e.cost).ToList();

            // First throws InvalidOperationException when the place has no rooms, so the place
            // must have at least one.
            return roomList.First().cost;

        }
        /// <summary>
        /// Returns one prefab name per requested id, in the same order.
        /// </summary>
        public static string[] GetPersonsList(List<int> personChoose)
        {
            // The array matches the input's length, so an unknown id leaves a null slot at its
            // position.
            var str = new string[personChoose.Count];
            for (int i = 0; i < personChoose.Count; i++)
            {
                PersonData data = null;

                // Ids not in the person map are only logged, and their slot keeps its null.
                if (_instance._personDataDic.TryGetValue(personChoose[i], out data))
                {
                    str[i] = data.prefab;
                }
                else Debug.Log("Warning: No such person ID: " + personChoose[i]);

            }
            return str;
        }
        /// <summary>
        /// Returns the live item list, sorted by id.
        /// </summary>
        public static List<PartyItemData> GetItemData()
        {
            return _instance._itemsList;
        }
        /// <summary>
        /// Returns the item with this id, or null when there is none.
        /// </summary>
        public static PartyItemData GetItemDataWithID(int id)
        {
            return _instance._itemsList.Find(e => e.id == id);
        }
        //==================================================
        //==================================================
        public static void ClearAllData()
        {
            // Empties most of the gameplay tables in place. Visitors, people, the mod maps, the
            // localisation lists, and the feed and win-screen data stay as they are.
            _instance._themesDataDic.Clear();
            _instance._roomsList.Clear();
            _instance._placesDataDic.Clear();
            _instance._roomsList.Clear();
            _instance._crowdMapDataDic.Clear();
            _instance._peopleTemplDataDic.Clear();
            _instance._questsList.Clear();
            _instance._questTriggersList.Clear();
            _instance._popUpDataList.Clear();
            _instance._tipDataList.Clear();
            _instance._topPersonList.Clear();
            _instance._topPersonNameList.Clear();
            _instance._itemsList.Clear();
            _instance._hintDataDic.Clear();
            _instance._feedDataDic.Clear();
            _instance._expDataDic.Clear();
            _instance._eventsList.Clear();
            _instance._dialogNpcDataDic.Clear();
            _instance._decorBehDataDic.Clear();
            _instance._dayTriggersDic.Clear();
            _instance._dayEventsDic.Clear();
            _instance._crowdMapDataDic.Clear();
            _instance._calendarDataDic.Clear();
            _instance._audioList.Clear();
            _instance._advertiseData.Clear();
            _instance._expDataDic.Clear();
            _instance._gameRanksList.Clear();
        }

        /// <summary>
        /// Builds the compatibility label for a theme and room pair. When either is None, the
        /// result is value 0, rank "???" and white. Otherwise the value comes from
        /// GetAcceptThemeValue, and a rank and colour are given only if the pair has been
        /// researched.
        /// </summary>
        public static PartyCompatibilityData ParseCompatibility(ThemeSelectionWindow.ThemeTypeE _currentThemeType, ThemeSelectionWindow.RoomTypeE _currentRoom)
        {
            // "???" is also kept for a pair that is chosen but not yet researched.
            string rankKey = "???";
            Color red = Color.red;
            Color yellow = Color.yellow;
            Color white = Color.white;
            // A custom green-cyan colour used for the good rank.
            Color teal = new Color(0f, 0.84f, 0.45f);

            // The default result used when the theme or room is None.
            PartyCompatibilityData script = new PartyCompatibilityData(0, rankKey, white);
            // Both selections have to be made before anything is looked up.
            if (_currentThemeType != ThemeSelectionWindow.ThemeTypeE.None && _currentRoom != ThemeSelectionWindow.RoomTypeE.None)
            {
                // Whether the player has researched this theme and room pair, checked by their
                // integer ids.
                bool studyTheme = PlayerDataController.IsPartyResearched((int)_currentThemeType, (int)_currentRoom);
                // The value's sign picks the rank below, and the value itself is passed into the
                // result either way.
                float value = GetAcceptThemeValue(_currentThemeType, _currentRoom);
                // Below zero gives "bad" in red, above zero gives "good" in teal, and exactly zero
                // gives "normal" in yellow.
                if (studyTheme)
                {
                    if (value < 0f)
                    {
                        rankKey = "bad";
                        white = red;
                    }
                    else if (value > 0f)
                    {
                        rankKey = "good";
                        white = teal;
                    }
                    else
                    {
                        rankKey = "normal";
                        white = yellow;
                    }
                }
                // The white variable now holds the chosen colour, or stays white when the pair is
                // not researched.
                script = new PartyCompatibilityData(value, rankKey, white);
            }
            return script;
        }
    }
}
