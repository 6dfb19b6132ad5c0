// Stand-in for the Unity player's frame loop (Unity engine, not available here). One call of
// Frame() runs a frame: time, Start, FixedUpdate, triggers, Update, coroutines, the engine's own
// parts (agents, animations), LateUpdate, destroys.
// The host (player/) and the tests drive it; nothing reads the wall clock.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>An engine part that the frame loop steps after Update and the coroutines.</summary>
    internal interface IFrameStep
    {
        void FrameStep();
    }

    public static class EngineLoop
    {
        public const float FrameStep = 1f / 45f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly Dictionary<(Type, string), (MethodInfo, bool)> messages = new Dictionary<(Type, string), (MethodInfo, bool)>();
        public static int frameCount { get; private set; }

        /// <summary>The objects at the top of the scene.</summary>
        public static GameObject[] Roots
        {
            get { return roots.ToArray(); }
        }

        /// <summary>Holds a key down for the next frame, as the player's "key" command does.</summary>
        public static void HoldKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Frame()
        {
            frameCount++;
            Time.Advance();
            Action[] due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in due)
            {
                a();
            }
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject root in roots.ToArray())
            {
                live.AddRange(root.GetComponentsInChildren<Behaviour>(false));
            }
            foreach (Behaviour b in live)
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    SendTo(b, "Start");
                }
            }
            Send(live, "FixedUpdate");
            Collider.CheckTriggers();
            Send(live, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                }
                else if (co.Ready())
                {
                    co.Step();
                    if (co.done)
                    {
                        coroutines.Remove(co);
                    }
                }
            }
            foreach (Behaviour b in live)
            {
                if (b is IFrameStep part && b.started && Alive(b))
                {
                    part.FrameStep();
                }
            }
            Send(live, "LateUpdate");
            keys.Clear();
            DestroyPending();
        }

        /// <summary>Runs frames for that many seconds of unscaled game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Sends OnApplicationQuit to every object, as the player does when it closes.</summary>
        public static void Quit()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (Behaviour b in root.GetComponentsInChildren<Behaviour>(true))
                {
                    SendTo(b, "OnApplicationQuit");
                }
            }
        }

        /// <summary>Empties the scene and starts time again, for a fresh run in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
            {
                root.DestroyTree();
            }
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            nextFrame.Clear();
            keys.Clear();
            frameCount = 0;
            Time.Reset();
            Collider.Reset();
            Random.Reset();
            Application.Reset();
        }

        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    Object.DestroyImmediate(o);
                }
            }
        }

        private static bool Alive(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Send(List<Behaviour> live, string message)
        {
            foreach (Behaviour b in live)
            {
                if (b.started && Alive(b))
                {
                    SendTo(b, message);
                }
            }
        }

        /// <summary>Calls the named method on the component if it declares one, at any access level.</summary>
        internal static void SendTo(Component c, string message, object arg = null)
        {
            (MethodInfo m, bool takesArg) = FindMessage(c.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(c, takesArg ? new[] { arg } : null);
                if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(c.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        /// <summary>The method that answers the message, and whether it takes the argument; found once a type.</summary>
        private static (MethodInfo, bool) FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out (MethodInfo, bool) found))
            {
                return found;
            }
            for (Type t = type; t != null && found.Item1 == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = (m, m.GetParameters().Length == 1);
                        break;
                    }
                }
            }
            messages[(type, name)] = found;
            return found;
        }
    }
}
