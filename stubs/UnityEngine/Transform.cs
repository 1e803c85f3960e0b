// Stand-in for the Unity engine (Transform, RectTransform), written for this project.
// Positions are 2D screen pixels: position = parent's position + localPosition (scale and rotation are not applied).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_LocalEulerAngles;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public virtual Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 position
        {
            get => (parentT != null ? parentT.position : Vector3.zero) + localPosition;
            set => localPosition = value - (parentT != null ? parentT.position : Vector3.zero);
        }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalEulerAngles; set => m_LocalEulerAngles = value; }
        public Vector3 eulerAngles
        {
            // Angles are added component by component up the chain. This matches Unity's composed
            // rotation only when the rotations share one axis, such as turns about z alone.
            get => Quaternion.Normalize360((parentT != null ? parentT.eulerAngles : Vector3.zero) + m_LocalEulerAngles);
            set => m_LocalEulerAngles = value - (parentT != null ? parentT.eulerAngles : Vector3.zero);
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT || p == this) return;
            for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
            Vector3 world = position, worldEuler = eulerAngles;
            bool wasActive = gameObject.activeInHierarchy, wasLive = gameObject.IsLive;
            if (parentT != null) parentT.children.Remove(this); else Engine.RemoveRoot(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this); else Engine.AddRoot(gameObject);
            if (worldPositionStays) { position = world; eulerAngles = worldEuler; }
            Engine.HierarchyChanged(gameObject, wasActive, wasLive);
        }

        public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : Engine.RootList.IndexOf(gameObject);
        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
            {
                if (!Engine.RootList.Remove(gameObject)) return;
                Engine.RootList.Insert(Math.Clamp(index, 0, Engine.RootList.Count), gameObject);
                return;
            }
            List<Transform> list = parentT.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchoredPosition;

        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

        // The parent's rect in the parent's local space; a root lies on the screen (origin at the bottom left).
        Rect ParentRect() => parentT is RectTransform p ? p.rect : new Rect(0, 0, Screen.width, Screen.height);

        Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            Vector2 a = new Vector2(Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
            return pr.position + Vector2.Scale(pr.size, a);
        }

        public Rect rect
        {
            get
            {
                Vector2 size = parentT is RectTransform p
                    ? Vector2.Scale(p.rect.size, m_AnchorMax - m_AnchorMin) + m_SizeDelta
                    : new Vector2(Screen.width, Screen.height);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public override Vector3 localPosition
        {
            get { Vector2 p = AnchorReference() + m_AnchoredPosition; return new Vector3(p.x, p.y, m_LocalPosition.z); }
            set { m_AnchoredPosition = (Vector2)value - AnchorReference(); m_LocalPosition.z = value.z; }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 parentSize = ParentRect().size;
            Vector2 sd = m_SizeDelta;
            sd[i] = size - parentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = sd;
        }
    }
}
