using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utilites.Math
{
    public static class MathHelper
    {
        /// <summary>
        /// One of values, each picked with the chance of its weight among all weights.
        /// </summary>
        public static int BiasedRandom(int[] values, int[] weights)
        {
            int total = 0;
            foreach (int w in weights)
                total += w;
            int roll = Random.Range(0, total);
            for (int i = 0; i < values.Length; i++)
            {
                roll -= weights[i];
                if (roll < 0)
                    return values[i];
            }
            return values[values.Length - 1];
        }

        /// <summary>
        /// Whether point lies, in x and y, inside the polygon of the clip's local vertices (a quad
        /// from a mesh; the corners are ordered around their centre, so mesh order does not matter).
        /// </summary>
        public static bool IsPointInPolygon4(GameObject clip, Vector3[] vertices, Vector3 point)
        {
            var corners = new List<Vector2>();
            Vector2 centre = Vector2.zero;
            foreach (Vector3 v in vertices)
            {
                Vector2 world = clip.transform.TransformPoint(v);
                corners.Add(world);
                centre += world;
            }
            if (corners.Count < 3)
                return false;
            centre /= corners.Count;
            corners.Sort((p, q) => System.Math.Atan2(p.y - centre.y, p.x - centre.x)
                .CompareTo(System.Math.Atan2(q.y - centre.y, q.x - centre.x)));

            bool inside = false;
            for (int i = 0, j = corners.Count - 1; i < corners.Count; j = i++)
            {
                Vector2 a = corners[i];
                Vector2 b = corners[j];
                if ((a.y > point.y) != (b.y > point.y)
                    && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }
}
