// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a file under the persistent data path
// (one "type<TAB>key<TAB>value" line each), read again when that path changes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, KeyValuePair<char, string>> prefs = new Dictionary<string, KeyValuePair<char, string>>();
        static string loadedFrom;

        internal static void Reset() { loadedFrom = null; }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, KeyValuePair<char, string>> D
        {
            get
            {
                string f = FilePath;
                if (f == loadedFrom) return prefs;
                loadedFrom = f;
                prefs.Clear();
                if (File.Exists(f))
                    foreach (string line in File.ReadAllLines(f))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3 && p[0].Length == 1) prefs[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
                    }
                return prefs;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every set rewrites the whole file at once, where Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, char type, string value) { D[key] = new KeyValuePair<char, string>(type, value); Save(); }
        static string Get(string key, char type)
        {
            KeyValuePair<char, string> e;
            return D.TryGetValue(key, out e) && e.Key == type ? e.Value : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return int.TryParse(Get(key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            float v;
            return float.TryParse(Get(key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return D.ContainsKey(key); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var e in D) sb.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
