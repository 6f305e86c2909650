/*
 * Builds the report tab of the tablet window: a scrollable column with one icon per earlier party,
 * and a detail area showing the selected party's location, theme, room, date, statistics and
 * people gained. The constructor finds its child widgets and creates icons for every stored party,
 * and UpdateParties later appends icons only for parties added since. Icon index i matches
 * _partyList[i] because both lists grow in the same order, so clicks, the up and down buttons and
 * the slider all select through SetCurrentParty with that shared index. Selecting a party can also
 * record its room for an active quest and advance a quest counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Windows.WinScreenWindow;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Controllers.AnalyticsController;
using PixelCrushers.DialogueSystem;

using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletReport
    {
        public GameObject _clip;
        public MobileTabletWindow _winRef;
        private float _scrollMouse = 0.33f;
        private ButtonBase _downButton;
        private int _height;

        /// <summary>
        /// Vertical spacing between report icons; item i sits at Y = 150 * i, so the third item is
        /// at 300.
        /// </summary>
        private int _reportIconSize = 150;
        private ButtonBase _upButton;
        private GameObject _reportItem;
        private UISlider _reportSlider;
        private GameObject _scrollRoot;
        private UILabel _roomLabel;
        private UILabel _dateLabel;
        private UILabel _themeLabel;
        private int _roomId;
        private UISprite _locationIcon;

        private List<WinScreenData> _partyList;
        private List<MobileRepotItem> _themeIcons;
        private List<int> _partyNameList;

        private WinPeopleGroup _peopleGroup;
        private WinStatisticGroup _statisticGroup;

        private int _selectedLocation;
        /// <summary>
        /// Index of the selected icon and party, -1 until the first selection.
        /// </summary>
        private int _selectedId;

        private int _scrollY;
        private int _currSelect;

        private bool _moved;

        public MobileTabletReport(GameObject clip, MobileTabletWindow winRef)
        {
            _clip = clip;
            _winRef = winRef;

            _locationIcon = GameObjectManager.GOManager.GetChildByName(clip, "LocationIcon").GetComponent<UISprite>();

            var titleGroup = GameObjectManager.GOManager.GetChildByName(clip, "TitleGroup");
            _roomLabel = GameObjectManager.GOManager.GetChildByName(titleGroup, "LocationLabel").GetComponent<UILabel>();
            _themeLabel = GameObjectManager.GOManager.GetChildByName(titleGroup, "ThemeLabel").GetComponent<UILabel>();

            var statisticPanel = GameObjectManager.GOManager.GetChildByName(clip, "StatisticGroup");
            _statisticGroup = new WinStatisticGroup(statisticPanel);

            var peoplePanel = GameObjectManager.GOManager.GetChildByName(clip, "PeopleGroup");
            _peopleGroup = new WinPeopleGroup(peoplePanel);

            _dateLabel = GameObjectManager.GOManager.GetChildByName(clip, "DateLabel").GetComponent<UILabel>();

            // A local copy of the stored list, so UpdateParties can find the new parties by
            // comparing against it.
            _partyList = PlayerDataController.GetPlayerData().GetPrevParties().ToList();
            // Set only here, from the parties known at construction; the window checks it before
            // opening the reports tab and greys that tab when it is false.
            HasAnyParty = _partyList.Count > 0;

            _themeIcons = new List<MobileRepotItem>();

            var verticalGroup = GameObjectManager.GOManager.GetChildByName(clip, "Vertical");

            _scrollRoot = GameObjectManager.GOManager.GetChildByName(verticalGroup, "ScrollView");
            _reportSlider = GameObjectManager.GOManager.GetChildByName(verticalGroup, "Slider").GetComponent<UISlider>();

            var buttonUp = GameObjectManager.GOManager.GetChildByName(verticalGroup, "ButtonUp");
            _upButton = winRef.AddButton(buttonUp.GetComponent<UIButton>(), ScrollUp);

            var buttonDown = GameObjectManager.GOManager.GetChildByName(verticalGroup, "ButtonDown");
            _downButton = winRef.AddButton(buttonDown.GetComponent<UIButton>(), ScrollDown);

            _reportItem = Resources.Load<GameObject>("Windows/GameHUDWindow/ReportItem");

            _selectedId = -1;

            InitParties(_partyList);
        }

        public bool HasAnyParty { get; private set; }

        private void InitParties(List<WinScreenData> partyList)
        {
            if (partyList == null || partyList.Count == 0)
                return;

            for (int i = 0; i < partyList.Count; i++)
            {
                var partyItem = new MobileRepotItem(NGUITools.AddChild(_scrollRoot, _reportItem), _winRef, partyList[i].ThemeSpriteName, partyList[i].IsAutoParty);
                _themeIcons.Add(partyItem);
                // Position uses the running icon count, so icons appended by UpdateParties
                // continue below the existing ones instead of starting again at zero.
                partyItem.SetPositionY(_reportIconSize * (_themeIcons.Count - 1));
                // itemId is declared inside the loop, so each click handler captures its own index
                // rather than the value after the loop ends.
                var itemId = _themeIcons.Count - 1;
                _winRef.AddButton(partyItem.GetClip().GetComponent<UIButton>(), () => SetCurrentParty(itemId));
            }

            // Slider value 1 is what ScrollVal gives the last index, matching the newest party
            // that is selected next.
            ResetScrollVal();
            SetCurrentParty(_themeIcons.Count - 1);
        }

        public void UpdateParties()
        {
            List<WinScreenData> totalPartyList = PlayerDataController.GetPlayerData().GetPrevParties();

            // Equal counts mean nothing is new; otherwise Except picks the stored parties not yet
            // in the local list.
            if (_partyList.Count == totalPartyList.Count)
                return;

            List<WinScreenData> newParties = totalPartyList.Except(_partyList).ToList();

            if (newParties.Count > 0)
            {
                // New parties are appended to _partyList before their icons are made, which keeps
                // icon index and party index aligned.
                _partyList.AddRange(newParties);
                InitParties(newParties);
            }
        }

        private void SetCurrentParty(int cnt = 0)
        {
            // Guards empty lists, negative indices and null entries; the upper bound is left to
            // callers, which pass only existing icon indices.
            if (cnt < 0 || _partyList.Count == 0 || _themeIcons.Count == 0 || _partyList[cnt] == null || _themeIcons[cnt] == null)
                return;

            // Clears the highlight on every icon so only the chosen one stays selected.
            _themeIcons.ForEach(e => e.SetSelected(false));
            _themeIcons[cnt].SetSelected(true);
            _selectedId = cnt;

            WinScreenData _partyData = _partyList[_selectedId];

            _locationIcon.spriteName = _partyData.LocationIconSpriteName;
            _themeLabel.text = PartyData.GetThemeData(_partyData.ThemeType).name.ToUpper();
            _roomLabel.text = PartyData.GetRoomData(_partyData.RoomType).name.ToUpper();
            _roomId = PartyData.GetRoomData(_partyData.RoomType).id;

            _statisticGroup.SetComes(_partyData.Comes);
            _statisticGroup.SetEmployed(_partyData.Enjoyed);
            _statisticGroup.SetThrilled(_partyData.Thrilled);
            _statisticGroup.Setdisappointed(_partyData.Disappointed);
            _statisticGroup.SetInvestments(_partyData.Invest);
            _statisticGroup.SetExpenses(_partyData.Spent);
            _statisticGroup.SetIncome(_partyData.Profit);
            // Net total is profit minus spending; for Profit 500 and Spent 300 it shows 200.
            _statisticGroup.SetTotal(_partyData.Profit - _partyData.Spent);

            // While this quest is active, each room counts at most once toward
            // ProfitablePartyCount: the stored room id list is copied, and the room is added and
            // the counter raised by 1 only when the room is not yet listed and the net total is
            // above zero.
            if (QuestLog.GetQuestState("Martha the Silver Rose") == QuestState.Active)
            {
                _partyNameList = new List<int>(PlayerDataController.GetPlayerData().GetPartyName());

                if (CheckPartyName() && _partyData.Profit - _partyData.Spent > 0)
                {
                    _partyNameList.Add(_roomId);
                    PlayerDataController.GetPlayerData().SetPartyName(_roomId);
                    QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.ProfitablePartyCount, 1);
                }
            }

            // Date uses the localisation culture, so the month abbreviation follows the game
            // language.
            _dateLabel.text = _partyList[cnt].Date.ToString("dd MMM yyyy", Localisator.GetCulture());
            _peopleGroup.UpdateValuePlus(_partyList[cnt].AddPeoplesParty);
        }

        internal void ResetScrollVal()
        {
            _reportSlider.value = 1;
        }

        private bool CheckPartyName()
        {
            // With no list loaded yet, every room counts as new.
            if (_partyNameList == null)
                return true;

            return !_partyNameList.Contains(_roomId);
        }

        private void ScrollUp()
        {
            // Moves the selection one step toward index 0 and ignores the press at the first icon;
            // ScrollDown mirrors this toward the last icon.
            var val = _selectedId - 1;
            if (val >= 0)
            {
                if (val != _selectedId)
                    SetCurrentParty(val);

                _reportSlider.value = ScrollVal(val);
            }
        }

        private void ScrollDown()
        {
            var val = _selectedId + 1;
            if (val < _themeIcons.Count)
            {
                if (val != _selectedId)
                    SetCurrentParty(val);

                _reportSlider.value = ScrollVal(val);
            }
        }

        private float ScrollVal(int id)
        {
            // Maps an icon index onto the slider's 0 to 1 range: with 5 icons, index 2 gives 2 / 4
            // = 0.5 and index 4 gives 1.
            if (_themeIcons.Count == 0)
                return 0;

            return (float)id / (_themeIcons.Count - 1);
        }

        public void SetActive(bool value)
        {
            _clip.SetActive(value);
        }

        public void Destruct()
        {
            _upButton.Destruct();
            _downButton.Destruct();
            // Icon objects were created under the clip's scroll view, so destroying the clip
            // removes them; clearing the list only drops the references.
            _themeIcons.Clear();
            NGUITools.Destroy(_clip);
        }
    }
}
