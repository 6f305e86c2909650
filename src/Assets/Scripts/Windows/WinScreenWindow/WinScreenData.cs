/*
 * Serializable record of one party's setup (location, room, theme, entertainment, guest types and
 * their sprites) and of the outcome counters shown after it. EqualsToData tells whether another
 * record describes the same setup. WinPeopleGroup.UpdateValues writes each grade's fan change into
 * AddPeoplesParty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Data;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Core.Localization;

namespace Assets.Scripts.Windows.WinScreenWindow
{
    [Serializable]
    public class WinScreenData
    {
        public ThemeSelectionWindow.ThemeSelectionWindow.BackgroundTypeE LocationType;
        public ThemeSelectionWindow.ThemeSelectionWindow.RoomTypeE RoomType;
        public ThemeSelectionWindow.ThemeSelectionWindow.ThemeTypeE ThemeType;
        public ThemeSelectionWindow.ThemeSelectionWindow.EnterteinmentTypeE EnterteinmentType;
        public List<ThemeSelectionWindow.ThemeSelectionWindow.PersonTypeE> PersonTypeList;
        
        public string ThemeSpriteName;
        public string LocationIconSpriteName;
        
        public List<string> PersonsSpriteNameList;

        public List<LineHintData> DisappointedData;

        public float MarketingSliderValue;
        public int RoomId;
        public bool IsAutoParty;

        /// <summary>
        /// Keyed by guest grade. WinPeopleGroup.UpdateValues fills it with Dictionary.Add, so each
        /// grade can be recorded only once per instance; a second Add for the same grade throws.
        /// </summary>
        public Dictionary<PeopleGradeE, int> AddPeoplesParty = new Dictionary<PeopleGradeE, int>();
        
        // Other info

        public int Stay;
        public int Spent;
        public int Profit;
        public int Invest;
        public int Comes;
        public int Enjoyed;
        public int Compatibility;
        public int Followers;
        public int Stars;
        public int DontComes;
        public int Thrilled;

        public int Disappointed;
        public int DisappointedByMood;

        public int Likes;
        
        public List<PeopleTemplData> InvitedPeoples = new List<PeopleTemplData>();

        public DateTime Date;
        public WinScreenData()
        {
        }

        /// <summary>
        /// Requires the four enum fields to match exactly. The lists are checked in one direction
        /// only: every entry of this record's list must appear somewhere in compData's list, and
        /// order and repeat counts are ignored. For example, this [A] against compData [A, B] gives
        /// true, while the reverse gives false. Outcome counters and Date are not compared.
        /// </summary>
        public bool EqualsToData(WinScreenData compData)
        {
            if (LocationType != compData.LocationType) return false;
            if (RoomType != compData.RoomType) return false;
            if (ThemeType != compData.ThemeType) return false;
            if (EnterteinmentType != compData.EnterteinmentType) return false;

            // Only this record's IsAutoParty is read. When it is true, guest types are skipped,
            // but sprite names are still checked.
            if (!IsAutoParty)
            {
                if (PersonTypeList.Any(e => !compData.PersonTypeList.Any(b => b == e))) return false;
            }

            if (PersonsSpriteNameList.Any(e => !compData.PersonsSpriteNameList.Any(b => b == e))) return false;

            return true;
        }
    }
}
