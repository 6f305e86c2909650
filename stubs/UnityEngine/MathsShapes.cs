// Stand-in for the Unity engine (UnityEngine): Rect, Bounds, Ray and LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        float _x, _y, _w, _h;
        public Rect(float x, float y, float width, float height) { _x = x; _y = y; _w = width; _h = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }
        public float x { get { return _x; } set { _x = value; } }
        public float y { get { return _y; } set { _y = value; } }
        public float width { get { return _w; } set { _w = value; } }
        public float height { get { return _h; } set { _h = value; } }
        public Vector2 position { get { return new Vector2(_x, _y); } set { _x = value.x; _y = value.y; } }
        public Vector2 size { get { return new Vector2(_w, _h); } set { _w = value.x; _h = value.y; } }
        public Vector2 center { get { return new Vector2(_x + _w / 2f, _y + _h / 2f); } set { _x = value.x - _w / 2f; _y = value.y - _h / 2f; } }
        /// <summary>
        /// With a negative width or height, xMin/yMin and xMax/yMax here give the smaller and
        /// larger edge, so Contains accepts points of the flipped rect. In Unity, xMin is x and
        /// xMax is x + width, and Contains misses such points unless allowInverse is passed.
        /// </summary>
        public float xMin { get { return Math.Min(_x, _x + _w); } set { float m = xMax; _x = value; _w = m - _x; } }
        public float yMin { get { return Math.Min(_y, _y + _h); } set { float m = yMax; _y = value; _h = m - _y; } }
        public float xMax { get { return Math.Max(_x, _x + _w); } set { _w = value - _x; } }
        public float yMax { get { return Math.Max(_y, _y + _h); } set { _h = value - _y; } }

        public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
        public bool Contains(Vector3 p) { return Contains((Vector2)p); }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }
        public bool Equals(Rect o) { return _x.Equals(o._x) && _y.Equals(o._y) && _w.Equals(o._w) && _h.Equals(o._h); }
        public override bool Equals(object o) { return o is Rect && Equals((Rect)o); }
        public override int GetHashCode() { return _x.GetHashCode() ^ (_w.GetHashCode() << 2) ^ (_y.GetHashCode() >> 2) ^ (_h.GetHashCode() >> 1); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(x:" + _x.ToString("F2", c) + ", y:" + _y.ToString("F2", c) + ", width:" + _w.ToString("F2", c) + ", height:" + _h.ToString("F2", c) + ")";
        }
    }

    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 _center, _extents;
        public Bounds(Vector3 center, Vector3 size) { _center = center; _extents = size * 0.5f; }

        public Vector3 center { get { return _center; } set { _center = value; } }
        public Vector3 extents { get { return _extents; } set { _extents = value; } }
        public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
        public Vector3 min { get { return _center - _extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return _center + _extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max) { _extents = (max - min) * 0.5f; _center = min + _extents; }
        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }
        public bool Intersects(Bounds b)
        {
            Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
            return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
        }

        public static bool operator ==(Bounds a, Bounds b) { return a._center == b._center && a._extents == b._extents; }
        public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
        public bool Equals(Bounds o) { return _center.Equals(o._center) && _extents.Equals(o._extents); }
        public override bool Equals(object o) { return o is Bounds && Equals((Bounds)o); }
        public override int GetHashCode() { return _center.GetHashCode() ^ (_extents.GetHashCode() << 2); }
        public override string ToString() { return "Center: " + _center + ", Extents: " + _extents; }
    }

    public struct Ray
    {
        Vector3 _origin, _direction;
        public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }
        public Vector3 origin { get { return _origin; } set { _origin = value; } }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return _origin + _direction * distance; }
        public override string ToString() { return "Origin: " + _origin + ", Dir: " + _direction; }
    }

    // Layer names are fixed: Unity's built-in ones and, from 8 up, the ones the game asks for.
    public struct LayerMask
    {
        static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "WinScreenUI", 8 },
        };

        int _mask;
        public int value { get { return _mask; } set { _mask = value; } }
        public static implicit operator int(LayerMask m) { return m._mask; }
        public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m._mask = i; return m; }

        public static int NameToLayer(string layerName)
        {
            int i;
            return layerName != null && Layers.TryGetValue(layerName, out i) ? i : -1;
        }
    }
}
