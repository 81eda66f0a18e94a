// Stand-in for Unity's physics module: bodies and colliders hold their settings, forces change velocities
// without a simulation, and Physics casts rays against the enabled colliders' axis-aligned boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once instead of at the next physics step as in Unity, and
            // constraints are not applied, so frozen axes still change.
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        // No inertia tensor is kept, so torque is scaled by the mass as forces are.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                angularVelocity += Change(torque, mode);
        }

        Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return amount * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse: return amount / mass;
                default: return amount;
            }
        }

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The world-space box the casts test; a unit box on the transform unless the shape is known.
        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            BoxAround(Vector3.zero, Vector3.one, out min, out max);
        }

        internal void BoxAround(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            Vector3 e = size * 0.5f;
            min = max = transform.TransformPoint(center - e);
            for (int i = 1; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            BoxAround(center, size, out min, out max);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            // Casts test the cube that encloses the sphere, so a ray can hit near the cube's
            // corners where Unity's sphere would be missed.
            BoxAround(center, Vector3.one * (2f * radius), out min, out max);
        }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness { get; set; }
    }

    // The wheel finds the ground with a ray down its suspension; it does not spin or push the body.
    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { stiffness = 1f };

        public bool isGrounded
        {
            get
            {
                RaycastHit hit;
                return enabled && CastDown(out hit);
            }
        }

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            RaycastHit hit;
            float travel = CastDown(out hit) ? Mathf.Max(0f, hit.distance - radius) : suspensionDistance;
            pos = transform.TransformPoint(center) - transform.up * travel;
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            BoxAround(center, Vector3.one * (2f * radius), out min, out max);
        }

        bool CastDown(out RaycastHit hit)
        {
            return Physics.Cast(transform.TransformPoint(center), -transform.up, out hit, suspensionDistance + radius, Physics.DefaultRaycastLayers, false, null);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // The host builds one for the collider that was hit when it sends OnCollisionEnter.
    public class Collision
    {
        /// <summary>
        /// Only the collider is kept; Unity's Collision also gives contact points, relative
        /// velocity and impulse, which this one does not have.
        /// </summary>
        public Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Rigidbody rigidbody { get { return collider.GetComponentInParent<Rigidbody>(); } }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return hitCollider; } }
    }

    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Cast(origin, direction, out hit, maxDistance, layerMask, true, null);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, true, null);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, true, null);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> all = new List<RaycastHit>();
            RaycastHit hit;
            Cast(origin, direction, out hit, maxDistance, layerMask, true, all);
            return all.ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            return Cast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, true, null);
        }

        // Finds the nearest hit (and every hit into all, when given) among the enabled colliders of the
        // active objects on the mask. As in Unity, a collider that the ray starts inside is not hit.
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit nearest, float maxDistance, int layerMask, bool triggers, List<RaycastHit> all)
        {
            nearest = new RaycastHit();
            bool found = false;
            if (direction.sqrMagnitude == 0f)
                return false;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (c.isTrigger && !triggers) || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Vector3 min, max, normal;
                float distance;
                c.GetBox(out min, out max);
                if (!HitBox(origin, dir, min, max, out distance, out normal) || distance > maxDistance)
                    continue;
                RaycastHit hit = new RaycastHit { hitCollider = c, point = origin + dir * distance, normal = normal, distance = distance };
                if (all != null)
                    all.Add(hit);
                if (!found || distance < nearest.distance)
                    nearest = hit;
                found = true;
            }
            return found;
        }

        static bool HitBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float enter, out Vector3 normal)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float exit = float.PositiveInfinity;
            int enterAxis = -1;
            float enterSign = 0f;
            enter = 0f;
            normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                if (d[axis] == 0f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis])
                        return false;
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                float sign = -1f;
                if (t1 > t2)
                {
                    float t = t1; t1 = t2; t2 = t;
                    sign = 1f;
                }
                if (t1 > enter || (enterAxis < 0 && t1 >= 0f))
                {
                    enter = t1;
                    enterAxis = axis;
                    enterSign = sign;
                }
                exit = Mathf.Min(exit, t2);
            }
            // No entry in front of the origin means the ray starts inside the box (or misses it).
            if (enterAxis < 0 || enter < 0f || enter > exit)
                return false;
            // The normal is the axis of the box face entered, even for a sphere or a rotated box,
            // where Unity gives the surface's own normal.
            normal = new Vector3(enterAxis == 0 ? enterSign : 0f, enterAxis == 1 ? enterSign : 0f, enterAxis == 2 ? enterSign : 0f);
            return true;
        }
    }
}
