/*
 * Copies the inspector's assembly and bundle versions into Config when Start runs. BundleVersion
 * fills both Config.Version and Config.BundleVersion, which SettingsXmlSelector later parses.
 */
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class ConfigScript : MonoBehaviour
    {
        public int AssemblyVersion = 1;
        public string BundleVersion = string.Empty;
        void Start ()
        {
            Config.AssemblyVersion = AssemblyVersion;
            Config.Version = BundleVersion;
            Config.BundleVersion = BundleVersion;
        }

        public void SetDefault()
        {
         
        }
    }
}
