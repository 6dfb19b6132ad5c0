// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine, not available
// here): lifecycle messages found by reflection, and coroutines run by the frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject m_GameObject;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        internal void Attach(GameObject go)
        {
            m_GameObject = go;
        }

        internal virtual void CopiedTo(GameObject go)
        {
            m_GameObject = go;
            awoken = false;
        }

        /// <summary>Awake the first time, then OnEnable, as Unity does when the object becomes active.</summary>
        internal virtual void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.SendTo(this, "Awake");
            }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            m_GameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        internal bool started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    EngineLoop.SendTo(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal override void CopiedTo(GameObject go)
        {
            base.CopiedTo(go);
            started = false;
        }

        internal override void Wake()
        {
            base.Wake();
            if (m_Enabled && !destroyed && gameObject.activeInHierarchy)
            {
                EngineLoop.SendTo(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The routine runs to its first yield at once, as in Unity. Unity refuses to start a
        /// coroutine on an inactive object and logs an error. Here that first step still runs, and
        /// the frame loop drops the routine afterwards.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            co.Step();
            if (!co.done)
            {
                EngineLoop.coroutines.Add(co);
            }
            return co;
        }
    }
}
