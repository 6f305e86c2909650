// Stand-in for HOTween (Holoville.HOTween): Tweener, one tween moving named fields or properties of a target by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener : ABSTweenComponent
    {
        enum Kind { Float, Double, Int, V2, V3, V4, Col, Rect, Quat, Str, Path }

        sealed class PropTween
        {
            internal TweenParms.PropSpec spec;
            internal PropertyInfo prop;
            internal FieldInfo field;
            internal Kind kind;
            internal float[] a, b;
            internal string sa, sb;
        }

        internal readonly object target;
        readonly float duration;
        readonly int loops;
        readonly LoopType loopType;
        readonly EaseType ease;
        readonly bool isFrom;
        readonly List<TweenParms.PropSpec> specs;
        readonly List<PropTween> props = new List<PropTween>();

        internal Tweener(object p_target, float p_duration, TweenParms p, bool p_isFrom)
        {
            target = p_target;
            duration = Math.Max(0f, p_duration);
            loops = p.loops == 0 ? 1 : p.loops;
            loopType = p.loopType;
            ease = p.ease;
            isFrom = p_isFrom;
            specs = p.props;
            id = p.id;
            delay = delayLeft = p.delay;
            onStart = p.onStart; onUpdate = p.onUpdate; onComplete = p.onComplete;
            HOTween.Add(this);
            if (isFrom) // a From tween shows its start value at once
            {
                initialized = true;
                if (Guard(Init)) Guard(() => Apply(0f));
            }
        }

        internal override float Total { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        internal override float EndTime { get { return loops < 0 ? duration : Total; } }

        bool TargetGone { get { return target == null || (target is UnityEngine.Object o && o == null); } }

        internal override void Init()
        {
            if (TargetGone) { Kill(); return; }
            foreach (var s in specs)
            {
                var pt = new PropTween { spec = s };
                if (!Find(target.GetType(), s.name, pt)) { Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property \"" + s.name + "\" to tween"); continue; }
                object cur = pt.prop != null ? pt.prop.GetValue(target, null) : pt.field.GetValue(target);
                if (pt.kind == Kind.Str)
                {
                    string v = s.value == null ? "" : s.value.ToString(), c = cur as string ?? "";
                    pt.sa = isFrom ? (s.relative ? c + v : v) : c;
                    pt.sb = isFrom ? c : (s.relative ? c + v : v);
                }
                else if (pt.kind == Kind.Path) pt.a = Comps(cur, 3);
                else
                {
                    int n = Size(pt.kind);
                    float[] c = Comps(cur, n), v = Comps(s.value, n), moved = new float[n];
                    for (int i = 0; i < n; i++) moved[i] = s.relative ? c[i] + v[i] : v[i];
                    if (pt.kind == Kind.Quat && !s.relative) // non-relative rotations take the short way round
                        for (int i = 0; i < n; i++) moved[i] = c[i] + DeltaAngle(c[i], v[i]);
                    pt.a = isFrom ? moved : c;
                    pt.b = isFrom ? c : moved;
                }
                props.Add(pt);
            }
        }

        /// <summary>Puts every property at play time t (loops, yoyo and ease included).</summary>
        internal override void Apply(float t)
        {
            if (TargetGone) { Kill(); return; }
            float p;
            if (duration <= 0f) p = 1f;
            else
            {
                int k; float lt;
                if (loops > 0 && t >= Total) { k = loops - 1; lt = duration; }
                else { k = (int)(t / duration); lt = t - k * duration; }
                float f = Math.Min(1f, lt / duration);
                bool back = loopType != LoopType.Restart && k % 2 == 1;
                p = !back ? EaseCurve.Eval(ease, f) : loopType == LoopType.Yoyo ? EaseCurve.Eval(ease, 1f - f) : 1f - EaseCurve.Eval(ease, f);
            }
            foreach (var pt in props) Set(pt, Value(pt, p));
        }

        internal override void Rewind()
        {
            if (initialized && !TargetGone) Guard(() => Apply(0f));
            time = 0f; isComplete = false; started = false;
        }

        object Value(PropTween pt, float p)
        {
            switch (pt.kind)
            {
                case Kind.Str:
                    {
                        int len = (int)Math.Round(pt.sa.Length + (pt.sb.Length - pt.sa.Length) * p), n = Clamp((int)Math.Round(pt.sb.Length * p), 0, pt.sb.Length);
                        string s = pt.sb.Substring(0, n);
                        if (len > n && pt.sa.Length > n) s += pt.sa.Substring(n, Math.Min(len, pt.sa.Length) - n);
                        return s;
                    }
                case Kind.Path:
                    {
                        var path = (PlugVector3Path)pt.spec.value;
                        Vector3 dir;
                        Vector3 pos = path.Evaluate(p, new Vector3(pt.a[0], pt.a[1], pt.a[2]), out dir);
                        if (path.orient && target is Transform tr && (dir.x != 0f || dir.y != 0f || dir.z != 0f))
                            tr.rotation = PlugVector3Path.Look(dir);
                        return pos;
                    }
                default:
                    {
                        var c = new float[pt.a.Length];
                        for (int i = 0; i < c.Length; i++) c[i] = pt.a[i] + (pt.b[i] - pt.a[i]) * p;
                        switch (pt.kind)
                        {
                            case Kind.Float: return c[0];
                            case Kind.Double: return (double)c[0];
                            case Kind.Int: return (int)Math.Round(c[0], MidpointRounding.AwayFromZero);
                            case Kind.V2: return new Vector2(c[0], c[1]);
                            case Kind.V3: return new Vector3(c[0], c[1], c[2]);
                            case Kind.V4: return new Vector4(c[0], c[1], c[2], c[3]);
                            case Kind.Col: return new Color(c[0], c[1], c[2], c[3]);
                            case Kind.Rect: return new Rect(c[0], c[1], c[2], c[3]);
                            default: return Quaternion.Euler(c[0], c[1], c[2]);
                        }
                    }
            }
        }

        void Set(PropTween pt, object v)
        {
            if (pt.prop != null) pt.prop.SetValue(target, v, null);
            else pt.field.SetValue(target, v);
        }

        /// <summary>Finds a writable property or a field by name (public or not) on the type or its bases.</summary>
        static bool Find(Type type, string name, PropTween pt)
        {
            const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var ty = type; ty != null; ty = ty.BaseType)
            {
                var p = ty.GetProperty(name, bf);
                if (p != null && p.CanWrite && p.CanRead && p.GetIndexParameters().Length == 0) { pt.prop = p; break; }
                var f = ty.GetField(name, bf);
                if (f != null) { pt.field = f; break; }
            }
            Type mt = pt.prop != null ? pt.prop.PropertyType : pt.field != null ? pt.field.FieldType : null;
            if (mt == null) return false;
            if (pt.spec.value is PlugVector3Path) { pt.kind = Kind.Path; return mt == typeof(Vector3); }
            // Only the member types listed below can be tweened here. Any other type, a uint field
            // for example, makes Init log a warning and skip that property, whereas HOTween tweens
            // uint members through its PlugUInt plugin.
            if (mt == typeof(float)) pt.kind = Kind.Float;
            else if (mt == typeof(double)) pt.kind = Kind.Double;
            else if (mt == typeof(int)) pt.kind = Kind.Int;
            else if (mt == typeof(Vector2)) pt.kind = Kind.V2;
            else if (mt == typeof(Vector3)) pt.kind = Kind.V3;
            else if (mt == typeof(Vector4)) pt.kind = Kind.V4;
            else if (mt == typeof(Color)) pt.kind = Kind.Col;
            else if (mt == typeof(Rect)) pt.kind = Kind.Rect;
            else if (mt == typeof(Quaternion)) pt.kind = Kind.Quat;
            else if (mt == typeof(string)) pt.kind = Kind.Str;
            else return false;
            return true;
        }

        static int Size(Kind k)
        {
            switch (k)
            {
                case Kind.V2: return 2;
                case Kind.V3: case Kind.Quat: return 3;
                case Kind.V4: case Kind.Col: case Kind.Rect: return 4;
                default: return 1;
            }
        }

        /// <summary>The components of a value, padded or cut to n (a Vector2 given for a Vector3 gets z 0).</summary>
        static float[] Comps(object v, int n)
        {
            float[] c;
            if (v is Vector2 v2) c = new[] { v2.x, v2.y };
            else if (v is Vector3 v3) c = new[] { v3.x, v3.y, v3.z };
            else if (v is Vector4 v4) c = new[] { v4.x, v4.y, v4.z, v4.w };
            else if (v is Color col) c = new[] { col.r, col.g, col.b, col.a };
            else if (v is Rect r) c = new[] { r.x, r.y, r.width, r.height };
            else if (v is Quaternion q) { var e = q.eulerAngles; c = new[] { e.x, e.y, e.z }; }
            else c = new[] { Convert.ToSingle(v) };
            var res = new float[n];
            Array.Copy(c, res, Math.Min(n, c.Length));
            return res;
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }

        static int Clamp(int v, int lo, int hi) { return v < lo ? lo : v > hi ? hi : v; }
    }
}
