// Stand-in for Unity's Transform and RectTransform: hierarchy, local/world pose, sibling order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        protected Transform() { }

        internal virtual void CopyFrom(Transform src) { localPosition = src.localPosition; localRotation = src.localRotation; localScale = src.localScale; }
        internal void TakeOver(Transform old)
        {
            CopyFrom(old);
            m_parent = old.m_parent;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c.m_parent = this;
        }

        public Transform parent { get { return m_parent; } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (Transform t = p; t != null; t = t.m_parent) if (t == this) return;
            GameObject go = gameObject;
            bool was = go.live;
            int scene = root.gameObject.sceneHandle;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            if (p == null) go.sceneHandle = scene;
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Player.ActiveChanged(go, was);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);
        /// <summary>
        /// This property is read-only in this stub, unlike Unity's Transform.eulerAngles, which can
        /// also be set.
        /// </summary>
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 v) { position += TransformDirection(v); }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        // Direct children by name, inactive ones too; "a/b" walks down.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public void SetSiblingIndex(int index)
        {
            // For a parentless transform this does nothing in this stub, whereas Unity reorders
            // root objects within their scene.
            if (m_parent == null) return;
            m_parent.children.Remove(this);
            m_parent.children.Insert(Mathf.Clamp(index, 0, m_parent.children.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        internal override void CopyFrom(Transform src)
        {
            base.CopyFrom(src);
            if (src is RectTransform r) { sizeDelta = r.sizeDelta; pivot = r.pivot; anchorMin = r.anchorMin; anchorMax = r.anchorMax; }
        }
        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        // Where anchoredPosition (0,0) sits in the parent's space
        Vector2 AnchorPoint
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.x + pr.width * Mathf.LerpUnclamped(anchorMin.x, anchorMax.x, pivot.x),
                                   pr.y + pr.height * Mathf.LerpUnclamped(anchorMin.y, anchorMax.y, pivot.y));
            }
        }
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorPoint; }
            set { Vector2 a = AnchorPoint; localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z); }
        }
        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = pr.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            if (axis == Axis.Horizontal) sizeDelta.x = size - pr.width * (anchorMax.x - anchorMin.x);
            else sizeDelta.y = size - pr.height * (anchorMax.y - anchorMin.y);
        }
    }
}
