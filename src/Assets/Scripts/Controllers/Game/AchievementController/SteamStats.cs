/*
 * Passes stat and achievement calls straight through to Steamworks' SteamUserStats from one
 * eagerly created shared instance, and hands back Steam's own success flags unchanged. In the
 * Steam API, the set and clear calls change only the local copy of the stats, and StoreStats is
 * what sends them to the server, so callers set first and store after.
 */
using Steamworks;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
    /// <summary>
    /// The game's door to Steam's user stats and achievements.
    /// </summary>
    public class SteamStats
    {
        private static readonly SteamStats _instance = new SteamStats();

        public static SteamStats Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            // The success flag of the request is dropped here; a caller that needs it calls
            // RequestCurrentStats itself.
            RequestCurrentStats();
        }

        public bool RequestCurrentStats()
        {
            return SteamUserStats.RequestCurrentStats();
        }

        public bool StoreStats()
        {
            return SteamUserStats.StoreStats();
        }

        public bool GetStat(string name, out int value)
        {
            return SteamUserStats.GetStat(name, out value);
        }

        public bool SetStat(string name, int value)
        {
            return SteamUserStats.SetStat(name, value);
        }

        public bool GetAchievement(string name, out bool achieved)
        {
            return SteamUserStats.GetAchievement(name, out achieved);
        }

        public bool SetAchievement(string name)
        {
            return SteamUserStats.SetAchievement(name);
        }

        public bool ClearAchievement(string name)
        {
            return SteamUserStats.ClearAchievement(name);
        }

        /// <summary>
        /// Returns Steam's text for one display key of an achievement, such as "name" or "desc".
        /// </summary>
        public string GetAchievementDisplayAttribute(string name, string key)
        {
            return SteamUserStats.GetAchievementDisplayAttribute(name, key);
        }
    }
}
