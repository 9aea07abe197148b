// Stand-in for the engine's physics (not the engine itself): sphere colliders at their transform's position,
// Raycast, OverlapSphere, and OnTriggerEnter sent to both objects when two colliders, one a trigger, start
// to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static HashSet<KeyValuePair<SphereCollider, SphereCollider>> s_Touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();

        private static List<SphereCollider> Colliders()
        {
            return Engine.Objects<SphereCollider>().FindAll(c => c.enabled);
        }

        /// <summary>The nearest collider the segment meets; one that holds the ray's origin is not met.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (SphereCollider c in Colliders())
            {
                Vector3 toOrigin = ray.origin - c.transform.position;
                float b = Vector3.Dot(toOrigin, ray.direction);
                float cc = Vector3.Dot(toOrigin, toOrigin) - c.radius * c.radius;
                if (cc <= 0) continue;
                float disc = b * b - cc;
                if (disc < 0) continue;
                float t = -b - (float)System.Math.Sqrt(disc);
                if (t < 0 || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                found = true;
                hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }

        internal static void SendTriggers()
        {
            List<SphereCollider> all = Colliders();
            var touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    // No Rigidbody is needed here, unlike Unity, which sends trigger messages only
                    // when one of the two objects has a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    // The radius is used as set, without the transform's scale, which Unity
                    // applies to a sphere collider.
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    var pair = new KeyValuePair<SphereCollider, SphereCollider>(a, b);
                    touching.Add(pair);
                    if (s_Touching.Contains(pair)) continue;
                    // Only the start of an overlap is reported; unlike Unity, no OnTriggerStay or
                    // OnTriggerExit is sent.
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
            }
            s_Touching = touching;
        }
    }
}
