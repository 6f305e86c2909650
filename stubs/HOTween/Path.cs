// Stand-in for HOTween (Holoville.HOTween.Plugins, Holoville.HOTween.Path): the Vector3 path plugin and the HOPath component that makes it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
    /// <summary>Moves a Vector3 along a path of points at an even speed, optionally turning a Transform to face along it.</summary>
    public class PlugVector3Path
    {
        internal readonly Vector3[] points;
        internal bool orient;

        internal PlugVector3Path(Vector3[] p_path) { points = p_path ?? new Vector3[0]; }

        public PlugVector3Path OrientToPath() { orient = true; return this; }

        /// <summary>The point at fraction p of the path's length (the fallback when the path has no points).</summary>
        internal Vector3 Evaluate(float p, Vector3 fallback, out Vector3 dir)
        {
            dir = new Vector3(0f, 0f, 0f);
            if (points.Length == 0) return fallback;
            if (points.Length == 1) return points[0];
            float total = 0f;
            for (int i = 1; i < points.Length; i++) total += (points[i] - points[i - 1]).magnitude;
            float want = Math.Min(Math.Max(p, 0f), 1f) * total;
            for (int i = 1; i < points.Length; i++)
            {
                Vector3 seg = points[i] - points[i - 1];
                float len = seg.magnitude;
                dir = seg;
                if (want <= len || i == points.Length - 1)
                    return len > 0f ? points[i - 1] + seg * Math.Min(1f, want / len) : points[i];
                want -= len;
            }
            return points[points.Length - 1];
        }

        /// <summary>The rotation that looks along dir with the world up as up.</summary>
        internal static Quaternion Look(Vector3 dir)
        {
            Vector3 d = dir.normalized;
            float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -(float)Math.Asin(Math.Max(-1f, Math.Min(1f, d.y))) * Mathf.Rad2Deg;
            return Quaternion.Euler(pitch, yaw, 0f);
        }
    }
}

namespace Holoville.HOTween.Path
{
    /// <summary>A path drawn in the scene as a list of points; makes the plugin that tweens along it.</summary>
    public class HOPath : MonoBehaviour
    {
        public List<Vector3> nodes = new List<Vector3>();

        public Holoville.HOTween.Plugins.PlugVector3Path MakePlugVector3Path()
        {
            return new Holoville.HOTween.Plugins.PlugVector3Path(nodes.ToArray());
        }
    }
}
