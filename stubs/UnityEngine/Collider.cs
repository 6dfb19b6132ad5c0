// Stand-in for UnityEngine.Collider and BoxCollider (Unity engine, not available here). There is
// no physics: a collider is a box around its transform (center and size scaled and turned with
// it), and each frame the loop sends OnTriggerEnter / OnTriggerExit(Collider other) to both
// objects of every pair that starts or stops overlapping where one of them is a trigger. As in
// Unity, a pair whose collider is disabled, deactivated or destroyed ends without an exit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public bool enabled = true;
        public bool isTrigger;

        internal virtual void WorldBox(out Vector3 center, out Vector3 extents)
        {
            center = transform.position;
            extents = Vector3.zero;
        }

        private bool Live
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        private static bool Overlap(Collider a, Collider b)
        {
            a.WorldBox(out Vector3 ca, out Vector3 ea);
            b.WorldBox(out Vector3 cb, out Vector3 eb);
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
        }

        /// <summary>Called by the frame loop: sends the trigger messages of this frame.</summary>
        internal static void CheckTriggers()
        {
            List<Collider> live = new List<Collider>();
            foreach (GameObject root in EngineLoop.roots.ToArray())
            {
                foreach (Collider c in root.GetComponentsInChildren<Collider>(false))
                {
                    if (c.Live)
                    {
                        live.Add(c);
                    }
                }
            }
            foreach ((Collider, Collider) pair in new List<(Collider, Collider)>(touching))
            {
                if (!pair.Item1.Live || !pair.Item2.Live)
                {
                    touching.Remove(pair);
                }
                else if (!Overlap(pair.Item1, pair.Item2))
                {
                    touching.Remove(pair);
                    Send(pair, "OnTriggerExit");
                }
            }
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !touching.Contains((a, b)) && !touching.Contains((b, a)) && Overlap(a, b))
                    {
                        touching.Add((a, b));
                        Send((a, b), "OnTriggerEnter");
                    }
                }
            }
        }

        private static void Send((Collider, Collider) pair, string message)
        {
            if (pair.Item1.Live && pair.Item2.Live)
            {
                pair.Item1.gameObject.SendMessage(message, pair.Item2);
            }
            if (pair.Item1.Live && pair.Item2.Live)
            {
                pair.Item2.gameObject.SendMessage(message, pair.Item1);
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void WorldBox(out Vector3 worldCenter, out Vector3 extents)
        {
            worldCenter = transform.TransformPoint(center);
            Quaternion r = transform.rotation;
            Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            Vector3 x = r * new Vector3(half.x, 0, 0);
            Vector3 y = r * new Vector3(0, half.y, 0);
            Vector3 z = r * new Vector3(0, 0, half.z);
            extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
        }
    }
}
