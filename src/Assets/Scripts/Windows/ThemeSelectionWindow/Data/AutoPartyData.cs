using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.WinScreenWindow;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    /// <summary>
    /// A party the player left to run on its own: it repeats an earlier party (the base) in a room,
    /// holding the fans it was given until it is cancelled.
    /// </summary>
    [Serializable]
    public class AutoPartyData
    {
        public DateTime Date;
        public ThemeSelectionWindow.ThemeTypeE ThemeType;
        public string ThemeSpriteName;
        public int RoomId;
        public int RoomCost;
        public float MarketingSliderValue;

        private WinScreenData _base;
        private Dictionary<PeopleGradeE, int> _fans = new Dictionary<PeopleGradeE, int>();
        private bool _fansLocked;

        public AutoPartyData(WinScreenData baseData)
        {
            _base = baseData;
            ThemeType = baseData.ThemeType;
            ThemeSpriteName = baseData.ThemeSpriteName;
            RoomId = baseData.RoomId;
            MarketingSliderValue = baseData.MarketingSliderValue;
        }

        public void SetFansCnt(PeopleGradeE grade, int cnt)
        {
            _fans[grade] = cnt;
        }

        /// <summary>
        /// Takes the set fans from the player while the party holds them.
        /// </summary>
        public void LockFans()
        {
            if (_fansLocked) return;
            foreach (KeyValuePair<PeopleGradeE, int> fan in _fans)
            {
                PlayerDataController.GetPlayerData().RemoveFans(fan.Key, -fan.Value);
            }
            _fansLocked = true;
        }

        public void FreeFans()
        {
            if (!_fansLocked) return;
            foreach (KeyValuePair<PeopleGradeE, int> fan in _fans)
            {
                PlayerDataController.GetPlayerData().AddFans(fan.Key, fan.Value);
            }
            _fansLocked = false;
        }

        /// <summary>
        /// Once the party's day has passed, records a copy of the base result dated today, pays
        /// its net income and marks the theme as conducted; it then waits for the next day.
        /// </summary>
        public void SaveAutoPartyResult()
        {
            PlayerData player = PlayerDataController.GetPlayerData();
            DateTime today = player.GetPLayerDateTime();
            if (today <= Date) return;

            WinScreenData result = new WinScreenData();
            result.IsAutoParty = true;
            result.Date = today;
            result.LocationType = _base.LocationType;
            result.RoomType = _base.RoomType;
            result.ThemeType = ThemeType;
            result.ThemeSpriteName = ThemeSpriteName;
            result.LocationIconSpriteName = _base.LocationIconSpriteName;
            result.PersonTypeList = _base.PersonTypeList;
            result.PersonsSpriteNameList = _base.PersonsSpriteNameList;
            result.RoomId = RoomId;
            result.MarketingSliderValue = MarketingSliderValue;
            result.Comes = _base.Comes;
            result.Stay = _base.Stay;
            result.Profit = _base.Profit;
            result.Spent = _base.Spent;
            result.Invest = _base.Invest;
            result.Likes = _base.Likes;
            result.Disappointed = _base.Disappointed;
            player.GetPrevParties().Add(result);

            PlayerDataController.ChangeCashCnt(result.Profit - result.Spent);
            player.AddCondactedAutoPartyTheme(ThemeType);
            Date = today;
        }
    }
}
