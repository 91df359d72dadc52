/*
 * Stand-in for Unity's Transform and RectTransform: a hierarchy of positions. The world position
 * is the parent's world position plus the local one; parent rotation and scale are ignored.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 world = position;
                SetParentRaw(value);
                position = world;
            }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int _Index) { return m_Children[_Index]; }

        /// <summary>
        /// Only direct children are matched, by exact name; Unity's Find also accepts a path such
        /// as a/b and walks down it, which gives null here.
        /// </summary>
        public Transform Find(string _Name)
        {
            foreach (Transform child in m_Children)
                if (child.name == _Name) return child;
            return null;
        }

        public void Rotate(Vector3 _Axis, float _Angle)
        {
            rotation = rotation * Quaternion.AngleAxis(_Angle, _Axis);
        }

        internal void SetParentRaw(Transform _Parent)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = _Parent;
            if (_Parent != null) _Parent.m_Children.Add(this);
        }

        internal virtual void CopyFrom(Transform _Source)
        {
            localPosition = _Source.localPosition;
            rotation = _Source.rotation;
            localScale = _Source.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;

        internal override void CopyFrom(Transform _Source)
        {
            base.CopyFrom(_Source);
            anchoredPosition = ((RectTransform)_Source).anchoredPosition;
        }
    }
}
