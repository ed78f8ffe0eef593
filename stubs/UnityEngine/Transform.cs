// Stand-in for UnityEngine.Transform and RectTransform (no Unity here). Only local values are
// kept (no world position); SetParent keeps them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_euler;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_parent; } }

        // Kept in [0, 360) as Unity reports them.
        public Vector3 localEulerAngles
        {
            get { return m_euler; }
            set { m_euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Transform GetChild(int index) { return m_children[index]; }

        public void SetParent(Transform parent)
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if (parent != null)
                parent.m_children.Add(this);
        }

        /// <summary>
        /// Adds the angles to the stored Euler angles, unlike Unity, which composes the turn as a
        /// rotation in local space; the two agree only when just z is turned.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = m_euler + new Vector3(xAngle, yAngle, zAngle);
        }

        // This object and its descendants, parents first.
        internal List<GameObject> Tree()
        {
            List<GameObject> list = new List<GameObject> { gameObject };
            foreach (Transform child in m_children)
                list.AddRange(child.Tree());
            return list;
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle < 0)
                angle += 360f;
            return angle >= 360f ? 0 : angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
