// Stand-in for the Unity engine (UnityEngine): GameObject, with its components, active state, tags, finding and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelfF = true, ddol;
        // A placeholder stands for a prefab's or a scene's content that is not written (see the README);
        // an asset is a prefab loaded from Resources: outside the scene, no lifecycle.
        internal bool placeholder, asset;
        // Growing never runs without end: a child grown while a grown component's Awake and OnEnable
        // run (growing: that component's kind) does not grow another of that kind.
        static Type growing;
        Type grownBy;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool placeholder)
        {
            this.name = name;
            this.asset = asset;
            this.placeholder = placeholder;
            _transform = new Transform();
            _transform.go = this;
            comps.Add(_transform);
            if (!asset) EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when a tag is set that is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string t) { return tag == t; }

        public bool activeSelf { get { return activeSelfF; } }
        public bool activeInHierarchy { get { return activeSelfF && (_transform.p == null || _transform.p.go.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (activeSelfF == value) return;
            bool before = activeInHierarchy;
            activeSelfF = value;
            if (before != activeInHierarchy) Life.HierarchyChanged(this, !before);
        }

        // Finding. An absent object is taken as one the scene held: a blank placeholder of that name.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            Transform best = null;
            int bestDepth = 0;
            foreach (GameObject g in EngineLoop.objects.ToArray())
            {
                if (g.destroyed || g.name != parts[0] || !g.activeInHierarchy || (rootOnly && g._transform.p != null)) continue;
                Transform t = g._transform;
                int i = 1;
                for (; i < parts.Length; i++)
                {
                    Transform c = t.Child(parts[i], true);
                    if (c == null) break;
                    t = c;
                }
                if (i == parts.Length) return t.go;
                if (best == null || i > bestDepth) { best = t; bestDepth = i; }
            }
            // Unity returns null when nothing matches, but this stub makes the placeholder and
            // grows the rest of the path below the deepest partial match.
            if (best == null) { best = new GameObject(parts[0], false, true)._transform; bestDepth = 1; }
            for (int i = bestDepth; i < parts.Length; i++) best = best.go.Grow(parts[i])._transform;
            return best.go;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in EngineLoop.objects.ToArray())
                if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
            // Unity gives null when no active object has the tag, but here a placeholder named and
            // tagged after it is returned.
            var p = new GameObject(tag, false, true);
            p.tag = tag;
            return p;
        }

        // A blank placeholder child (or the existing child of that name).
        internal GameObject Grow(string childName)
        {
            Transform c = _transform.Child(childName, false);
            if (c != null) return c.go;
            var g = new GameObject(childName, asset, true) { grownBy = growing };
            g._transform.Attach(_transform);
            return g;
        }

        // Components.
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: " + type + " can not be added to " + name);
                return null;
            }
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            Attach(c, true);
            return c;
        }

        internal void Attach(Component c, bool life)
        {
            c.go = this;
            comps.Add(c);
            if (placeholder) Placeholders.Fill(c);
            var mb = c as MonoBehaviour;
            if (mb == null || asset) return;
            EngineLoop.behaviours.Add(mb);
            if (life && activeInHierarchy) Life.Activate(mb);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Unity returns null for a missing component, but on a placeholder this stub adds one
            // unless the type is abstract, open generic, not a Component or the kind that grew
            // this object.
            if (!placeholder || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters || type == grownBy) return null;
            Type was = growing;
            growing = type;
            try { return AddComponent(type); }
            finally { growing = was; }
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in comps)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (Component c in comps.ToArray())
                if (!c.destroyed && c is T) r.Add((T)(object)c);
            return r.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            // With no match, a placeholder falls back to GetComponent, which can add the
            // component, where Unity gives null.
            return all.Length > 0 ? all[0] : (placeholder ? GetComponent<T>() : default(T));
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> r)
        {
            if (!inactive && !g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray())
                if (!c.destroyed && c is T) r.Add((T)(object)c);
            foreach (Transform k in g._transform.kids.ToArray()) Collect(k.go, inactive, r);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.p)
                foreach (Component c in t.go.comps)
                    if (!c.destroyed && c is T) return (T)(object)c;
            return placeholder ? GetComponent<T>() : default(T);
        }

        // Messages, by reflection on the MonoBehaviours' methods (private ones too); none reach an inactive object.
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool got = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) got |= Life.Message((MonoBehaviour)c, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var all = GetComponentsInChildren<MonoBehaviour>(false);
            bool got = false;
            foreach (MonoBehaviour mb in all) if (!mb.destroyed) got |= Life.Message(mb, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
    }
}
