// Stand-in for UnityEngine.GameObject (no Unity here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;

        // Every transform is a RectTransform, as the host agreed.
        public GameObject(string name)
        {
            this.name = name;
            Attach(new RectTransform());
            Host.s_objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // OnEnable/OnDisable run down the hierarchy; deactivating stops the coroutines there.
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            if (wasActive != activeInHierarchy)
                Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)System.Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (c is Behaviour b)
                Host.Refresh(b);
            return c;
        }

        private void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        // As in Unity, only components on objects active in the hierarchy are found.
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in transform.Tree())
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found)
                    return found;
            }
            return default(T);
        }

        // Reaches active objects only; every behaviour's most derived method of that name is called.
        public void SendMessage(string methodName)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_components.ToArray())
                {
                    if (c is MonoBehaviour mb && Host.Call(mb, methodName))
                        received = true;
                }
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return Host.s_objects.Find(go => go.activeInHierarchy && go.name == name);
        }
    }
}
