// Stand-in for the Unity engine (UnityEngine): the player's frame loop (lifecycle calls, coroutines, Invoke,
// end-of-frame Destroy, scene loads) that the host and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Inv { public MonoBehaviour mb; public string method; public float at, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static string pendingScene;
        static bool quitSent;

        // Builds a scene by name (the host's part); SceneManager.LoadScene calls it at the end of the frame.
        public static Action<string> SceneBuilder;
        // Build index -> scene name, for SceneManager.LoadScene(int).
        public static readonly List<string> SceneNames = new List<string>();
        // Paths ("Root/Child/...") that the loaded scene does not hold, so a placeholder does not grow them;
        // the host's part, set by SceneBuilder; a scene load empties it.
        public static readonly HashSet<string> Absent = new HashSet<string>();
        public static string LoadedScene { get; set; }
        public static bool QuitRequested { get; internal set; }
        public static IList<GameObject> AllObjects { get { return objects.FindAll(o => !o.destroyed); } }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        public static void RunFrame()
        {
            Time.Advance();
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.destroyed && mb.awoke && !mb.started && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        any = true;
                        Life.Call(mb, "Start");
                    }
                if (!any) break;
            }
            float dt = Time.deltaTime;
            // Every fixed step since the last one is caught up with no cap, unlike Unity, where
            // Time.maximumDeltaTime limits how much fixed time one frame may simulate; here a
            // large jump in Time.time gives many FixedUpdate calls in one frame.
            while (Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Time.deltaTime = dt;
            Each("Update");
            foreach (Inv i in invokes.ToArray())
            {
                if (i.mb == null) { invokes.Remove(i); continue; }
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
                Life.CallNamed(i.mb, i.method, null);
            }
            Coroutine.Pass(false);
            Each("LateUpdate");
            Coroutine.Pass(true);
            for (int round = 0; round < 10; round++)
            {
                var due = pendingDestroy.FindAll(d => d.Value <= Time.time);
                if (due.Count == 0) break;
                pendingDestroy.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) Life.DestroyNow(d.Key);
            }
            if (QuitRequested && !quitSent)
            {
                quitSent = true;
                // After OnApplicationQuit, frames still run and the objects stay, unlike the Unity
                // player, which then disables and destroys the scene's objects and exits.
                Each("OnApplicationQuit");
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
            Compact();
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Life.Call(mb, method);
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // Loads a scene now: every root object not kept by DontDestroyOnLoad goes, then SceneBuilder builds it.
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.p == null && !g.ddol) Life.DestroyNow(g);
            Compact();
            LoadedScene = name;
            Time.timeSinceLevelLoad = 0f;
            Absent.Clear();
            if (SceneBuilder == null) return;
            try { SceneBuilder(name); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // Destroys everything (DontDestroyOnLoad ones too) and resets time, input, log callbacks and pending work; for tests.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.p == null) Life.DestroyNow(g);
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            Coroutine.all.Clear();
            pendingScene = null;
            LoadedScene = null;
            QuitRequested = false;
            quitSent = false;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Application.ResetCallbacks();
        }
    }

    // The lifecycle calls, by reflection on the game's methods (private ones too); errors are logged and the loop goes on.
    internal static class Life
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name)
        {
            var key = (type, name);
            MethodInfo m;
            if (cache.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
            return cache[key] = m;
        }

        static object Run(MethodInfo m, MonoBehaviour mb, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, OwnStack(e.InnerException)); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // The script's own frames, as the engine hands them on: the frames of the reflection call below
        // them are left out (they differ between the first call of a method and the later ones).
        static string OwnStack(Exception e)
        {
            string[] lines = (e.StackTrace ?? "").Split('\n');
            int n = lines.Length;
            while (n > 0 && Regex.IsMatch(lines[n - 1], @"^\s*at (System\.Reflection\.|System\.RuntimeMethodHandle\.|InvokeStub_)")) n--;
            return string.Join("\n", lines, 0, n);
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            var r = Run(m, mb, null) as IEnumerator;
            if (r != null && name == "Start") mb.StartCoroutine(r);
        }

        // A method by name with no parameter, or one that takes the value; returns what it returned.
        internal static object CallNamed(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Pick(mb.GetType(), name, value);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return null; }
            return Run(m, mb, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static bool Message(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Pick(mb.GetType(), name, value);
            if (m == null) return false;
            Run(m, mb, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        static MethodInfo Pick(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(All))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                    if (ps.Length == 0) none = m;
                }
                if (none != null) return none;
            }
            return null;
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go.asset) return;
            if (!mb.awoke) { mb.awoke = true; Call(mb, "Awake"); }
            if (mb.en && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Call(mb, "OnDisable");
        }

        // The active state of g's hierarchy changed: OnEnable (and a first Awake) or OnDisable below it.
        internal static void HierarchyChanged(GameObject g, bool nowActive)
        {
            if (g.asset) return;
            foreach (Component c in g.comps.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (nowActive) Activate(mb);
                else { Deactivate(mb); Coroutine.Stop(mb, x => true); }
            }
            foreach (Transform k in g.transform.kids.ToArray())
                if (k.go.activeSelf) HierarchyChanged(k.go, nowActive);
        }

        static void Subtree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform k in g.transform.kids) Subtree(k.go, list);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            var g = o as GameObject;
            if (g != null)
            {
                var list = new List<GameObject>();
                Subtree(g, list);
                foreach (GameObject x in list)
                    foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour) Deactivate((MonoBehaviour)c);
                foreach (GameObject x in list)
                    foreach (Component c in x.comps.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoke && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy");
                foreach (GameObject x in list)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) c.destroyed = true;
                }
                if (g.transform.p != null) g.transform.p.kids.Remove(g.transform);
                return;
            }
            var comp = o as Component;
            if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
            var b = o as MonoBehaviour;
            if (b != null)
            {
                Deactivate(b);
                if (b.awoke) Call(b, "OnDestroy");
            }
            if (comp != null && comp.go != null) comp.go.comps.Remove(comp);
            o.destroyed = true;
        }
    }
}
