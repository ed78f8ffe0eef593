// Stand-in for UnityEngine's object model: Object, Component, Behaviour (no Unity here).
namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_destroyed;
            bool bNull = (object)b == null || b.m_destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        // Destroys at once (Unity defers to the end of the frame): OnDisable, then OnDestroy.
        public static void Destroy(GameObject obj)
        {
            // Takes only a GameObject here; Unity's Destroy also accepts a component.
            if (obj != null)
                Host.DestroyAll(obj.transform.Tree(), true);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.s_objects)
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found)
                    return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        internal bool m_awoken, m_started, m_on; // m_on: OnEnable ran and OnDisable has not since

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                Host.Refresh(this);
            }
        }
    }
}
