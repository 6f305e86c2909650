/*
 * Builds a monthly leaderboard panel inside the tablet window. It ranks nine rows, a fixed first
 * entry plus eight shuffled names, by one of four randomly chosen metrics. The constructor reads
 * names and score ranges, wires the scroll buttons and replays the saved leaderboard history as
 * selectable list items. ShowMonthTop must run in a set order: pick the metric, assign behaviours,
 * compute scores, build a sorted entry, then save, list and show it and set an achievement flag
 * when the player ranks first. Scoring uses the month before the player's current date.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletLeader
    {
        /// <summary>
        /// Root of the whole panel; SetActive toggles it and every child lookup starts from it.
        /// </summary>
        private GameObject _clip;
        private MobileTabletWindow _winRef;

        private UISprite _titleImage;

        private GameObject _scrollRoot;
        /// <summary>
        /// Nine row views, Line0 to Line8 under TopList, filled in rank order by SetData.
        /// </summary>
        private List<Line> _lineList;
        /// <summary>
        /// Nine entries: index 0 carries the player's own score, and indexes 1 to 8 carry generated
        /// rivals. The entries are built once in the constructor, so the same names return each
        /// month while their behaviour and xp are overwritten.
        /// </summary>
        private List<LineData> _personData;

        /// <summary>
        /// Translated in the constructor, then compared with row keys to colour the player's row
        /// and to detect a first place.
        /// </summary>
        private string youName = "You";

        /// <summary>
        /// Index into _topPersonItems of the shown history entry, or -1 before any is opened;
        /// replaying history in the constructor leaves the last item selected.
        /// </summary>
        private int _selectedId = -1;

        /// <summary>
        /// Vertical spacing of history items: item n is placed at 128 * n.
        /// </summary>
        private int _topIconSize = 128;

        private GameObject _topChatItem;

        /// <summary>
        /// Metric of the current leaderboard. It is set by GenerateTopGrade and read by the
        /// scoring, table lookup and GetTopChatData.
        /// </summary>
        public TopGradeTypeE ThisMonthGradeType;
        /// <summary>
        /// Month being scored, 1 to 12, always the month before the player's date.
        /// </summary>
        public int ProcessableMonth;

        /// <summary>
        /// Score ranges. GetPlayerValByBeh reads indexes 0 to 11, so this list needs at least
        /// twelve entries.
        /// </summary>
        private List<TopPersonData> _dataList;
        /// <summary>
        /// The copy is removed from and shuffled in InitTopList, so the list object returned by
        /// PartyData keeps its order.
        /// </summary>
        private List<TopPersonName> _personNameList;

        private List<TopPersonItem> _topPersonItems;

        /// <summary>
        /// Saved leaderboards. Its count bounds the down button and the slider maths.
        /// </summary>
        private List<TopChatData> _topChatData;

        private GameObject _topScroll;
        private UISlider _topSlider;

        /// <summary>
        /// InitTopList must come after the names are loaded, and _topPersonItems must exist before
        /// AddTopItem runs. Each replayed item opens itself, so the newest saved entry ends up
        /// displayed.
        /// </summary>
        public MobileTabletLeader(GameObject clip, MobileTabletWindow winRef)
        {
            _clip = clip;
            _winRef = winRef;

            _titleImage = GOManager.GetChildByName(clip, "TitleImage").GetComponent<UISprite>();

            GameObject root = GOManager.GetChildByName(clip, "Vertical");
            _scrollRoot = GOManager.GetChildByName(root, "ScrollView");

            _topChatItem = Resources.Load<GameObject>("Windows/GameHUDWindow/TabletTopItem");

            _dataList = PartyData.GetTopPersonList();
            _personNameList = CopyList(PartyData.GetTopPersonNameList());
            youName = Lang.Transl(youName);

            InitTopList();
            InitTopScroll();

            _selectedId = -1;

            _topChatData = PlayerDataController.GetPlayerData().GetTopChatDatas();
            _topPersonItems = new List<TopPersonItem>();
            HasAnyTop = false;
            _topChatData.ForEach(AddTopItem);
        }

        #region Helpers
        /// <summary>
        /// Fisher-Yates shuffle. The integer Random.Range excludes its max, so n + 1 lets k equal
        /// n. For three items, n = 2 picks k from 0 to 2, then n = 1 picks from 0 to 1.
        /// </summary>
        private void Shuffle<T>(List<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = UnityEngine.Random.Range(0, n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// Shallow copy: a new list holding the same element references.
        /// </summary>
        public static List<TopPersonName> CopyList(List<TopPersonName> list)
        {
            List<TopPersonName> result = new List<TopPersonName>(list.Count);
            result.AddRange(list);
            return result;
        }
        #endregion

        /// <summary>
        /// Reset to false in the constructor before history is replayed, then set true by each
        /// AddTopItem call.
        /// </summary>
        public bool HasAnyTop { get; private set; }

        #region Lines

        /// <summary>
        /// The first name is kept for slot 0, and the rest are shuffled so eight of them are picked
        /// at random. This needs at least nine names, and the TopList node needs children Line0 to
        /// Line8.
        /// </summary>
        private void InitTopList()
        {
            _personData = new List<LineData>();
            _personData.Add(new LineData(_personNameList[0].name, 0));
            _personNameList.Remove(_personNameList[0]);
            Shuffle(_personNameList);
            for (int a = 0; a < 8; a++)
            {
                _personData.Add(new LineData(_personNameList[a].name, 0));
            }

            GameObject root = GOManager.GetChildByName(_clip, "TopList");
            _lineList = new List<Line>();
            for (int a = 0; a < 9; a++)
            {
                GameObject item = GOManager.GetChildByName(root, "Line" + a);
                _lineList.Add(new Line(item));
            }
        }

        #endregion

        public enum TopGradeTypeE
        {
            Income,
            Disapointment,
            Expence,
            Likes
        }


        /// <summary>
        /// True when a saved entry's Date equals the player's current DateTime exactly, time of day
        /// included.
        /// </summary>
        public bool HasMonthTop()
        {
            return _topChatData.Any(e => e.Date == PlayerDataController.GetPlayerData().GetPLayerDateTime());
        }

        /// <summary>
        /// Order matters: behaviours must be set before CalcData reads them, and CalcData fills the
        /// xp that GetTopChatData sorts. AddTopItem already opens and draws the new entry, so
        /// SetData then redraws the same data.
        /// </summary>
        public void ShowMonthTop()
        {
            GenerateTopGrade();
            SetPlayerBeh(3, 2);

            CalcData();

            TopChatData topData = GetTopChatData();
            PlayerDataController.GetPlayerData().AddTopData(topData);
            AddTopItem(topData);
            PlayerDataController.SavePlayerData();
            SetData(topData);

            // CHECK ACHIEVGEMENT
            string firstName = topData.TopData.ElementAt(0).Key;
            bool isPlayer = firstName.Equals(youName);
            if (isPlayer)
            {
                if (ThisMonthGradeType == TopGradeTypeE.Income)
                {
                    PlayerDataController.ChangeMostProfit(true);
                }
                if (ThisMonthGradeType == TopGradeTypeE.Disapointment)
                {
                    PlayerDataController.ChangeWorstParty(true);
                }
                if (ThisMonthGradeType == TopGradeTypeE.Expence)
                {
                    PlayerDataController.ChangeMostExpences(true);
                }
                if (ThisMonthGradeType == TopGradeTypeE.Likes)
                {
                    PlayerDataController.ChangeMostLikes(true);
                }
            }

            // Shows the tablet window and passes a callback that presses the leader button,
            // switching to this panel.
            WindowsController.Instance.MobileTabletWindow.ShowInWindow(delegate{
                WindowsController.Instance.MobileTabletWindow.LeaderButtonClick();
            });
        }

        private void GenerateTopGrade()
        {
            // The integer Random.Range(0, 4) yields 0 to 3, one of the four enum values in
            // declared order.
            ThisMonthGradeType = (TopGradeTypeE)Enum.GetValues(typeof(TopGradeTypeE)).GetValue(UnityEngine.Random.Range(0, 4));
        }

        // Response for beh and val
        private void SetPlayerBeh(int middleCount, int alphaCount)
        {
            foreach (LineData item in _personData)
            {
                item.SetBeh(PersonTopBehE.Loh);
            }

            for (int a = 0; a < middleCount; a++)
            {
                _personData[UnityEngine.Random.Range(1, 9)].SetBeh(PersonTopBehE.Middle);
            }

            for (int a = 0; a < alphaCount; a++)
            {
                _personData[UnityEngine.Random.Range(1, 9)].SetBeh(PersonTopBehE.Alpha);
            }
        }

        public enum PersonTopBehE
        {
            Loh,
            Middle,
            Alpha
        }

        /// <summary>
        /// The previous month is scored; a January date gives month 12 of the prior year.
        /// </summary>
        private void CalcData()
        {
            DateTime dt = PlayerDataController.GetPlayerData().GetPLayerDateTime();
            ProcessableMonth = dt.Month != 1 ? dt.Month - 1 : 12;
            List<CalendarData> cdData = PartyData.GetCalendarData(ProcessableMonth, ProcessableMonth != 12 ? dt.Year : dt.Year - 1);

            int[] tmpData = new int[9];
            // Slot 0 is filled from the player's real party history rather than from random
            // ranges.
            tmpData[0] = GetPlayerMonthData();
            _personData[0].xp = tmpData[0];
            for (int a = 1; a < 9; a++)
            {
                TopPersonData val = GetPlayerValByBeh(_personData[a].beh);

                // One random draw per calendar entry, using the range for that day's colour; a
                // colour not listed adds 0.
                for (int b = 0; b < cdData.Count; b++)
                {
                    int tmpVal = 0;

                    switch (cdData[b].dayType)
                    {
                        case CalendarDay.ColorE.Common:
                            // The integer Random.Range excludes its upper bound, so a range [5,
                            // 10] yields 5 to 9.
                            tmpVal = UnityEngine.Random.Range(val.Common[0], val.Common[1]);
                            break;

                        case CalendarDay.ColorE.Blue:
                            tmpVal = UnityEngine.Random.Range(val.Blue[0], val.Blue[1]);
                            break;

                        case CalendarDay.ColorE.Yellow:
                            tmpVal = UnityEngine.Random.Range(val.Yellow[0], val.Yellow[1]);
                            break;

                        case CalendarDay.ColorE.Red:
                            tmpVal = UnityEngine.Random.Range(val.Red[0], val.Red[1]);
                            break;

                        case (CalendarDay.ColorE.Velvet):
                            tmpVal = UnityEngine.Random.Range(val.Velvet[0], val.Velvet[1]);
                            break;
                    }

                    // Income and Likes add up across days, while Disappointment and Expence keep
                    // the largest single draw. For draws 5, 9 and 3, Income gives 17 and Expence
                    // gives 9. Max mode starts at 0, so negative draws never lower it.
                    if (ThisMonthGradeType == TopGradeTypeE.Income || ThisMonthGradeType == TopGradeTypeE.Likes)
                    {
                        tmpData[a] += tmpVal;
                    }
                    else
                    {
                        if (tmpVal > tmpData[a])
                        {
                            tmpData[a] = tmpVal;
                        }
                    }
                }

                _personData[a].xp = tmpData[a];
            }
        }

        /// <summary>
        /// Takes the year from CalendarDataController's current day, while CalcData derives the
        /// calendar year from the player's DateTime. Parties from the scored month are combined
        /// with the same sum-or-max rule as rivals.
        /// </summary>
        private int GetPlayerMonthData()
        {
            List<WinScreenWindow.WinScreenData> parties = PlayerDataController.GetPlayerData().GetPrevParties();

            int year = ProcessableMonth != 12 ? CalendarDataController.GetCurrentDayData().year : CalendarDataController.GetCurrentDayData().year - 1;
            IEnumerable<WinScreenWindow.WinScreenData> partes = parties.Where(party => party.Date.Month == ProcessableMonth && party.Date.Year == year);
            int result = 0;

            foreach (WinScreenWindow.WinScreenData party in partes)
            {
                int tmpVal = 0;

                switch (ThisMonthGradeType)
                {
                    case TopGradeTypeE.Income:
                        // Net profit can be negative, and in sum mode it can pull the month total
                        // below zero.
                        tmpVal = party.Profit - party.Spent;
                        break;

                    case TopGradeTypeE.Disapointment:
                        tmpVal = party.Disappointed;
                        break;

                    case TopGradeTypeE.Expence:
                        tmpVal = party.Invest;
                        break;

                    case TopGradeTypeE.Likes:
                        tmpVal = party.Likes;
                        break;
                }

                if (ThisMonthGradeType == TopGradeTypeE.Income || ThisMonthGradeType == TopGradeTypeE.Likes)
                {
                    result += tmpVal;
                }
                else
                {
                    // Max mode starts at 0, so a month with no parties, or only non-positive
                    // values, scores 0.
                    if (tmpVal > result)
                    {
                        result = tmpVal;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Table index = behaviour * 4 + metric, both in enum order: Loh uses 0 to 3, Middle 4 to 7
        /// and Alpha 8 to 11. For example, Alpha with Expence gives index 10.
        /// </summary>
        private TopPersonData GetPlayerValByBeh(PersonTopBehE beh)
        {
            TopPersonData result = _dataList[0];

            if (beh == PersonTopBehE.Loh)
            {
                if (ThisMonthGradeType == TopGradeTypeE.Income)
                {
                    result = _dataList[0];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Disapointment)
                {
                    result = _dataList[1];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Expence)
                {
                    result = _dataList[2];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Likes)
                {
                    result = _dataList[3];
                }
            }
            else if (beh == PersonTopBehE.Middle)
            {
                if (ThisMonthGradeType == TopGradeTypeE.Income)
                {
                    result = _dataList[4];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Disapointment)
                {
                    result = _dataList[5];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Expence)
                {
                    result = _dataList[6];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Likes)
                {
                    result = _dataList[7];
                }
            }
            else
            {
                if (ThisMonthGradeType == TopGradeTypeE.Income)
                {
                    result = _dataList[8];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Disapointment)
                {
                    result = _dataList[9];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Expence)
                {
                    result = _dataList[10];
                }
                if (ThisMonthGradeType == TopGradeTypeE.Likes)
                {
                    result = _dataList[11];
                }
            }

            return result;
        }

        #region SetData

        /// <summary>
        /// Picks the title sprite for the metric, then fills rows in key order and highlights the
        /// row whose key equals youName. The rows run out at nine, so an entry may hold at most
        /// nine keys.
        /// </summary>
        private void SetData(TopChatData data)
        {
            TopGradeTypeE tmpType = data.TopType;
            switch (tmpType)
            {
                case TopGradeTypeE.Disapointment:
                    _titleImage.spriteName = "disapointment_HD";
                    break;

                case TopGradeTypeE.Expence:
                    _titleImage.spriteName = "expence_HD"; ;
                    break;

                case TopGradeTypeE.Income:
                    _titleImage.spriteName = "grossing_HD";
                    break;

                case TopGradeTypeE.Likes:
                    _titleImage.spriteName = "likes_HD"; ;
                    break;
            }

            int lineIterator = 0;
            foreach (string key in data.TopData.Keys)
            {
                _lineList[lineIterator].SetData(key, data.TopData[key]);
                _lineList[lineIterator].Colorize(key.Equals(youName));
                lineIterator++;
            }
        }

        #endregion

        #region TopList
        /// <summary>
        /// Instantiates the prefab under the scroll root and stacks it by index. itemId is a fresh
        /// local for each call, so every button's delegate opens its own item and not the latest
        /// one. The new item is opened at once.
        /// </summary>
        private void AddTopItem(TopChatData data)
        {
            TopPersonItem item = new TopPersonItem(NGUITools.AddChild(_scrollRoot, _topChatItem), _scrollRoot, _winRef, data);
            _topPersonItems.Add(item);
            HasAnyTop = true;
            item.SetPositionY(_topIconSize * (_topPersonItems.Count - 1), false);

            int itemId = _topPersonItems.Count - 1;
            _winRef.AddButton(item.GetClip().GetComponent<UIButton>(), delegate { OpenTopItem(itemId); }, "button");
            OpenTopItem(itemId);
        }

        /// <summary>
        /// Clears every selection, marks one item and redraws the rows from that item's saved data;
        /// id must be a valid index.
        /// </summary>
        private void OpenTopItem(int id)
        {
            _topPersonItems.ForEach(e => e.SetSelected(false));
            _selectedId = id;
            _topPersonItems[id].SetSelected(true);

            SetData(_topPersonItems[id].GetTopChatData());
        }

        /// <summary>
        /// Copies the nine LineData references, not the objects, into a new list. It sorts them
        /// ascending by xp through CompareTo, then reverses the list. For xp 40, 70 and 10 the
        /// order becomes 70, 40, 10. The array has nine slots, matching _personData's size.
        /// </summary>
        public TopChatData GetTopChatData()
        {
            TopChatData result = new TopChatData()
            {
                TopType = ThisMonthGradeType,
                Date = PlayerDataController.GetPlayerData().GetPLayerDateTime()
            };
            LineData[] copiedTopData = new LineData[9];
            _personData.CopyTo(copiedTopData);

            List<LineData> topData = copiedTopData.ToList();
            topData.Sort();
            topData.Reverse();

            foreach (LineData line in topData)
            {
                result.TopData.Add(line.name, line.xp);
            }

            return result;
        }
        #endregion

        #region TopScroll
        /// <summary>
        /// Looks up the same Vertical node the constructor uses for the scroll view, then binds the
        /// up and down buttons.
        /// </summary>
        private void InitTopScroll()
        {
            _topScroll = GOManager.GetChildByName(_clip, "Vertical");
            _topSlider = GOManager.GetChildByName(_topScroll, "Slider").GetComponent<UISlider>();

            GameObject cU = GOManager.GetChildByName(_topScroll, "ButtonUp");
            _winRef.AddButton(cU.GetComponent<UIButton>(), ChatUpClick, "button");

            GameObject cD = GOManager.GetChildByName(_topScroll, "ButtonDown");
            _winRef.AddButton(cD.GetComponent<UIButton>(), ChatDownClick, "button");
        }

        /// <summary>
        /// Moves the selection one entry up and syncs the slider; at index 0 nothing happens.
        /// </summary>
        private void ChatUpClick()
        {
            int newId = _selectedId - 1;
            if (newId >= 0)
            {
                if (newId != _selectedId)
                {
                    OpenTopItem(newId);
                }
                _topSlider.value = ScrollVal(newId);
            }
        }

        /// <summary>
        /// Moves the selection one entry down, bounded by the saved history count.
        /// </summary>
        private void ChatDownClick()
        {
            int newId = _selectedId + 1;
            if (newId < _topChatData.Count)
            {
                if (newId != _selectedId)
                {
                    OpenTopItem(newId);
                }
                _topSlider.value = ScrollVal(newId);
            }
        }

        /// <summary>
        /// Maps an index onto the slider's 0 to 1 range. With five entries, id 2 gives 2 / 4 = 0.5.
        /// </summary>
        private float ScrollVal(int id)
        {
            if (_topChatData.Count == 0)
            {
                return 0;
            }

            return (float)id / ((float)(_topChatData.Count - 1));
        }
        #endregion

        /// <summary>
        /// Row colours: the player's name and xp colours, and other names' colour; other xp text
        /// uses white.
        /// </summary>
        private static Color _myLabel = new Color(0.25f, 0.9f, 0.62f);
        private static Color _myXp = new Color(0.9f, 0.95f, 0.585f);
        private static Color _theirLabel = new Color(0.80f, 0.576f, 1f);

        public void SetActive(bool value)
        {
            _clip.SetActive(value);
        }

        /// <summary>
        /// Releases the row views' label references; history items are left as they are.
        /// </summary>
        public void Destruct()
        {
            _lineList.ForEach(e => e.Destruct());
            _lineList.Clear();
        }

        /// <summary>
        /// One leaderboard row view wrapping its NameLabel and XpLabel children.
        /// </summary>
        private class Line
        {
            public Line(GameObject clip)
            {
                _clip = clip;
                _nameLabel = GOManager.GetChildByName(_clip, "NameLabel").GetComponent<UILabel>();
                _xpLabel = GOManager.GetChildByName(_clip, "XpLabel").GetComponent<UILabel>();
            }

            /// <summary>
            /// True applies the player's colours, false the colours for everyone else.
            /// </summary>
            public void Colorize(bool use)
            {
                _nameLabel.color = !use ? _theirLabel : _myLabel;
                _xpLabel.color = !use ? Color.white : _myXp;
            }

            public void SetData(LineData data)
            {
                _nameLabel.text = data.name;
                _xpLabel.text = data.xp.ToString();
            }

            public void SetData(string name, int xp)
            {
                _nameLabel.text = name;
                _xpLabel.text = xp.ToString();
            }

            public void Destruct()
            {
                _nameLabel = null;
                _xpLabel = null;
            }

            #region Data
            private GameObject _clip;
            private UILabel _nameLabel;
            private UILabel _xpLabel;
            #endregion
        }

        /// <summary>
        /// Orders entries by xp alone, which GetTopChatData's Sort relies on.
        /// </summary>
        public class LineData : IComparable<LineData>
        {
            public string name;
            public int xp;
            public PersonTopBehE beh;

            public LineData(string name, int xp)
            {
                this.name = name;
                this.xp = xp;
                // Every entry starts as Loh until SetPlayerBeh assigns behaviours.
                this.beh = PersonTopBehE.Loh;
            }

            public void SetBeh(PersonTopBehE beh)
            {
                this.beh = beh;
            }

            public int CompareTo(LineData other)
            {
                return xp.CompareTo(other.xp);
            }
        }
    }
}
