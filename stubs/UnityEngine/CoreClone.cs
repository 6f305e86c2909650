// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy of a hierarchy, and the blank placeholders
// that stand for unwritten prefab and scene content (see the README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Action<Transform> place)
        {
            var comp = original as Component;
            GameObject src = original as GameObject ?? (comp != null ? comp.go : null);
            if (src == null) return original.CopyAsset();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = Copy(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            foreach (var pr in pairs)
                for (Type t = pr.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    CopyFields(t, pr.Key, pr.Value, map, 0);
            if (place != null) place(root.transform);
            if (root.activeInHierarchy) Life.HierarchyChanged(root, true);
            return comp != null ? map[comp] : root;
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var n = new GameObject(s.name, false, s.placeholder) { tag = s.tag, layer = s.layer };
            n.activeSelfF = s.activeSelfF;
            map[s] = n;
            map[s.transform] = n.transform;
            n.transform.localPosition = s.transform.localPosition;
            n.transform.localRotation = s.transform.localRotation;
            n.transform.localScale = s.transform.localScale;
            if (parent != null) n.transform.Attach(parent);
            foreach (Component c in s.comps.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component k;
                try { k = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch (Exception e) { Debug.LogException(e.InnerException ?? e); continue; }
                k.go = n;
                n.comps.Add(k);
                if (k is MonoBehaviour) EngineLoop.behaviours.Add((MonoBehaviour)k);
                if (c is Behaviour) ((Behaviour)k).en = ((Behaviour)c).en;
                map[c] = k;
                pairs.Add(new KeyValuePair<Component, Component>(c, k));
            }
            foreach (Transform kid in s.transform.kids.ToArray())
                if (!kid.destroyed) Copy(kid.go, n.transform, map, pairs);
            return n;
        }

        // Serialized as Unity has it: public or [SerializeField], not [NonSerialized]. The stand-ins' own
        // components keep all their state in plain fields, so all of theirs are copied.
        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        static void CopyFields(Type t, object from, object to, Dictionary<Object, Object> map, int depth)
        {
            bool stub = t.Assembly == typeof(Object).Assembly;
            foreach (FieldInfo f in t.GetFields(F))
            {
                if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || (!stub && !Serialized(f))) continue;
                object v;
                if (TryCopy(f.GetValue(from), f.FieldType, map, depth, out v)) f.SetValue(to, v);
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        // A class of the game or of a library marked [Serializable] (not the framework's own).
        static bool IsSerializableClass(Type t)
        {
            string ns = t.Namespace ?? "";
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && !ns.StartsWith("System") && !ns.StartsWith("Microsoft");
        }

        // A copied value: references into the copied hierarchy remapped, arrays, lists and serializable classes copied deep.
        static bool TryCopy(object v, Type ft, Dictionary<Object, Object> map, int depth, out object r)
        {
            r = v;
            Type t = v == null ? ft : v.GetType();
            if (typeof(Object).IsAssignableFrom(t))
            {
                Object m;
                if (v != null && map.TryGetValue((Object)v, out m)) r = m;
                return true;
            }
            if (t.IsValueType || t == typeof(string)) return true;
            if (depth > 7) return false;
            if (!t.IsArray && !IsList(t) && !IsSerializableClass(t)) return false;
            // A null array, list or serializable class stays null in the copy, unlike Unity, whose
            // serializer gives the clone an empty array, an empty list or a fresh instance for
            // such a field.
            if (v == null) return true;
            if (t.IsArray)
            {
                var a = (Array)v;
                Type e = t.GetElementType();
                Array n = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object x;
                    if (!TryCopy(a.GetValue(i), e, map, depth + 1, out x)) return false;
                    n.SetValue(x, i);
                }
                r = n;
                return true;
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                var n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                {
                    object y;
                    if (!TryCopy(x, e, map, depth + 1, out y)) return false;
                    n.Add(y);
                }
                r = n;
                return true;
            }
            object o;
            try { o = Activator.CreateInstance(t, true); }
            catch (Exception) { o = RuntimeHelpers.GetUninitializedObject(t); }
            // The copy keeps the value's runtime type and copies the fields of every class in its
            // chain, unlike Unity, which serializes a plain class by the field's declared type
            // (without [SerializeReference]), so there a derived instance comes back as the base
            // type.
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType) CopyFields(b, v, o, map, depth + 1);
            r = o;
            return true;
        }
    }

    internal static class Placeholders
    {
        static int depth;

        internal static GameObject Asset(string name) { return new GameObject(name, true, true); }

        // A component on a placeholder: its null serialized fields get what the prefab would have wired:
        // blank placeholder children for GameObject and component fields, empty arrays, lists and strings.
        internal static void Fill(Component c)
        {
            if (depth >= 3) return;
            depth++;
            try
            {
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Cloner.F))
                    {
                        if (!Cloner.Serialized(f) || f.IsDefined(typeof(HideInInspector), false) || f.GetValue(c) != null) continue;
                        Type ft = f.FieldType;
                        object v = null;
                        if (ft == typeof(string)) v = "";
                        else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                        else if (ft == typeof(GameObject)) v = c.go.Grow(f.Name);
                        else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) v = c.go.Grow(f.Name).GetComponent(ft);
                        if (v != null) f.SetValue(c, v);
                    }
            }
            finally { depth--; }
        }
    }
}
