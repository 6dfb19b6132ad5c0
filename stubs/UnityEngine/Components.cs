// Stand-ins for Unity components that only keep their state here (Unity engine, not available
// here): nothing is drawn, heard or simulated by them.
using System;

namespace UnityEngine
{
    /// <summary>Projects with a plain pinhole model; nothing is drawn.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float z = Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
            return new Vector3(Screen.width / 2f + local.x * focal / z, Screen.height / 2f + local.y * focal / z, local.z);
        }
    }
}
