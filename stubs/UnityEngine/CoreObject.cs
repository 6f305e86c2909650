// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object (names, ids, Instantiate, Destroy, finding, destroyed == null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string _name;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string v) { _name = v; }

        public int GetInstanceID() { return id; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object o) { return o == null ? destroyed : o is Object && this == (Object)o; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        // A shallow copy for assets that are not GameObjects or components.
        internal Object CopyAsset()
        {
            var c = (Object)MemberwiseClone();
            c.id = ++nextId;
            c.destroyed = false;
            c._name = name + "(Clone)";
            return c;
        }

        public static Object Instantiate(Object original)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) EngineLoop.pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { Life.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored here, while Unity refuses to destroy an asset unless it
        /// is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Life.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            // The flag is set for a child object too, where Unity keeps only root objects across
            // loads and warns otherwise.
            if (g != null) g.ddol = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Find(type, true)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Find(type, true)).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (Object o in Find(typeof(T), true)) r.Add((T)o);
            return r.ToArray();
        }
        public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }

        // Live scene objects (not prefab assets) of a type: GameObjects or components.
        internal static IEnumerable<Object> Find(Type type, bool activeOnly)
        {
            foreach (GameObject g in EngineLoop.objects.ToArray())
            {
                if (g.destroyed || (activeOnly && !g.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.comps.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    // Assets that are plain data (the behaviour-tree and dialogue databases).
    public class ScriptableObject : Object { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
