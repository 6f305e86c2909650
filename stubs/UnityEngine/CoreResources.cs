// Stand-in for the Unity engine (UnityEngine): Resources and TextAsset. Text assets are read from the shipped
// Resources folder; prefabs are blank placeholder objects; textures, clips and the like are blank instances.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];

        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, bom, data.Length - bom);
            }
        }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] TextExts = { ".xml", ".json", ".txt", ".bytes", ".ini", ".csv", "" };
        // What an untyped Load gives for the game's asset folders that hold no text.
        static readonly Dictionary<string, string> FolderTypes = new Dictionary<string, string>
        {
            { "Textures", "UnityEngine.Texture2D" }, { "Audio", "UnityEngine.AudioClip" },
            { "BehaviorScripts", "BehaviorDesigner.Runtime.ExternalBehavior" },
        };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string root;

        // The Resources folder copied beside the program, else src/Assets/Resources above the current folder.
        internal static string Root
        {
            get
            {
                if (root != null) return root;
                string r = Path.Combine(AppContext.BaseDirectory, "Resources");
                for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); !Directory.Exists(r) && d != null; d = d.Parent)
                {
                    string s = Path.Combine(d.FullName, "src", "Assets", "Resources");
                    if (Directory.Exists(s)) r = s;
                }
                return root = r;
            }
        }

        internal static void Reset() { cache.Clear(); }

        static string TextFile(string path)
        {
            foreach (string ext in TextExts)
            {
                string f = Path.Combine(Root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        static string Last(string path) { return Path.GetFileName(path.TrimEnd('/')); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object))
            {
                string folder = path.Split('/')[0], tn;
                Type guess = TextFile(path) != null ? typeof(TextAsset)
                    : FolderTypes.TryGetValue(folder, out tn) ? typeof(Object).Assembly.GetType(tn) : null;
                // An untyped path with no text file falls to GameObject, so a missing prefab still
                // loads as a placeholder, where Unity would give null.
                type = guess ?? typeof(GameObject);
            }
            if (type == typeof(TextAsset))
            {
                string f = TextFile(path);
                return f == null ? null : new TextAsset(File.ReadAllBytes(f)) { name = Last(path) };
            }
            string key = type.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o != null) return o;
            if (type == typeof(GameObject)) o = Placeholders.Asset(Last(path));
            else if (typeof(Component).IsAssignableFrom(type)) o = ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            else
            {
                // A missing asset of another type becomes a blank instance, with an abstract type
                // replaced by its first concrete subtype in the same assembly, while Unity gives
                // null.
                if (type.IsAbstract) type = Array.Find(type.Assembly.GetTypes(), t => type.IsAssignableFrom(t) && !t.IsAbstract);
                o = type == null ? null : New(type) as Object;
                if (o != null) o.name = Last(path);
            }
            return cache[key] = o;
        }

        // A blank instance: by the parameterless constructor, else by the shortest one given default values.
        static object New(Type t)
        {
            ConstructorInfo[] cs = t.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (cs.Length == 0) return null;
            Array.Sort(cs, (a, b) => a.GetParameters().Length - b.GetParameters().Length);
            return cs[0].Invoke(Array.ConvertAll(cs[0].GetParameters(), p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null));
        }

        // Every file under the folder, loaded as the type (text files as text assets).
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
        public static Object[] LoadAll(string path, Type type)
        {
            var r = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    if (f.EndsWith(".meta")) continue;
                    string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                    rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    Object o = Load(rel, type);
                    if (o != null && type.IsInstanceOfType(o)) r.Add(o);
                }
            return r.ToArray();
        }

        /// <summary>
        /// Does nothing here, while Unity's frees assets no longer referenced and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
