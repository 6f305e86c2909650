// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies and Physics queries against collider bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> All = new List<Collider>();
        public bool enabled = true;

        public Collider() { All.Add(this); }

        // World-space box of the collider: its local box scaled by the transform chain, placed at the transform's position.
        public Bounds bounds
        {
            get
            {
                Vector3 min, max;
                LocalBox(out min, out max);
                Vector3 s = WorldScale(transform), p = transform.position;
                Vector3 a = new Vector3(min.x * s.x, min.y * s.y, min.z * s.z), b = new Vector3(max.x * s.x, max.y * s.y, max.z * s.z);
                Vector3 lo = new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
                Vector3 hi = new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
                return new Bounds(new Vector3(p.x + (lo.x + hi.x) / 2, p.y + (lo.y + hi.y) / 2, p.z + (lo.z + hi.z) / 2),
                    new Vector3(hi.x - lo.x, hi.y - lo.y, hi.z - lo.z));
            }
        }

        internal virtual void LocalBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(-0.5f, -0.5f, -0.5f);
            max = new Vector3(0.5f, 0.5f, 0.5f);
        }

        internal static void Box(Vector3 c, Vector3 size, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2);
            max = new Vector3(c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2);
        }

        internal static Vector3 WorldScale(Transform t)
        {
            float x = 1, y = 1, z = 1;
            for (; t != null; t = t.parent) { Vector3 l = t.localScale; x *= l.x; y *= l.y; z *= l.z; }
            return new Vector3(x, y, z);
        }

        internal bool Live { get { return this != null && enabled && gameObject != null && !gameObject.asset && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = new Vector3(0, 0, 0);
        public Vector3 size = new Vector3(1, 1, 1);
        internal override void LocalBox(out Vector3 min, out Vector3 max) { Box(center, size, out min, out max); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = new Vector3(0, 0, 0);
        public float radius = 0.5f;
        internal override void LocalBox(out Vector3 min, out Vector3 max) { Box(center, new Vector3(radius * 2, radius * 2, radius * 2), out min, out max); }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override void LocalBox(out Vector3 min, out Vector3 max)
        {
            if (sharedMesh == null || sharedMesh.vertices.Length == 0) { base.LocalBox(out min, out max); return; }
            Bounds b = sharedMesh.bounds;
            Box(b.center, b.size, out min, out max);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = new Vector3(0, 0, 0);
        public float radius = 0.5f;
        public float height = 2f;

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }

        internal override void LocalBox(out Vector3 min, out Vector3 max)
        {
            float d = radius * 2;
            Box(center, new Vector3(d, Math.Max(height, d), d), out min, out max);
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = new Vector3(0, 0, 0);
        public float mass = 1f;

        // A continuous force applied over one physics step (0.02 s), as Unity's ForceMode.Force does.
        public void AddForce(Vector3 force)
        {
            float k = 0.02f / mass;
            velocity = new Vector3(velocity.x + force.x * k, velocity.y + force.y * k, velocity.z + force.z * k);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        static readonly HashSet<long> ignoredLayers = new HashSet<long>();
        static readonly List<KeyValuePair<Collider, Collider>> ignoredPairs = new List<KeyValuePair<Collider, Collider>>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            long k = Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2);
            if (ignore) ignoredLayers.Add(k); else ignoredLayers.Remove(k);
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            ignoredPairs.RemoveAll(p => (p.Key == collider1 && p.Value == collider2) || (p.Key == collider2 && p.Value == collider1));
            if (ignore) ignoredPairs.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
        }

        static List<Collider> Candidates(int mask)
        {
            Collider.All.RemoveAll(c => c == null);
            var r = new List<Collider>();
            foreach (var c in Collider.All)
                if (c.Live && (mask & (1 << c.gameObject.layer)) != 0) r.Add(c);
            return r;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] all = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : default(RaycastHit);
            return all.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, maxDistance, layerMask).Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
        }

        // All hits along the ray, nearest first, against each live collider's world bounds (slab test).
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            if (len < 1e-12f) return hits.ToArray();
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x / len, direction.y / len, direction.z / len };
            foreach (var c in Candidates(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 bc = b.center, bs = b.size;
                float[] lo = { bc.x - bs.x / 2, bc.y - bs.y / 2, bc.z - bs.z / 2 }, hi = { bc.x + bs.x / 2, bc.y + bs.y / 2, bc.z + bs.z / 2 };
                float tmin = 0, tmax = float.PositiveInfinity; int axis = -1; float sign = 0; bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-12f) { if (o[i] < lo[i] || o[i] > hi[i]) miss = true; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                    if (near > tmin) { tmin = near; axis = i; sign = d[i] > 0 ? -1 : 1; }
                    if (far < tmax) tmax = far;
                    if (tmin > tmax) miss = true;
                }
                // A ray that starts inside a collider does not hit it, as in Unity.
                if (miss || axis < 0 || tmin > maxDistance) continue;
                var n = new float[3]; if (axis >= 0) n[axis] = sign;
                hits.Add(new RaycastHit
                {
                    collider = c, distance = tmin, normal = new Vector3(n[0], n[1], n[2]),
                    point = new Vector3(o[0] + d[0] * tmin, o[1] + d[1] * tmin, o[2] + d[2] * tmin)
                });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = new Vector3(end.x - start.x, end.y - start.y, end.z - start.z);
            return Raycast(start, d, out hitInfo, (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z), layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit h;
            return Linecast(start, end, out h, layerMask);
        }

        // Colliders whose world bounds come within radius of position.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var r = new List<Collider>();
            foreach (var c in Candidates(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 bc = b.center, bs = b.size;
                float dx = Math.Max(Math.Abs(position.x - bc.x) - bs.x / 2, 0), dy = Math.Max(Math.Abs(position.y - bc.y) - bs.y / 2, 0), dz = Math.Max(Math.Abs(position.z - bc.z) - bs.z / 2, 0);
                if (dx * dx + dy * dy + dz * dz <= radius * radius) r.Add(c);
            }
            return r.ToArray();
        }

        // Colliders whose world bounds overlap the axis-aligned box (orientation is not applied).
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers)
        {
            var r = new List<Collider>();
            foreach (var c in Candidates(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 bc = b.center, bs = b.size;
                if (Math.Abs(center.x - bc.x) <= halfExtents.x + bs.x / 2 && Math.Abs(center.y - bc.y) <= halfExtents.y + bs.y / 2
                    && Math.Abs(center.z - bc.z) <= halfExtents.z + bs.z / 2) r.Add(c);
            }
            return r.ToArray();
        }
    }
}
