// Stand-in for the engine's Transform and RectTransform (not the engine itself): a world position is the
// parent's position plus the local position; rotations compose; scale is kept as set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity, where they turn and scale
            // the local position.
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Transform parent
        {
            get { return m_Parent; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        /// <summary>Keeps the world position, as the engine's default does.</summary>
        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Engine.s_Roots.Remove(gameObject);
            m_Parent = newParent;
            if (newParent != null) newParent.m_Children.Add(this);
            else Engine.AddRoot(gameObject);
            // Rotation and scale are not kept: localRotation stays as it was, so the world
            // rotation changes, unlike Unity, which also keeps world rotation and scale.
            position = world;
            Engine.ActiveChanged(gameObject, was);
        }

        /// <summary>Finds a descendant by a path such as "a/b", inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.Find(child => child.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        /// <summary>Moves along the world axes.</summary>
        public void Translate(Vector3 translation)
        {
            // Unity's Translate(Vector3) instead moves along the object's own axes by default.
            position += translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
