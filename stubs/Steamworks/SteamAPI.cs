// Stand-in for the Steam client (Steamworks): SteamAPI, the local user, app id, overlay and user stats/achievements.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>The app id the stand-in reports (Valve's public test app).</summary>
        internal static readonly AppId_t AppId = new AppId_t(480);
        /// <summary>The local user: the first individual account id in the public universe.</summary>
        internal static readonly CSteamID LocalUser = new CSteamID(76561197960265728ul + 1);
        internal static bool IsInitialized;

        public static bool Init()
        {
            IsInitialized = true;
            return true;
        }

        /// <summary>Delivers the results and callbacks queued since the last call.</summary>
        public static void RunCallbacks()
        {
            if (IsInitialized) CallbackQueue.Run();
        }

        public static void Shutdown()
        {
            IsInitialized = false;
            CallbackQueue.Clear();
        }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() { return SteamAPI.LocalUser; }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() { return SteamAPI.AppId; }
    }

    public static class SteamFriends
    {
        /// <summary>No overlay here: the page asked for is logged.</summary>
        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            UnityEngine.Debug.Log("[Steam overlay] web page: " + pchURL);
        }
    }

    /// <summary>Stats and achievements of the local user, kept in memory while the game runs.</summary>
    public static class SteamUserStats
    {
        private static readonly Dictionary<string, int> s_intStats = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> s_floatStats = new Dictionary<string, float>();
        private static readonly HashSet<string> s_achieved = new HashSet<string>();
        private static readonly List<string> s_unstoredAchievements = new List<string>();
        private static bool s_received;

        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.IsInitialized) return false;
            s_received = true;
            CallbackQueue.Post(new UserStatsReceived_t { m_nGameID = SteamAPI.AppId.m_AppId, m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamAPI.LocalUser });
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            s_intStats.TryGetValue(pchName ?? string.Empty, out pData);
            return s_received && pchName != null;
        }

        public static bool GetStat(string pchName, out float pData)
        {
            s_floatStats.TryGetValue(pchName ?? string.Empty, out pData);
            return s_received && pchName != null;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!s_received || pchName == null) return false;
            s_intStats[pchName] = nData;
            return true;
        }

        public static bool SetStat(string pchName, float fData)
        {
            if (!s_received || pchName == null) return false;
            s_floatStats[pchName] = fData;
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = pchName != null && s_achieved.Contains(pchName);
            return s_received && pchName != null;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!s_received || pchName == null) return false;
            if (s_achieved.Add(pchName)) s_unstoredAchievements.Add(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            if (!s_received || pchName == null) return false;
            s_achieved.Remove(pchName);
            s_unstoredAchievements.Remove(pchName);
            return true;
        }

        /// <summary>No achievement schema is known here: "name" is the API name, "hidden" is "0", the rest empty.</summary>
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            if (pchName == null) return string.Empty;
            if (pchKey == "name") return pchName;
            if (pchKey == "hidden") return "0";
            return string.Empty;
        }

        /// <summary>Reports the store, and each achievement newly unlocked since the last store.</summary>
        public static bool StoreStats()
        {
            if (!SteamAPI.IsInitialized || !s_received) return false;
            ulong game = SteamAPI.AppId.m_AppId;
            foreach (string name in s_unstoredAchievements)
                CallbackQueue.Post(new UserAchievementStored_t { m_nGameID = game, m_rgchAchievementName = name });
            s_unstoredAchievements.Clear();
            CallbackQueue.Post(new UserStatsStored_t { m_nGameID = game, m_eResult = EResult.k_EResultOK });
            return true;
        }
    }
}
