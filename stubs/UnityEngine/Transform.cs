// Stand-in for Unity's Transform and RectTransform: every transform is a RectTransform.
// Find creates the missing parts of a path; rotation is kept as Euler angles.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => m_children.Count;
        public Transform GetChild(int i) => m_children[i];

        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);
        public Vector3 position
        {
            // World position applies the parents' scales but not their rotation, which Unity also
            // applies.
            get => m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition);
            set => localPosition = m_parent == null ? value : Vector3.Unscale(value - m_parent.position, m_parent.lossyScale);
        }
        /// <summary>
        /// Rotations combine by adding Euler angles, where Unity multiplies quaternions.
        /// </summary>
        public Quaternion rotation { get => m_parent == null ? localRotation : new Quaternion(m_parent.rotation.m_euler + localRotation.m_euler); set => localRotation = m_parent == null ? value : new Quaternion(value.m_euler - m_parent.rotation.m_euler); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            if (m_parent != null) m_parent.m_children.Remove(this); else Engine.s_roots.Remove(gameObject);
            m_parent = p;
            if (p != null) p.m_children.Add(this); else if (!gameObject.m_asset) Engine.s_roots.Add(gameObject);
            if (worldPositionStays) { position = pos; localScale = p == null ? scale : Vector3.Unscale(scale, p.lossyScale); }
        }

        List<Transform> Siblings => m_parent != null ? m_parent.m_children : null;
        public void SetSiblingIndex(int i) { var s = Siblings; if (s == null) return; s.Remove(this); s.Insert(Mathf.Clamp(i, 0, s.Count), this); }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>
        /// Each name not found under t is created as a new child, so this never returns null; Unity
        /// returns null for a path that does not exist.
        /// </summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part == "") continue;
                var next = t.m_children.Find(c => c.name == part && !c.m_destroyed);
                if (next == null)
                {
                    next = new GameObject(part, gameObject.m_asset).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t;
        }
    }

    public partial class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
