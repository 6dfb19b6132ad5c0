// Stand-in for Unity's legacy Animation, AnimationClip and AnimationState (Unity engine, not
// available here). Clips are declared in the plain prefab (`Animation clip.NAME=LENGTH;loop;
// EVENT@TIME;...`); nothing is drawn: a playing clip only advances its time in the
// frame loop and sends each of its events, by name, to the object's components at its time.
using System.Collections.Generic;

namespace UnityEngine
{
    internal class ClipEvent
    {
        internal string functionName;
        internal float time;
    }

    public class AnimationClip : Object
    {
        internal float length;
        internal bool loop;
        internal readonly List<ClipEvent> events = new List<ClipEvent>();
    }

    public class AnimationState
    {
        public float speed = 1f;
        internal float time;
        internal bool fresh;
        internal AnimationClip clip;
    }

    public class Animation : Behaviour, IFrameStep
    {
        private Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
        private AnimationState mCurrent;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                return mStates.TryGetValue(name, out state) ? state : null;
            }
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state == null ? null : state.clip;
        }

        /// <summary>Declares a clip, as the prefab reader does for each `clip.NAME=` item.</summary>
        internal void Declare(AnimationClip clip)
        {
            mStates[clip.name] = new AnimationState { clip = clip };
        }

        /// <summary>Plays the clip from its start and stops the others; a clip already playing
        /// goes on without rewinding, as in Unity.</summary>
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null)
            {
                return false;
            }
            if (mCurrent != state)
            {
                Stop();
                state.time = 0f;
                state.fresh = true;
                mCurrent = state;
            }
            return true;
        }

        private void Stop()
        {
            if (mCurrent != null)
            {
                mCurrent.time = 0f;
                mCurrent = null;
            }
        }

        /// <summary>Advances the playing clip by the scaled frame time and sends the events passed.</summary>
        void IFrameStep.FrameStep()
        {
            AnimationState state = mCurrent;
            if (state == null)
            {
                return;
            }
            AnimationClip clip = state.clip;
            float from = state.time;
            float to = from + Time.deltaTime * state.speed;
            bool fromStart = state.fresh;
            state.fresh = false;
            state.time = to;
            while (true)
            {
                float end = clip.loop ? Mathf.Min(to, clip.length) : to;
                foreach (ClipEvent e in clip.events)
                {
                    bool due = (fromStart ? e.time >= from : e.time > from) && e.time <= end;
                    if (!due)
                    {
                        continue;
                    }
                    gameObject.SendMessage(e.functionName);
                    if (mCurrent != state || destroyed)
                    {
                        return;
                    }
                }
                if (!clip.loop || clip.length <= 0f || to <= clip.length)
                {
                    break;
                }
                to -= clip.length;
                from = 0f;
                fromStart = true;
                state.time = to;
            }
            if (!clip.loop && state.time >= clip.length)
            {
                Stop();
            }
        }

        internal override void CopiedTo(GameObject go)
        {
            base.CopiedTo(go);
            Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> pair in mStates)
            {
                states[pair.Key] = new AnimationState { clip = pair.Value.clip, speed = pair.Value.speed };
            }
            mStates = states;
            mCurrent = null;
        }
    }
}
