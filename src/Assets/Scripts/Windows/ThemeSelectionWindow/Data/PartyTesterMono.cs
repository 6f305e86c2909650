/*
 * Holds inspector-set test values for a party session: test toggles, starting level, XP and
 * counts, a start date, crowd size limits, duration and the speeds for hunger, dislike, boredom
 * and tiredness.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class PartyTesterMono : MonoBehaviour
    {
        public List<PeopleGradeE> FansList = new List<PeopleGradeE>();
        public bool UseTestData = true;
        public bool Imba = false;

        public bool CheatForQuests = false;

        public int Level = 0;
        public int XP = 0;

        public int DefaultPickedTheme = 1;
        public int CashCnt = 1;
        public int FansCnt = 1;
        public int LikesCnt = 1;
        public int StartYear = 2017;
        public int StartMonth = 1;
        public int StartDay = 1;

        public int PeoplesInParty = 100;
        public int MaxPeoplesRenderCnt = 150;
        public int Partyduration = 1000;
        public float HungerSpeed = 0.1f;
        public float DislikeSpeed =  0.1f;
        public float BoringSpeed = (1f / 90);
        public float TireSpeed = (1f / 90);
         
        /// <summary>
        /// Combines the three start fields in the Gregorian calendar; an invalid day or month makes
        /// the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public System.DateTime GetDateTime()
        {
            return new DateTime(StartYear, StartMonth, StartDay, new System.Globalization.GregorianCalendar());
        }
        
    }
}
