// Stand-in for UnityEngine.GameObject (Unity engine, not available here): a node of the scene with
// its components, active state, tag and layer. Prefab assets live outside the scene until copied.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        private readonly Transform m_Transform;

        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent, bool asset = false)
        {
            this.name = name;
            isAsset = asset;
            m_Transform = new Transform();
            m_Transform.Attach(this);
            components.Add(m_Transform);
            if (parent != null)
            {
                m_Transform.SetParentRaw(parent);
            }
            else if (!asset)
            {
                EngineLoop.roots.Add(this);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset)
                {
                    return false;
                }
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            // Only a hide gathers what was shown, before the flag changes what counts as active.
            Behaviour[] shown = was && !value ? GetComponentsInChildren<Behaviour>(false) : null;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Activate();
            }
            else if (shown != null)
            {
                foreach (Behaviour b in shown)
                {
                    if (b.enabled)
                    {
                        EngineLoop.SendTo(b, "OnDisable");
                    }
                }
            }
        }

        /// <summary>Runs Awake (once) and OnEnable on what has just become active under this object.</summary>
        internal void Activate()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                c.Wake();
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                child.gameObject.Activate();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (T c in GetComponentsInChildren<T>(false))
            {
                return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            // Only activeSelf is checked, so when this object sits under an inactive parent, its
            // components are still returned. Unity counts such objects as inactive and leaves them
            // out.
            if (!includeInactive && !go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.m_Transform.children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy)
            {
                c.Wake();
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            // Unity sends OnDisable first to an enabled behaviour on an active object, and
            // OnDestroy only to a component that had awoken. This sends OnDestroy alone, whether
            // or not the component ever awoke.
            if (components.Remove(c))
            {
                EngineLoop.SendTo(c, "OnDestroy");
                c.destroyed = true;
            }
        }

        /// <summary>
        /// The method is looked up on every component, the Transform included, and a missing
        /// receiver is passed over silently. Unity's SendMessage, by default, logs an error when no
        /// script answers.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                EngineLoop.SendTo(c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject root in EngineLoop.roots.ToArray())
            {
                GameObject found;
                if (path.Length == 1 && !name.StartsWith("/"))
                {
                    found = FindByName(root, name);
                }
                else
                {
                    Transform t = root.name != path[0] ? null : path.Length == 1 ? root.transform : root.transform.Find(string.Join("/", path, 1, path.Length - 1));
                    found = t == null ? null : t.gameObject;
                }
                if (found != null && found.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindByName(GameObject go, string name)
        {
            if (!go.activeSelf)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.m_Transform.children)
            {
                GameObject found = FindByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal void DestroyTree()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            // Only OnDestroy is sent here. Unity sends OnDisable before it to each enabled
            // behaviour of an object that was active.
            foreach (Component c in components.ToArray())
            {
                if (c.awoken)
                {
                    EngineLoop.SendTo(c, "OnDestroy");
                }
                c.destroyed = true;
            }
            destroyed = true;
            m_Transform.SetParentRaw(null);
            EngineLoop.roots.Remove(this);
        }
    }
}
