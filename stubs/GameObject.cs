// Stand-in for the engine's GameObject (not the engine itself): components, active state and the life
// cycle calls that activation brings (Awake, OnEnable).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_DontDestroy;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws when the tag is set to one the
        /// project does not define.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object starts with a RectTransform, unlike Unity, where a plain new GameObject
            // gets a Transform.
            Attach(new RectTransform());
            if (inScene) Engine.AddRoot(this);
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform parent = transform.parent;
                return parent == null ? m_InScene : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.ActiveChanged(this, was);
        }

        internal Component Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy && !Engine.Loading) Engine.Awaken(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found) return found;
            }
            return default(T);
        }

        /// <summary>The object itself and its children, depth first, skipping inactive objects.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.m_ActiveSelf) return;
            foreach (Component component in go.m_Components)
            {
                if (component is T item) found.Add(item);
            }
            foreach (Transform child in go.transform.m_Children)
            {
                Collect(child.gameObject, found);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                // A tag that is not defined gives null here, unlike Unity, which throws.
                if (go.tag == tag) return go;
            }
            return null;
        }
    }
}
