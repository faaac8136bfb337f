// Stand-in for the Unity engine's camera and physics (UnityEngine) with no simulation: bodies,
// joints and wheels hold the values the scripts set, contacts come from Engine.Enter, Exit and
// Collide, and a ray hits colliders as axis-aligned boxes.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 for both ray and projection math, unlike Unity, which
        /// uses the current screen size.
        /// </summary>
        internal const float width = 1280, height = 720;
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float Half => Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad);

        public Ray ScreenPointToRay(Vector3 point)
        {
            var view = new Vector3((point.x / width * 2 - 1) * Half * width / height, (point.y / height * 2 - 1) * Half, 1);
            return new Ray(transform.position, transform.rotation * view);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return new Vector3((v.x / v.z / (Half * width / height) + 1) / 2 * width, (v.y / v.z / Half + 1) / 2 * height, v.z);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public enum ConfigurableJointMotion
    {
        Locked, Limited, Free
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public ConfigurableJointMotion angularXMotion { get; set; }
        public ConfigurableJointMotion angularYMotion { get; set; }
    }

    public class WheelCollider : Component
    {
        public float steerAngle { get; set; }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray enters, taken as a box around its center.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (Collider c in Engine.Live().Select(g => g.GetComponent<Collider>()).Where(c => c != null))
            {
                Vector3 min = c.transform.position + c.center - c.size / 2, max = min + c.size;
                // near starts at 0, so a ray starting inside a box hits it, while Unity doesn't
                // report colliders that contain the ray's origin.
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < lo || o > hi)
                            far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hit = new RaycastHit { collider = c };
                }
            }
            return hit.collider != null;
        }
    }
}
