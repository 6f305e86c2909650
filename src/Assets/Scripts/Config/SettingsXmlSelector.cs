/*
 * Finds a usable settings XML by trying candidate URLs one after another and records the first
 * that parses. SelectSettingsXml creates a loader component, and StartLoad builds the ordered list
 * from the bundle version. LoadNext hands the head of the list to XmlLoaderRequest, whose
 * OnSuccess or OnError callback either accepts the path or calls LoadNext again. All state is
 * static, so one selection runs at a time, and callers poll CompleteSelectSettingsXml until it
 * turns true.
 */
using System.Collections.Generic;
using System.Xml;
using Assets.Scripts.AppData;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class SettingsXmlSelector
    {
        private static bool _selectSettingsXml = false;
        private static GameObject _createGameObject = null;
        private static XmlLoaderRequest _xmlLoaderRequest = null;
        /// <summary>
        /// Holds the remaining candidates; LoadNext consumes the list from the front.
        /// </summary>
        private static List<string> _listPaths = new List<string>();
        private static string _currentPath = string.Empty;

        #region public method

        public static void SelectSettingsXml()
        {
            // Cleared first, so a repeat call reports incomplete until a new candidate succeeds.
            _selectSettingsXml = false;
            _createGameObject = new GameObject("XmlReader");
            GOManager.SetParent(GameObject.Find("EnterPoint"), _createGameObject, true);
            _xmlLoaderRequest = _createGameObject.AddComponent<XmlLoaderRequest>();
            StartLoad();
        }

        private static void StartLoad()
        {
            int majorVersion = 0;
            int minorVersion = 0;
            int buildVersion = 0;

            // int.TryParse leaves 0 for a part that is not a number, so "1" gives 1.0.0, "2.3.4"
            // gives 2.3.4 and "2.x" gives 2.0.0. Parts beyond the third are ignored.
            string[] versions = Config.BundleVersion.Split('.');
            if(versions.Length > 0)
            {
                int.TryParse(versions[0], out majorVersion);
            }

            if(versions.Length >1)
            {
                int.TryParse(versions[1], out minorVersion);
            }

            if(versions.Length > 2)
            {
                int.TryParse(versions[2], out buildVersion);
            }

            _listPaths = new List<string>();
            // The FuseBox variants are added first, so they are tried before the fixed list.
            if(!string.IsNullOrEmpty(Config.FuseBoxSettingsPath))
            {
                _listPaths.AddRange(GetPaths(Config.FuseBoxSettingsPath, majorVersion, minorVersion, buildVersion));
            }

            foreach(string path in Config.SettingsPathAllowed)
            {
                if(!string.IsNullOrEmpty(path))
                {
                    _listPaths.AddRange(GetPaths(path, majorVersion, minorVersion, buildVersion ));
                }
            }

            LoadNext();
        }

        private static List<string> GetPaths(string path, int majorVersion, int minorVersion, int buildVersion )
        {
            List<string> list = new List<string>();

            // Removes every ".xml" in the string, not only a trailing one.
            path = path.Replace(".xml", string.Empty);

            // For "a/settings.xml" and version 2.3.4 this yields "a/settings_v2.3.4.xml" first and
            // then the less specific "a/settings_v2.3.xml".
            list.Add(path + "_v" + majorVersion + "." + minorVersion + "." + buildVersion + ".xml");
            list.Add(path + "_v" + majorVersion + "." + minorVersion + ".xml");

            return list;
        }

        private static void LoadNext()
        {
            // Once every candidate is used up, the selection ends here and _selectSettingsXml
            // stays false.
            if(_listPaths.Count == 0)
            {
                ShowReloadMessage();
                return;
            }

            _currentPath = _listPaths[0];
            // Removing the entry before the request starts means a failing callback moves on to
            // the next entry instead of retrying this one.
            _listPaths.Remove(_currentPath);
            _xmlLoaderRequest.StartLoad(_currentPath, _currentPath, OnSuccess, OnError, false);
        }

        private static void ShowReloadMessage()
        {
        }

        private static void OnSuccess(string text)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Text that is not well-formed XML throws and is treated like a failed download.
                doc.LoadXml(text);
                XmlElement obj = doc.DocumentElement;
                if(obj == null)
                {
                    LoadNext();
                    return;
                }

                // Only this branch finishes the selection; no further candidates are requested
                // after it.
                Config.SettingsPath = _currentPath;
                _selectSettingsXml = true;
            }
            catch(System.Exception)
            {
                LoadNext();
            }
        }

        private static void OnError()
        {
           LoadNext();
        }

        public static bool CompleteSelectSettingsXml()
        {
            return _selectSettingsXml;
        }

        #endregion
    }
}
