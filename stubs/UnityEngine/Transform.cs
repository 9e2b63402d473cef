// Stand-in for the Unity engine: Transform and RectTransform. The hierarchy is real; positions,
// rotations and scales are kept as values (world position = parent's position plus the scaled
// local one; rotation does not move children). No drawing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent == null ? value : Vector3.Unscale(value - m_parent.position, m_parent.lossyScale); }
        }
        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }

        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 v) { localPosition += v; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            SetParentSilently(p);
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Engine.Activate(gameObject);
            else if (was && !now) Engine.Deactivate(gameObject);
        }

        internal void SetParentSilently(Transform p)
        {
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
        }

        internal void CopyValues(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            if (this is RectTransform r && t is RectTransform s)
            {
                r.sizeDelta = s.sizeDelta; r.anchoredPosition = s.anchoredPosition; r.pivot = s.pivot;
                r.anchorMin = s.anchorMin; r.anchorMax = s.anchorMax;
            }
        }

        internal void TakeHierarchy(Transform old)
        {
            m_parent = old.m_parent;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(old)] = this;
            foreach (Transform c in old.children) { c.m_parent = this; children.Add(c); }
            old.children.Clear();
        }

        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (m_parent == null) return;
            m_parent.children.Remove(this);
            m_parent.children.Insert(System.Math.Max(0, System.Math.Min(index, m_parent.children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }

        // Path lookup as in Unity ("a/b/c"). Under a placeholder (an object standing in for an
        // unwritten prefab or scene) a missing child is created, as the prefab would have had it.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null && t.gameObject.placeholder)
                {
                    var go = new GameObject(part, true, !t.gameObject.isAsset);
                    go.placeholder = true;
                    go.isAsset = t.gameObject.isAsset;
                    go.transform.SetParentSilently(t);
                    Resources.PrefabValues(go);
                    next = go.transform;
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin, offsetMax;
        public Vector3 anchoredPosition3D { get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); } set { anchoredPosition = new Vector2(value.x, value.y); } }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y); else sizeDelta = new Vector2(sizeDelta.x, size);
        }
        public enum Axis { Horizontal, Vertical }
    }
}
