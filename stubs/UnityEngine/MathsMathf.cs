// Stand-in for the Unity engine (UnityEngine): Mathf, Random, AnimationCurve and Keyframe.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        // Unity rounds halves to the even neighbour (Math.Round's default).
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
        }
        public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
        public static float PingPong(float t, float length) { return length - Math.Abs(Repeat(t, length * 2f) - length); }
    }

    public static class Random
    {
        static int _seed = Environment.TickCount;
        /// <summary>
        /// Every value here comes from System.Random, so a given seed produces different numbers
        /// from the ones Unity's own generator gives for the same seed.
        /// </summary>
        static System.Random _rng = new System.Random(_seed);

        public static int seed
        {
            get { return _seed; }
            set { _seed = value; _rng = new System.Random(value); }
        }

        // A float in [0, 1], both ends included.
        public static float value { get { return _rng.Next(0, 16777217) / 16777216f; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }
        // Max excluded; with min > max the result lies in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + _rng.Next(max - min) : min - _rng.Next(min - max);
        }
        [Obsolete("Use Random.Range instead")]
        public static float RandomRange(float min, float max) { return Range(min, max); }
        [Obsolete("Use Random.Range instead")]
        public static int RandomRange(int min, int max) { return Range(min, max); }
    }

    /// <summary>
    /// Holds only time, value and the two tangents, unlike Unity's Keyframe, which also has in and
    /// out weights and a weighted mode, so every curve here is evaluated as unweighted.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        float _time, _value, _in, _out;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            _time = time; _value = value; _in = inTangent; _out = outTangent;
        }
        public float time { get { return _time; } set { _time = value; } }
        public float value { get { return _value; } set { _value = value; } }
        public float inTangent { get { return _in; } set { _in = value; } }
        public float outTangent { get { return _out; } set { _out = value; } }
    }

    // Keys kept sorted by time; Evaluate is a cubic Hermite between keys, clamped outside them.
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }

        public Keyframe[] keys
        {
            get { return (Keyframe[])_keys.Clone(); }
            set { _keys = (Keyframe[])value.Clone(); Array.Sort(_keys, (p, q) => p.time.CompareTo(q.time)); }
        }
        public int length { get { return _keys.Length; } }
        public Keyframe this[int index] { get { return _keys[index]; } }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            foreach (Keyframe k in _keys) if (k.time == key.time) return -1;
            Keyframe[] n = new Keyframe[_keys.Length + 1];
            Array.Copy(_keys, n, _keys.Length);
            n[_keys.Length] = key;
            keys = n;
            return Array.IndexOf(_keys, key);
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            // When both times are equal, this stub still builds two keys at the same time with
            // flat tangents, whereas Unity returns a curve with a single key at that time.
            float s = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
        }

        /// <summary>
        /// Outside the key range the result is always the first or last key's value; Unity's
        /// default wrap mode clamps the same way, but this stub has no pre- or post-wrap modes to
        /// loop or ping-pong instead.
        /// </summary>
        public float Evaluate(float time)
        {
            int n = _keys.Length;
            if (n == 0) return 0f;
            if (time <= _keys[0].time) return _keys[0].value;
            if (time >= _keys[n - 1].time) return _keys[n - 1].value;
            int i = 1;
            while (_keys[i].time < time) i++;
            Keyframe k0 = _keys[i - 1], k1 = _keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                 + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
