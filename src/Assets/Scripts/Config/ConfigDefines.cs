/*
 * Applies standalone startup values to Config and keeps a flag that tells whether the built
 * assembly is older than the minimum required one. Init must run before code reads Config.Platform
 * or Config.DeviceId. CheckMinAssemblyVersion must run after both version fields are set, and
 * WaitAssemblyVersion reports its result.
 */
using Assets.Scripts.AppData;
using Assets.Scripts.Windows;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Config
{
    public class ConfigDefines
    {
        private static readonly ConfigDefines instance = new ConfigDefines();
        /// <summary>
        /// Stays false until CheckMinAssemblyVersion runs, so WaitAssemblyVersion returns true
        /// before any check.
        /// </summary>
        private static bool _waitAssemblyVersion = false;

        public static ConfigDefines Instance
        {
            get { return instance; }
        }


        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static ConfigDefines()
        {
        }

        /// <summary>
        /// The private constructor leaves Instance as the only object of this type.
        /// </summary>
        private ConfigDefines()
        {
        }

        #region public method

        public static void Init()
        {
            Config.IsLocal = false;
            Config.Platform = Config.PlatformType.Standalone;

            Config.DeviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            Debug.Log("SystemInfo.deviceUniqueIdentifier " + UnityEngine.SystemInfo.deviceUniqueIdentifier);
        }

        public static void CheckMinAssemblyVersion()
        {
            // E.g. AssemblyVersion 3 with MinAssemblyVersion 5 sets the flag; equal values leave
            // it false.
            _waitAssemblyVersion = Config.AssemblyVersion < Config.MinAssemblyVersion;
        }

        public static bool WaitAssemblyVersion()
        {
            // True means the assembly meets the minimum version.
            return !_waitAssemblyVersion;
        }

        /// <summary>
        /// No branch matches WebVk, so for that store the URL passed on is the empty string.
        /// </summary>
        private static void GotoStoreFromUpdate()
        {
            string url = string.Empty;
            if(Config.Store == Config.StoreType.IOS)
            {
                url = Config.GamePageIos;
            }
            else if(Config.Store == Config.StoreType.GooglePlay)
            {
                url = Config.GamePageGoogleplay;
            }
            else if(Config.Store == Config.StoreType.Amazon)
            {
                url = Config.GamePageAmazon;
            }
            else if(Config.Store == Config.StoreType.WebKong)
            {
                url = Config.GamePageKong;
            }
            UnityEngine.Application.OpenURL(url);
        }

        #endregion
    }
}
