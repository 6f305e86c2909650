/*
 * Holds process-wide settings as static fields that other startup code overwrites.
 * ConfigDefines.Init sets the platform and device id, ConfigScript and DebugConfigScript copy
 * inspector values in their Start, and SettingsXmlSelector writes the chosen SettingsPath. The
 * Store field drives the helper methods, which map it to a store name, a rating URL or a mobile
 * flag. Code that reads a field before those writers run sees the default declared here.
 */
using System;

namespace Assets.Scripts.Config
{
    public static class Config
    {
        public enum PlatformType
        {
            NoDefine = 0,
            iOs = 1,
            Android = 2,
            Standalone = 3,
            Web = 4
        }

        /// <summary>
        /// Only IOS is numbered explicitly, so the rest follow as 1 to 4 in declaration order;
        /// GetStoreName turns each member into an upper-case name.
        /// </summary>
        public enum StoreType
        {
            IOS = 0, 
            // ReSharper disable once InconsistentNaming
            GooglePlay, 
            // ReSharper disable once InconsistentNaming
            Amazon, 
            // ReSharper disable once InconsistentNaming
            WebVk, 
            WebKong
        }

        /// <summary>
        /// Stays NoDefine until ConfigDefines.Init sets Standalone.
        /// </summary>
        public static PlatformType Platform = PlatformType.NoDefine;
        /// <summary>
        /// ConfigDefines.Init fills this from Unity's device identifier.
        /// </summary>
        public static string DeviceId = string.Empty;
        /// <summary>
        /// ConfigDefines.Init sets this to false.
        /// </summary>
        public static bool IsLocal = true;
        public static bool GzipServerResponse = false;

        /// <summary>
        /// ConfigScript overwrites this with its BundleVersion in Start.
        /// </summary>
        public static string Version = "-";
        /// <summary>
        /// SettingsXmlSelector parses this as major.minor.build; the default "1" yields version
        /// 1.0.0.
        /// </summary>
        public static string BundleVersion = "1";
		/// <summary>
		/// Empty until SettingsXmlSelector records the first candidate URL whose XML parsed with a
		/// root element.
		/// </summary>
		public static string SettingsPath = string.Empty;
        /// <summary>
        /// When non-empty, its versioned variants are tried before any entry of
        /// SettingsPathAllowed.
        /// </summary>
        public static string FuseBoxSettingsPath = string.Empty;
		/// <summary>
		/// Candidate settings locations, tried in this order; each non-empty entry becomes two
		/// versioned URLs, so N entries give up to 2N attempts.
		/// </summary>
		public static string[] SettingsPathAllowed = new string[]{"http://203.0.113.10/game_v2/xml_no/settings.xml", "http://203.0.113.10/game_v2/xml_no/settings.xml", "http://203.0.113.10/game_v2/xml/settings.xml"};
		public static string BalancerPath = string.Empty;
		public static string FilePath = string.Empty;                		
		public static string TemplatesPath = string.Empty;        				
		// GAME_SERVER_URL (e.g. http://127.0.0.1:PORT) points both servers at a stand-in; the fixed address only when unset.
		public static string ApplicationServer { get { return (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://board.example") + "/mailto.php"; } }
		/// <summary>
		/// Like ApplicationServer, this reads the environment on every access, so a change to
		/// GAME_SERVER_URL affects the next call. The base is used as given, so a trailing slash on
		/// it would produce a double slash before the script name.
		/// </summary>
		public static string ErrorLogServer { get { return (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://board.example") + "/party_tycoon_error_report.php"; } }
		public static string ApplicationId = "YOUR_APPLICATION_ID";
		public static string SecretKey = "YOUR_SECRET_KEY";
        public static string RandomValue = "YOUR_RANDOM_VALUE";
        public static bool DebugMode = true;
        public static int DefaultSleepTimeout = 0;
		public static bool IsLogError = true;
        public static string TrailerVideo = "trailer.mp4";  
        public static string LoadVideo = "load.mp4";
        public static bool DebugHideDialog = false;       
        public static bool OpenLevels = false;
        public static bool OpenCharacters = false;
        public static bool OpenHangar = false;
        public static bool OpenFriends = false;
        public static bool OpenTournament = false;
        public static bool OpenAllMissions = false;                
        public static bool OpenBank = false;                
        public static bool SkillsNoCooldown = false;  
        public static bool SkillsNoDamage = false;
        public static bool TraceTriggers = false;
        public static bool CanResetGame = false;        

        public const bool RetinaDebug = false;
        public const bool IsReleaseVersion = false;
        public const int PriceResetSkills = 0;
        public const int FFPS = 60;
        public const int TIME_RESTORE_ENERGY = 96;
        public const int ENERGY_ITEM_TID = 10007;
        public const int CompleteMissionReward = 10;
        public const int MaxWaitInitInAppPurchases = 25;
        //Analytics
        public static bool FuseBoxStatistic = false;
        //Chartboost 
        public static bool OpenChartboost = false;
        public static int WorldOpenLaboratoryMission = 0;

        /// <summary>
        /// Defaults to WebKong, which makes GetRateUrl return RateKong and IsMobileStore return
        /// false until another store is assigned.
        /// </summary>
        public static StoreType Store = StoreType.WebKong;
        public static string RateUrlGooglePlay = string.Empty;
        public static string RateUrlAmazon = string.Empty;
        public static string RateKong = string.Empty;

        public static string ForumPath = "http://support.example";

        /// <summary>
        /// ConfigScript sets this in Start, and ConfigDefines.CheckMinAssemblyVersion compares it
        /// against MinAssemblyVersion.
        /// </summary>
        public static int AssemblyVersion = 0;
        public static int MinAssemblyVersion = 0;

        public static string GamePageIos = string.Empty;
        public static string GamePageGoogleplay = string.Empty;
        public static string GamePageAmazon = string.Empty;
        public static string GamePageKong = string.Empty;

        public static bool DebugFuseboxPath = false;

        #region public method

        public static string GetCurrentStoreName()
        {
            return GetStoreName(Store);
        }

        /// <summary>
        /// Upper-cases the enum member name, e.g. GooglePlay gives GOOGLEPLAY and WebKong gives
        /// WEBKONG.
        /// </summary>
        public static string GetStoreName(StoreType store)
        {
            return store.ToString().ToUpper();
        }

        /// <summary>
        /// Only GooglePlay, Amazon and WebKong have rating URLs; IOS and WebVk fall through to the
        /// empty string.
        /// </summary>
        public static string GetRateUrl()
        {
            if (Store == StoreType.GooglePlay)
            {
                return RateUrlGooglePlay;
            }

            if (Store == StoreType.Amazon)
            {
                return RateUrlAmazon;
            }

            if (Store == StoreType.WebKong)
            {
                return RateKong;
            }

            return string.Empty;
        }

        /// <summary>
        /// True for IOS, GooglePlay and Amazon; both web stores return false.
        /// </summary>
        public static bool IsMobileStore()
        {
            return Store == StoreType.IOS  || Store == StoreType.GooglePlay || Store == StoreType.Amazon;
        }
        #endregion
    }
}
