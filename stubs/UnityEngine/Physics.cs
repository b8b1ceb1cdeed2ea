// Stand-in for UnityEngine's 2D and 3D physics: bodies and colliders that keep what the scripts set,
// and Physics2D queries answered from the active colliders' bounds. No simulation of contacts: the
// host's part sends the contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }
    public enum ForceMode2D { Force, Impulse }
    public enum ForceMode { Acceleration, Impulse, VelocityChange }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyConstraints2D constraints { get; set; }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            // Velocity changes at once here (in Force mode, 10 units on mass 2 adds 10 / 2 * 0.02
            // = 0.1); Unity applies the force in the next physics step, so velocity read right
            // after the call is unchanged.
            velocity += force / (mass == 0 ? 1 : mass) * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public bool usedByEffector { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 LocalSize => Vector2.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize;
                Vector3 center = transform.TransformPoint(offset);
                return new Bounds(center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
        public int GetContacts(ContactPoint2D[] contacts)
        {
            int n = 0;
            // Any other enabled collider whose bounds box overlaps this one counts, with the
            // normal left zero; Unity returns the contacts its physics step found, each with a
            // normal.
            foreach (Collider2D c in Physics2D.Colliders(~0).Where(c => c != this && Physics2D.Overlaps(bounds, c.bounds)))
                if (n < contacts.Length) contacts[n++] = new ContactPoint2D { point = c.ClosestPoint(transform.position) };
            return n;
        }
        /// <summary>
        /// Clamps to the bounds box; Unity uses the collider's real shape.
        /// </summary>
        public Vector2 ClosestPoint(Vector2 p) { Bounds b = bounds; return new Vector2(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y)); }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; internal override Vector2 LocalSize => size; }
    /// <summary>
    /// Each axis scales the circle separately here; Unity scales its radius by the larger axis.
    /// </summary>
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; internal override Vector2 LocalSize => new Vector2(radius * 2, radius * 2); }
    public class CapsuleCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; internal override Vector2 LocalSize => size; }
    /// <summary>
    /// Their points are ignored and they take a one-unit box, unlike Unity, which bounds them by
    /// their points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }
    public class PlatformEffector2D : Behaviour { }

    public class Joint2D : Behaviour { }
    public class HingeJoint2D : Joint2D { }
    public class DistanceJoint2D : Joint2D { }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other, Collider2D self)
        {
            collider = other; otherCollider = self;
            Vector2 d = self ? (Vector2)(self.transform.position - other.transform.position) : Vector2.up;
            contacts = new[] { new ContactPoint2D { point = other.ClosestPoint(self ? (Vector2)self.transform.position : Vector2.zero), normal = d.normalized } };
        }
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; }
        public ContactPoint2D GetContact(int index) => contacts[index];
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        // Layers the project names are numbered from 8 on, in the order they are first asked for.
        public static int NameToLayer(string name)
        {
            int i = names.IndexOf(name);
            if (i >= 0) return i;
            // Unity returns -1 for an undefined name instead of adding a layer.
            names.Add(name);
            return names.Count - 1;
        }
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = ~(1 << 2);

        internal static IEnumerable<Collider2D> Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0);
        internal static bool Overlaps(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        static bool CircleHits(Collider2D c, Vector2 p, float r)
        {
            Vector2 q = c.ClosestPoint(p);
            return (q - p).sqrMagnitude <= r * r;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, DefaultRaycastLayers);
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Colliders(layerMask).Where(c => CircleHits(c, point, radius)).ToArray();
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                // Tests the bounds box, where Unity casts against the collider's shape.
                Bounds b = c.bounds;
                float tmin = 0, tmax = distance;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                    if (Mathf.Abs(v) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
                    tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
                    if (tmin > tmax) miss = true;
                }
                if (!miss) hits.Add(new RaycastHit2D { collider = c, distance = tmin });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange ? 1 : (mass == 0 ? 1 : mass);
            velocity += force / m * (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }
}
