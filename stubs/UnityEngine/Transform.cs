// Stand-in for Unity's engine (no drawing): Transform and RectTransform hierarchy and poses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal virtual Vector3 GetLocal() => m_LocalPosition;
        internal virtual void SetLocal(Vector3 v) => m_LocalPosition = v;

        public Vector3 localPosition { get => GetLocal(); set => SetLocal(value); }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Quaternion rotation
        {
            get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_Parent is null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent is null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (m_Parent is null ? p : m_Parent.InverseTransformPoint(p)) - localPosition;
            return Vector3.Scale(InverseSafe(m_LocalScale), Quaternion.Inverse(m_LocalRotation) * v);
        }

        static Vector3 InverseSafe(Vector3 s) => new Vector3(Inv(s.x), Inv(s.y), Inv(s.z));
        static float Inv(float f) => Math.Abs(f) < 1e-5f ? 0 : 1 / f;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.m_Children.Find(c => c.gameObject.m_Name == part)) is null) return null;
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // As in Unity, the same parent leaves the sibling order as it is.
            if (ReferenceEquals(m_Parent, p ? p : null)) return;
            GameObject g = gameObject;
            bool was = g.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (m_Parent is null) EngineLoop.roots.Remove(g);
            else m_Parent.m_Children.Remove(this);
            m_Parent = p ? p : null;
            if (m_Parent is null) { if (g.m_InScene) EngineLoop.roots.Add(g); }
            else m_Parent.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                m_LocalScale = m_Parent is null ? ws : Vector3.Scale(ws, InverseSafe(m_Parent.lossyScale));
            }
            if (was && !g.activeInHierarchy) EngineLoop.Deactivate(g);
            if (!was && g.activeInHierarchy) EngineLoop.Activate(g);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place in this stub, while in Unity SetSiblingIndex on a
            // root object moves it within the scene's root order.
            if (m_Parent is null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(Mathf.Clamp(index, 0, m_Parent.m_Children.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Walks the children by index, as Unity does.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++) yield return GetChild(i);
        }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100, 100), m_AnchoredPosition;

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(m_Parent is RectTransform p ? p.rect.size : Vector2.zero, m_AnchorMax - m_AnchorMin);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        // The anchor reference point in the parent's space; localPosition = anchoredPosition + this.
        Vector2 AnchorReference()
        {
            if (!(m_Parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            Vector2 a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
        }

        internal override Vector3 GetLocal()
        {
            Vector2 v = m_AnchoredPosition + AnchorReference();
            return new Vector3(v.x, v.y, m_LocalPosition.z);
        }

        internal override void SetLocal(Vector3 v)
        {
            m_AnchoredPosition = (Vector2)v - AnchorReference();
            m_LocalPosition.z = v.z;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
