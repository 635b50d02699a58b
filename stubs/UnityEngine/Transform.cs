// Unity engine stand-in: the Transform tree (parents, children, positions).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent and child list per transform and derives world position from parent positions
    /// and scales only, so unlike Unity, parent rotation plays no part in position, lossyScale or
    /// rotation.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentRaw;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentRaw; }
            set { SetParent(value); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentRaw) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentRaw != null) parentRaw.children.Remove(this); else Engine.roots.Remove(gameObject);
            parentRaw = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (was != now && gameObject.activeSelf) gameObject.ActiveChanged(now);
        }
        public Transform root { get { Transform t = this; while (t.parentRaw != null) t = t.parentRaw; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Vector3 position
        {
            get { return parentRaw == null ? localPosition : parentRaw.position + Vector3.Scale(parentRaw.lossyScale, localPosition); }
            set { localPosition = parentRaw == null ? value : Vector3.Scale(value - parentRaw.position, Inverse(parentRaw.lossyScale)); }
        }
        public Vector3 lossyScale { get { return parentRaw == null ? localScale : Vector3.Scale(parentRaw.lossyScale, localScale); } }
        static Vector3 Inverse(Vector3 v) { return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z); }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers, Space relativeTo) { Rotate(eulers); }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which turns the transform to face the target.
        /// </summary>
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 target) { }
        /// <summary>
        /// Fixed axes here, whereas Unity derives forward, up and right from the rotation.
        /// </summary>
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public Vector3 up { get { return new Vector3(0, 1, 0); } }
        public Vector3 right { get { return new Vector3(1, 0, 0); } }
    }
}
