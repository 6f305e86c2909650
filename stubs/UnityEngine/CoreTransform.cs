// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy and the local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();
        Vector3 lp, ls = new Vector3(1f, 1f, 1f);
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = Quaternion.Normalize(value); } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return p == null ? lp : p.TransformPoint(lp); }
            set { lp = p == null ? value : p.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = Quaternion.Normalize(p == null ? value : Quaternion.Inverse(p.rotation) * value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        internal Vector3 Lossy() { return p == null ? ls : Mul(p.Lossy(), ls); }

        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 v = lp + lr * Mul(ls, point);
            return p == null ? v : p.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((p == null ? point : p.InverseTransformPoint(point)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        public void Rotate(Vector3 eulers) { localRotation = lr * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        // The hierarchy.
        public Transform parent { get { return p; } set { SetParent(value, true); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == (object)p) return;
            for (Transform a = parent; a != null; a = a.p) if (a == (object)this) return;
            Vector3 wp = position, wsc = Lossy();
            Quaternion wr = rotation;
            bool wasActive = go.activeInHierarchy;
            Attach(parent);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? new Vector3(1f, 1f, 1f) : p.Lossy();
                ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
            }
            if (wasActive != go.activeInHierarchy) Life.HierarchyChanged(go, !wasActive);
        }
        internal void Attach(Transform parent)
        {
            if (p != null) p.kids.Remove(this);
            p = parent;
            if (parent != null) parent.kids.Add(this);
        }

        public Transform root { get { return p == null ? this : p.root; } }
        public int childCount { get { return kids.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, not Unity's
        /// UnityException.
        /// </summary>
        public Transform GetChild(int index) { return kids[index]; }
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        string PathName() { return p == null ? go.name : p.PathName() + "/" + go.name; }

        internal Transform Child(string name, bool activeOnly)
        {
            foreach (Transform k in kids)
                if (!k.destroyed && k.go.name == name && (!activeOnly || k.go.activeSelf)) return k;
            return null;
        }

        // A child by name or "a/b" path; on a placeholder the missing ones grow as blank placeholders,
        // but for those that the scene does not hold (EngineLoop.Absent).
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform c = t.Child(part, false);
                if (c == null)
                {
                    // Unity returns null for any missing child, so growing one here is this stub's
                    // own behaviour.
                    if (!t.go.placeholder || EngineLoop.Absent.Contains(t.PathName() + "/" + part)) return null;
                    c = t.go.Grow(part).transform;
                }
                t = c;
            }
            return t;
        }
    }
}
