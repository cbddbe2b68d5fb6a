// Stand-in for Unity's physics, kept plain: box and sphere colliders without scale, raycasts, trigger messages,
// rigidbodies moved by their velocity (no gravity or collisions), and a navigation mesh where all is walkable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        internal bool Usable => enabled && !pendingDestroy && !destroyed && gameObject.activeInHierarchy;
        internal abstract float? Ray(Vector3 origin, Vector3 dir);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float? Ray(Vector3 origin, Vector3 dir)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center, d = transform.InverseTransformDirection(dir);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return null;
                    continue;
                }
                float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far && near >= 0 ? near : (float?)null;
        }

        internal Vector3 Closest(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center;
            var c = new Vector3(Mathf.Clamp(l.x, -size.x / 2, size.x / 2), Mathf.Clamp(l.y, -size.y / 2, size.y / 2), Mathf.Clamp(l.z, -size.z / 2, size.z / 2));
            return transform.TransformPoint(c + center);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 World => transform.TransformPoint(center);

        internal override float? Ray(Vector3 origin, Vector3 dir)
        {
            Vector3 oc = origin - World;
            float b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
            if (c < 0 || disc < 0) return null;
            float t = -b - MathF.Sqrt(disc);
            return t >= 0 ? t : (float?)null;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || c.gameObject.layer == 2) continue;
                float? t = c.Ray(origin, dir);
                if (t.HasValue && t.Value <= best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { point = origin + dir * t.Value, distance = t.Value, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Two box colliders never count as overlapping here, so a box trigger fires only against
        /// spheres, though Unity reports box-to-box triggers too.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider && b is SphereCollider) (a, b) = (b, a);
            if (!(a is SphereCollider s)) return false;
            if (b is SphereCollider t) return Vector3.Distance(s.World, t.World) <= s.radius + t.radius;
            return Vector3.Distance(((BoxCollider)b).Closest(s.World), s.World) <= s.radius;
        }

        // Moves the bodies, then sends OnTriggerEnter and OnTriggerExit to both sides of each pair that starts or stops touching.
        internal static void Simulate(List<Component> all)
        {
            foreach (Rigidbody rb in all.OfType<Rigidbody>().Where(r => !r.isKinematic && !r.pendingDestroy && r.gameObject.activeInHierarchy).ToList())
                rb.transform.position += rb.velocity * Time.deltaTime;
            List<Collider> colliders = all.OfType<Collider>().Where(c => c.Usable).ToList();
            bool[] bodies = colliders.Select(c => c.GetComponentInParent<Rigidbody>() != null).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] || bodies[j]) && a.gameObject != b.gameObject && Overlap(a, b))
                        now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList()) Message("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && p.Item1.Usable && p.Item2.Usable).ToList()) Message("OnTriggerExit", a, b);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message(string name, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>().Where(m => m.live)) PlayerLoop.Send(m, name, b);
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>().Where(m => m.live)) PlayerLoop.Send(m, name, a);
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// Ignores maxDistance and areaMask and always succeeds at the point given, where Unity
        /// finds the nearest mesh point within maxDistance or returns false.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
