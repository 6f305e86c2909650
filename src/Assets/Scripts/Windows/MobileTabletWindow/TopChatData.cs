/*
 * Serializable record of one leaderboard: its type, its date and an integer for each string key.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    [Serializable]
    public class TopChatData
    {
        public MobileTabletLeader.TopGradeTypeE TopType;
        public DateTime Date;
        public Dictionary<string, int> TopData = new Dictionary<string, int>();
    }
}
