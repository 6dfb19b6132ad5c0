// Stand-in for UnityEngine.NavMeshAgent, the API of Unity before 5.5 (Unity engine, not
// available here). There is no navigation mesh: each frame an enabled agent that has a
// destination and is not stopped moves its transform in a straight line toward it on the ground
// plane at `speed` units a second (scaled time), turned to face where it goes, until it arrives.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour, IFrameStep
    {
        public float speed = 3.5f;
        public float baseOffset;
        public int avoidancePriority = 50;
        private Vector3 mDestination;
        private bool mHasPath;
        private bool mStopped;

        public Vector3 destination
        {
            get { return mHasPath ? mDestination : transform.position; }
            set
            {
                mDestination = value;
                mHasPath = true;
            }
        }

        public void Stop()
        {
            mStopped = true;
        }

        public void Resume()
        {
            mStopped = false;
        }

        /// <summary>Turning the agent on puts it on the mesh (the ground plane) at its base offset, as Unity does.</summary>
        void OnEnable()
        {
            transform.position = new Vector3(transform.position.x, baseOffset, transform.position.z);
        }

        /// <summary>Turning the agent off drops its path and its stop, as Unity does.</summary>
        void OnDisable()
        {
            mHasPath = false;
            mStopped = false;
        }

        void IFrameStep.FrameStep()
        {
            if (!mHasPath || mStopped)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 to = new Vector3(mDestination.x - position.x, 0f, mDestination.z - position.z);
            float distance = to.magnitude;
            float step = speed * Time.deltaTime;
            if (distance <= step)
            {
                transform.position = new Vector3(mDestination.x, position.y, mDestination.z);
                mHasPath = false;
                return;
            }
            transform.position = position + to * (step / distance);
            transform.forward = to;
        }
    }
}
