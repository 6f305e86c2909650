using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utilites.Debug
{
    /// <summary>
    /// A per-object log of named values, kept on the object for inspection.
    /// </summary>
    public class ObjectLogger : MonoBehaviour
    {
        public List<string> Log = new List<string>();

        /// <summary>
        /// Adds "name: value"; a one-time event is kept only once however often it is added.
        /// </summary>
        public void AddLog(string name, string value, bool oneTimeEvent = false)
        {
            string entry = name + ": " + value;
            if (oneTimeEvent && Log.Contains(entry))
                return;
            Log.Add(entry);
        }

        public void ClearLog()
        {
            Log.Clear();
        }

        public int GetLogCount()
        {
            return Log.Count;
        }
    }
}
