/*
 * Pushes four debug toggles from the inspector into Config when Start runs, and ExecuteInEditMode
 * makes Start run in the editor as well. SetDefault only clears the component's own fields, so
 * Config keeps the old values until Start runs again.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Config
{
    [Serializable]
    [ExecuteInEditMode]
    public class DebugConfigScript : MonoBehaviour
    {
        public bool TraceTriggers = false;
        public bool IsDebug;
        public bool OpenLevels;
        public bool OpenCharacters;

        // Use this for initialization
        private void Start()
        {
            Config.TraceTriggers = TraceTriggers;
            Config.DebugMode = IsDebug;
            Config.OpenLevels = OpenLevels;
            Config.OpenCharacters = OpenCharacters;
        }

        // Update is called once per frame
        private void Update()
        {

        }

        public void SetDefault()
        {
            TraceTriggers = false;
            IsDebug = false;
            OpenLevels = false;
            OpenCharacters = false;
        }
    }
}
