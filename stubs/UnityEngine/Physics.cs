// Stand-in for the Unity engine (UnityEngine): a simple physics. Box, sphere and capsule colliders
// are axis-aligned in the world (rotation is ignored); Raycast skips colliders that hold its origin
// and hits triggers, as Unity does by default; rigidbodies move by their velocity (and gravity) and
// raise OnTriggerEnter / OnCollisionEnter when they start to touch another collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        public Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 a = min, b = max;
            return new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// This is always the collider's own transform, while Unity returns the attached
        /// rigidbody's transform when there is one.
        /// </summary>
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public class ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Bounds bounds { get { return WorldBounds; } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return WorldBounds.ClosestPoint(position); }

        internal virtual bool ContainsPoint(Vector3 p) { return WorldBounds.Contains(p); }

        internal virtual float DistanceTo(Vector3 p) { return Vector3.Distance(WorldBounds.ClosestPoint(p), p); }

        /// <summary>Distance along the ray to the surface, with the surface normal; false if missed.</summary>
        internal virtual bool RayTest(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            Bounds b = WorldBounds;
            Vector3 min = b.min, max = b.max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            n = Vector3.zero;
            Vector3 nEnter = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                Vector3 axis = Vector3.zero;
                axis[i] = 1f;
                Vector3 n1 = -axis, n2 = axis;
                if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; Vector3 nn = n1; n1 = n2; n2 = nn; }
                if (t1 > tmin) { tmin = t1; nEnter = n1; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) { t = 0; return false; }
            }
            if (tmin < 0f) { t = 0; return false; }
            t = tmin;
            n = nEnter;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, Math.Max(height * Math.Abs(s.y), 2f * r), 2f * r));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        internal override Bounds WorldBounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(2 * r, 2 * r, 2 * r)); } }

        internal override bool ContainsPoint(Vector3 p) { return Vector3.Distance(p, WorldCenter) <= WorldRadius; }

        internal override float DistanceTo(Vector3 p) { return Math.Max(0f, Vector3.Distance(p, WorldCenter) - WorldRadius); }

        internal override bool RayTest(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d);
            float cc = Vector3.Dot(m, m) - r * r;
            float disc = b * b - cc;
            t = 0;
            n = Vector3.zero;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            n = (o + d * t - c).normalized;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public bool sleeping { get; private set; }

        public void Sleep() { sleeping = true; velocity = Vector3.zero; }

        public void AddForce(Vector3 force)
        {
            if (isKinematic) return;
            sleeping = false;
            // The whole force divided by mass goes into the velocity at once, like Unity's
            // ForceMode.Impulse, whereas Unity's default ForceMode.Force also scales it by the
            // physics time step.
            velocity += force / Math.Max(mass, 1E-4f);
        }

        /// <summary>Pushes the body away from the blast, weaker with distance; nothing outside the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (dist > explosionRadius) return;
            float f = explosionForce * (1f - dist / Math.Max(explosionRadius, 1E-4f));
            // Any positive upwardsModifier adds a fixed half-unit upward tilt to the push
            // direction, while Unity instead moves the apparent explosion point down by that
            // amount. The result then goes through AddForce above, so it also lands as an instant
            // change in velocity.
            AddForce((d.normalized + Vector3.up * (upwardsModifier > 0 ? 0.5f : 0f)) * f);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider> Colliders()
        {
            List<Collider> res = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled && !col.destroyed) res.Add(col);
            }
            return res;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest collider along the ray within maxDistance, leaving out those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.ContainsPoint(origin)) continue;
                float t;
                Vector3 n;
                if (!c.RayTest(origin, d, out t, out n) || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => c.DistanceTo(position) <= radius).ToArray();
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.WorldCenter, sb.WorldCenter) <= sa.WorldRadius + sb.WorldRadius;
            if (a is SphereCollider s1) return b.DistanceTo(s1.WorldCenter) <= s1.WorldRadius;
            if (b is SphereCollider s2) return a.DistanceTo(s2.WorldCenter) <= s2.WorldRadius;
            Bounds x = a.WorldBounds, y = b.WorldBounds;
            Vector3 xa = x.min, xb = x.max, ya = y.min, yb = y.max;
            return xa.x <= yb.x && xb.x >= ya.x && xa.y <= yb.y && xb.y >= ya.y && xa.z <= yb.z && xb.z >= ya.z;
        }

        /// <summary>
        /// Moves the rigidbodies (in steps of at most a quarter unit, so fast shots do not pass
        /// through) and raises the enter messages for pairs that start to touch.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Rigidbody rb && !rb.destroyed) bodies.Add(rb);
            if (bodies.Count == 0) { touching.Clear(); return; }
            float longest = 0f;
            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic || rb.sleeping) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                longest = Math.Max(longest, rb.velocity.magnitude * dt);
            }
            int steps = Math.Max(1, Math.Min(40, (int)Math.Ceiling(longest / 0.25f)));
            for (int s = 0; s < steps; s++)
            {
                foreach (Rigidbody rb in bodies)
                    if (!rb.isKinematic && !rb.sleeping && !rb.destroyed) rb.transform.position += rb.velocity * (dt / steps);
                Contacts();
            }
        }

        static void Contacts()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                Rigidbody ra = all[i].attachedRigidbody;
                for (int j = i + 1; j < all.Count; j++)
                {
                    Rigidbody rb = all[j].attachedRigidbody;
                    if (ra == null && rb == null) continue;
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    if (!Overlap(all[i], all[j])) continue;
                    var key = (all[i], all[j]);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(key);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                if (a.destroyed || b.destroyed) continue;
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                if (a.isTrigger || b.isTrigger)
                {
                    Notify(a, ra, "OnTriggerEnter", b);
                    Notify(b, rb, "OnTriggerEnter", a);
                }
                else if ((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))
                {
                    // Only messages are sent here. The bodies are not pushed apart and keep their
                    // velocities, so they can overlap, unlike Unity, which resolves the contact.
                    // The contact normal is left as the zero vector, where Unity fills it in.
                    Vector3 point = b.ClosestPointOnBounds(a.WorldBounds.center);
                    Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
                    Notify(a, ra, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = point } } });
                    Notify(b, rb, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point } } });
                }
            }
        }

        static void Notify(Collider self, Rigidbody body, string message, object arg)
        {
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
