/*
 * Plain record for a party theme: economy values, audience and popularity, unlock level, party and
 * day type, modifiers and positive and negative texts, with no logic.
 */
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    public class ThemeData
    {
        public int id;
        public string name;
        public string face;
        public int openType;
        public int payments;
        public int audience;
        public int popularity;
        public int dp;
        public float fun;
        public string acsept;
        public string visitors;
        public int time;
        public string info;
        public int profit;
        public int funprice;
        public string grade;
        public int openLevel;
        public int maxopen;
        public int funForPay;
        public string typeParty;
        /// <summary>
        /// dayType, grade and mods are kept as raw strings; nothing in this class parses them.
        /// </summary>
        public string dayType;
        public string mods;
        public string positive;
        public string negative;
    }
}
