// Stand-in for the Unity engine (headless): Physics queries and the physics components. There is no
// simulation: Raycast and Linecast test rays against the enabled Box and Sphere colliders of active
// objects in world space (with layer masks); collisions reach scripts only as the host delivers them;
// Rigidbody and WheelCollider hold their values.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        // Every layer but 2 ("Ignore Raycast").
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Cast(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Cast(origin, direction.normalized, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 line = end - start;
            return Cast(start, line.normalized, line.magnitude, layerMask, out hitInfo);
        }

        // The nearest collider in front of the origin (one the ray starts inside is not hit).
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if (direction.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())   // active objects only
            {
                float distance;
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0
                    || !collider.Intersect(origin, direction, out distance)
                    || distance > maxDistance || (found && distance >= hitInfo.distance))
                    continue;
                found = true;
                hitInfo = new RaycastHit(origin + direction * distance, distance, collider);
            }
            return found;
        }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Vector3 point, float distance, Collider collider)
        {
            this.point = point;
            this.distance = distance;
            this.collider = collider;
        }

        public Vector3 point { get; }
        public float distance { get; }
        public Collider collider { get; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    // Built by the host or a test that delivers a collision (OnCollisionEnter/Stay/Exit).
    public class Collision
    {
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Distance along the (unit) ray to where it enters this collider.
        internal virtual bool Intersect(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // Slab test in the box's local space (the transform maps local to world affinely, so the
        // distance along the ray is the same in both).
        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0f;
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
            o = o - center;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2f, size.y / 2f, size.z / 2f };
            for (int i = 0; i < 3; i++)
            {
                float half = Math.Abs(hs[i]);
                if (ds[i] == 0f)
                {
                    if (os[i] < -half || os[i] > half) return false;
                    continue;
                }
                float t1 = (-half - os[i]) / ds[i], t2 = (half - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0f) return false;
            distance = near;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0f;
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            Vector3 toCenter = transform.TransformPoint(center) - origin;
            float along = Vector3.Dot(toCenter, direction);
            float off2 = toCenter.sqrMagnitude - along * along;
            if (toCenter.sqrMagnitude <= r * r || along < 0f || off2 > r * r) return false;
            distance = along - (float)Math.Sqrt(r * r - off2);
            return true;
        }
    }

    public class WheelCollider : Collider
    {
        // Set by the host or a test: there is no simulation to find the ground.
        public bool isGrounded { get; set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
