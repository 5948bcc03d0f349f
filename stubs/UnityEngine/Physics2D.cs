// Stand-in for the Unity engine: plain 2D physics. Bodies move by their velocity each fixed step; circle and
// box colliders that meet send the trigger and collision messages, and a solid contact reflects the velocity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }
    public enum CollisionDetectionMode2D { None, Continuous }
    public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }

    public class PhysicsMaterial2D : Object
    {
        /// <summary>
        /// Bounciness defaults to 1 here, where a new Unity material has a bounciness of 0 and a
        /// friction of 0.4.
        /// </summary>
        public float bounciness { get; set; } = 1f;
        /// <summary>
        /// Friction is never read by this simulation, so contacts slide without resistance.
        /// </summary>
        public float friction { get; set; }
    }

    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool fixedAngle { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyInterpolation2D interpolation { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
        public RigidbodySleepMode2D sleepMode { get; set; }
        bool sleeping;
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0, 0, value); } }
        public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            sleeping = false;
            if (mode == ForceMode2D.Impulse) velocity += f / Mass; else force += f;
        }
        public void AddTorque(float torque) { angularVelocity += torque / Mass; }
        public void MovePosition(Vector2 p) { position = p; }
        public void MoveRotation(float angle) { rotation = angle; }
        public void Sleep() { sleeping = true; velocity = Vector2.zero; angularVelocity = 0f; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }
        public bool IsAwake() { return !sleeping; }
        internal float Mass { get { return mass > 0f ? mass : 1f; } }
        /// <summary>
        /// A body put to sleep stays asleep until WakeUp or AddForce, even when struck, where Unity
        /// wakes it on contact.
        /// </summary>
        internal bool Dynamic { get { return !isKinematic && simulated && !sleeping; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Vector2 center { get { return offset; } set { offset = value; } }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Rigidbody2D attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { var b = t.gameObject.Find(typeof(Rigidbody2D)) as Rigidbody2D; if (b != null) return b; } return null; } }
        internal Vector2 WorldCenter { get { return transform.TransformPoint(offset); } }
        internal float Angle { get { return transform.eulerAngles.z * Mathf.Deg2Rad; } }
        internal virtual Vector2 HalfExtents { get { return Vector2.zero; } }
        public Bounds bounds { get { Vector2 h = HalfExtents; return new Bounds(WorldCenter, new Vector3(h.x * 2, h.y * 2, 0)); } }
        /// <summary>With a touch target set by the start, the finger is on that collider's sprite: it answers, and so do
        /// the colliders of the objects it lies in (a scroll view's area around its cell).</summary>
        public bool OverlapPoint(Vector2 point)
        {
            Collider2D target = Physics2D.touchTarget;
            // Unity tests only the shape here; in this version a set touchTarget overrides the
            // test, and the answer is stored in asked for Physics2D.OverlapPoint to prefer.
            if (target != null) return (Physics2D.asked = target == this || target.transform.IsChildOf(transform) ? this : null) != null;
            return (Physics2D.asked = Contains(point) ? this : null) != null;
        }
        internal virtual bool Contains(Vector2 p) { return false; }
        public bool IsTouching(Collider2D other) { return Physics2D.Touching(this, other); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale; float a = Angle;
                float hx = Mathf.Abs(size.x * s.x) / 2f, hy = Mathf.Abs(size.y * s.y) / 2f, c = Mathf.Abs(Mathf.Cos(a)), n = Mathf.Abs(Mathf.Sin(a));
                return new Vector2(hx * c + hy * n, hx * n + hy * c);
            }
        }
        internal Vector2 LocalHalf { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f); } }
        internal Vector2 ToLocal(Vector2 p) { Vector2 d = p - WorldCenter; float a = -Angle; return new Vector2(d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a)); }
        internal Vector2 ToWorldDir(Vector2 d) { float a = Angle; return new Vector2(d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a)); }
        internal override bool Contains(Vector2 p) { Vector2 l = ToLocal(p), h = LocalHalf; return Mathf.Abs(l.x) <= h.x && Mathf.Abs(l.y) <= h.y; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal override Vector2 HalfExtents { get { return new Vector2(WorldRadius, WorldRadius); } }
        internal override bool Contains(Vector2 p) { return (p - WorldCenter).sqrMagnitude <= WorldRadius * WorldRadius; }
    }

    /// <summary>
    /// This collider has no shape here: Contains is false and HalfExtents is zero, so it is never
    /// hit, overlapped or collided with, where Unity tests the polygon.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        public int pathCount { get; set; } = 1;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint2D[] contacts { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public bool enabled { get { return true; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Vector2 centroid { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody2D rigidbody { get { return collider?.attachedRigidbody; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool raycastsHitTriggers { get; set; } = true;
        /// <summary>
        /// velocityIterations and positionIterations are stored but never used by Step here.
        /// </summary>
        public static int velocityIterations { get; set; } = 8;
        public static int positionIterations { get; set; } = 3;
        /// <summary>The collider a tap of the start is on; while set, the hit tests answer it.</summary>
        public static Collider2D touchTarget;
        internal static Collider2D asked;

        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Add(Collider2D c) { if (!colliders.Contains(c)) colliders.Add(c); }
        internal static void Remove(Collider2D c) { colliders.Remove(c); }
        internal static void Clear() { colliders.Clear(); ignored.Clear(); ignoredLayers.Clear(); touching.Clear(); touchTarget = null; asked = null; }
        internal static bool Touching(Collider2D a, Collider2D b) { return touching.Contains((a, b)) || touching.Contains((b, a)); }

        static IEnumerable<Collider2D> Live(int layerMask)
        {
            return colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            // The tap's colliders overlap (a scroll view's area around its cell): the one just asked about is in front.
            if (touchTarget != null) return touchTarget.isActiveAndEnabled ? asked ?? touchTarget : null;
            // Colliders at one point (placeholders lie at their parents' origin): the one just asked about is in front.
            Collider2D front = asked != null && asked.isActiveAndEnabled && asked.Contains(point) ? asked : Live(layerMask).LastOrDefault(c => c.Contains(point));
            asked = null;
            return front;
        }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            if (touchTarget != null) return touchTarget.isActiveAndEnabled ? new[] { touchTarget } : new Collider2D[0];
            return Live(layerMask).Where(c => c.Contains(point)).ToArray();
        }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) { return OverlapCircleAll(point, radius, layerMask).FirstOrDefault(); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Live(layerMask).Where(c => c.Contains(point) || Closest(c, point).HasValue && (Closest(c, point).Value - point).magnitude <= radius).ToArray();
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            // The ray is sampled every 0.01 units, and an infinite distance is capped at 1000. The
            // hit point can therefore be off by up to one step, a shape thinner than a step can be
            // missed, and the normal is always the reversed direction. Unity gives the exact point
            // and the surface normal.
            float max = float.IsInfinity(distance) ? 1000f : distance, step = 0.01f;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Live(layerMask))
            {
                if (c.isTrigger && !raycastsHitTriggers) continue;
                for (float s = 0f; s <= max; s += step)
                    if (c.Contains(origin + d * s)) { hits.Add(new RaycastHit2D { collider = c, point = origin + d * s, distance = s, fraction = s / max, normal = -d }); break; }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) { return Raycast(start, end - start, (end - start).magnitude, layerMask); }
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true) { if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains((a, b)); }
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { if (ignore) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); } else { ignoredLayers.Remove((a, b)); ignoredLayers.Remove((b, a)); } }
        public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains((a, b)); }

        static Vector2? Closest(Collider2D c, Vector2 p)
        {
            if (c is CircleCollider2D circle) { Vector2 d = p - circle.WorldCenter; return circle.WorldCenter + d.normalized * circle.WorldRadius; }
            if (c is BoxCollider2D box) { Vector2 l = box.ToLocal(p), h = box.LocalHalf; return box.WorldCenter + box.ToWorldDir(new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y))); }
            return null;
        }

        // A contact of a with b: the normal points from b to a, depth is the overlap.
        static bool Contact(Collider2D a, Collider2D b, out Vector2 normal, out float depth, out Vector2 point)
        {
            normal = Vector2.up; depth = 0f; point = a.WorldCenter;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = ca.WorldCenter - cb.WorldCenter; float r = ca.WorldRadius + cb.WorldRadius, m = d.magnitude;
                if (m >= r) return false;
                normal = m > 1e-6f ? d / m : Vector2.up; depth = r - m; point = cb.WorldCenter + normal * cb.WorldRadius;
                return true;
            }
            if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1, out normal, out depth, out point);
            if (a is BoxCollider2D b2 && b is CircleCollider2D c2)
            {
                bool hit = CircleBox(c2, b2, out normal, out depth, out point);
                normal = -normal;
                return hit;
            }
            if (a is BoxCollider2D && b is BoxCollider2D)
            {
                Vector2 ha = a.HalfExtents, hb = b.HalfExtents, d = a.WorldCenter - b.WorldCenter;
                float ox = ha.x + hb.x - Mathf.Abs(d.x), oy = ha.y + hb.y - Mathf.Abs(d.y);
                if (ox <= 0f || oy <= 0f) return false;
                // Boxes meet here by their axis-aligned HalfExtents, so a rotated box collides as
                // its bounding box, where Unity uses the rotated shape.
                if (ox < oy) { normal = new Vector2(Mathf.Sign(d.x), 0f); depth = ox; } else { normal = new Vector2(0f, Mathf.Sign(d.y)); depth = oy; }
                point = (a.WorldCenter + b.WorldCenter) / 2f;
                return true;
            }
            return false;
        }

        static bool CircleBox(CircleCollider2D c, BoxCollider2D b, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 l = b.ToLocal(c.WorldCenter), h = b.LocalHalf;
            Vector2 clamped = new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y));
            Vector2 d = l - clamped; float r = c.WorldRadius;
            normal = Vector2.up; depth = 0f; point = c.WorldCenter;
            if (d.sqrMagnitude >= r * r) return false;
            Vector2 localNormal;
            if (d.sqrMagnitude > 1e-12f) { float m = d.magnitude; localNormal = d / m; depth = r - m; }
            else
            {
                float px = h.x - Mathf.Abs(l.x), py = h.y - Mathf.Abs(l.y);
                if (px < py) { localNormal = new Vector2(Mathf.Sign(l.x), 0f); depth = px + r; } else { localNormal = new Vector2(0f, Mathf.Sign(l.y)); depth = py + r; }
            }
            normal = b.ToWorldDir(localNormal);
            point = b.WorldCenter + b.ToWorldDir(clamped);
            return true;
        }

        /// <summary>One fixed step: move the bodies, then find the contacts and send their messages.</summary>
        internal static void Step(float dt)
        {
            var bodies = Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => !b.destroyed).ToList();
            foreach (Rigidbody2D b in bodies)
            {
                if (!b.Dynamic) { b.force = Vector2.zero; if (b.isKinematic) b.position += b.velocity * dt; continue; }
                b.velocity += (gravity * b.gravityScale + b.force / b.Mass) * dt;
                b.force = Vector2.zero;
                if (b.drag > 0f) b.velocity *= 1f / (1f + b.drag * dt);
                b.position += b.velocity * dt;
                // angularDrag is never applied here, so a spin keeps its speed.
                if (!b.fixedAngle && b.angularVelocity != 0f) b.rotation += b.angularVelocity * dt;
            }

            var live = Live(AllLayers).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<Action>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    if (ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (!Contact(a, b, out Vector2 normal, out float depth, out Vector2 point)) continue;
                    now.Add((a, b));
                    bool entered = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string msg = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        events.Add(() => { Notify(a, msg, b); Notify(b, msg, a); });
                        continue;
                    }
                    Vector2 relative = (ra != null ? ra.velocity : Vector2.zero) - (rb != null ? rb.velocity : Vector2.zero);
                    Resolve(ra, rb, normal, depth, a, b);
                    // Collision messages go out here for any solid pair that has a body, kinematic
                    // ones included. Unity by default sends none between a kinematic body and a
                    // static collider, or between two kinematic bodies.
                    string message = entered ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    var contactA = new ContactPoint2D { point = point, normal = normal, collider = a, otherCollider = b };
                    var contactB = new ContactPoint2D { point = point, normal = -normal, collider = b, otherCollider = a };
                    events.Add(() =>
                    {
                        Notify(a, message, new Collision2D { collider = b, otherCollider = a, contacts = new[] { contactA }, relativeVelocity = -relative });
                        Notify(b, message, new Collision2D { collider = a, otherCollider = b, contacts = new[] { contactB }, relativeVelocity = relative });
                    });
                }
            foreach (var pair in touching)
            {
                if (now.Contains(pair)) continue;
                Collider2D a = pair.Item1, b = pair.Item2;
                if (a.destroyed || b.destroyed) continue;
                if (a.isTrigger || b.isTrigger) events.Add(() => { Notify(a, "OnTriggerExit2D", b); Notify(b, "OnTriggerExit2D", a); });
                else events.Add(() =>
                {
                    Notify(a, "OnCollisionExit2D", new Collision2D { collider = b, otherCollider = a, contacts = new ContactPoint2D[0] });
                    Notify(b, "OnCollisionExit2D", new Collision2D { collider = a, otherCollider = b, contacts = new ContactPoint2D[0] });
                });
            }
            touching = now;
            foreach (Action e in events) e();
        }

        static float Bounce(Collider2D a, Collider2D b)
        {
            // A collider with no material counts as fully bouncy here (1), and the larger of the
            // two values is used; Unity's default material has no bounce.
            float ea = a.sharedMaterial != null ? a.sharedMaterial.bounciness : 1f, eb = b.sharedMaterial != null ? b.sharedMaterial.bounciness : 1f;
            return Mathf.Max(ea, eb);
        }

        static void Resolve(Rigidbody2D ra, Rigidbody2D rb, Vector2 normal, float depth, Collider2D a, Collider2D b)
        {
            bool da = ra != null && ra.Dynamic, db = rb != null && rb.Dynamic;
            if (!da && !db) return;
            float e = Bounce(a, b);
            if (da && db)
            {
                ra.position += normal * depth / 2f; rb.position -= normal * depth / 2f;
                float vn = Vector2.Dot(ra.velocity - rb.velocity, normal);
                if (vn >= 0f) return;
                float j = -(1f + e) * vn / (1f / ra.Mass + 1f / rb.Mass);
                ra.velocity += normal * (j / ra.Mass); rb.velocity -= normal * (j / rb.Mass);
                return;
            }
            Rigidbody2D body = da ? ra : rb;
            Vector2 n = da ? normal : -normal;
            body.position += n * depth;
            float along = Vector2.Dot(body.velocity, n);
            if (along < 0f) body.velocity -= (1f + e) * along * n;
        }

        static void Notify(Collider2D self, string message, object argument)
        {
            if (self.destroyed || self.gameObject == null) return;
            Messages.Send(self.gameObject, message, argument);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Messages.Send(body.gameObject, message, argument);
        }
    }
}
