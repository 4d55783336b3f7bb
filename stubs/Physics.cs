// Stand-in for Unity's physics, kept plain: every collider is an axis-aligned box, rigidbodies move by their
// velocity (no gravity, no drag; under an enabled Animator the animation holds them), triggers and collisions send their messages, particle streams are rays,
// navmesh agents walk straight. Not a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Physics.Simulate runs one step in a fixed order: moving bodies, joints, navmesh agents,
    /// particle rays, then overlap messages. The static touching set keeps the pairs seen in the
    /// previous step, so enter messages fire once per contact and trigger exits fire when a pair
    /// drops out. Reset empties that set. Queries and the overlap pass both read each collider's
    /// world box from Collider.Bounds.
    /// </summary>
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalSize => size;
        internal virtual Vector3 LocalCenter => center;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Quaternion r = transform.rotation;
            Vector3 c = transform.position + r * LocalCenter, h = LocalSize * 0.5f;
            Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
            var e = new Vector3(
                Mathf.Abs(ax.x) * h.x + Mathf.Abs(ay.x) * h.y + Mathf.Abs(az.x) * h.z,
                Mathf.Abs(ax.y) * h.x + Mathf.Abs(ay.y) * h.y + Mathf.Abs(az.y) * h.z,
                Mathf.Abs(ax.z) * h.x + Mathf.Abs(ay.z) * h.y + Mathf.Abs(az.z) * h.z);
            min = c - e; max = c + e;
        }

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;
        internal override Vector3 LocalSize => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);
        /// <summary>
        /// Unity's CharacterController slides along colliders and reports what it touched. This
        /// stub instead moves the transform by the full motion, straight through anything, and
        /// always reports Below.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.Below; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool freezeRotation;
        public float mass = 1f;
        public float maxAngularVelocity = 7f;

        /// <summary>
        /// The velocity changes at once here. In Unity, forces added with Force or Acceleration
        /// accumulate and act on velocity only at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => Spin(Change(torque, mode));
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            if (isKinematic) return Vector3.zero;
            switch (mode)
            {
                case ForceMode.Force: return v * Time.fixedDeltaTime / mass;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        void Spin(Vector3 change)
        {
            if (freezeRotation) return;
            angularVelocity += change;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }
    public class SpringJoint : Joint { }
    public class HingeJoint : Joint { }
    public class CharacterJoint : Joint
    {
        public bool enableProjection;
    }

    /// <summary>A particle effect's stream: a ray from the object along its forward axis, range units long.</summary>
    public class ParticleSystem : Component
    {
        public float range = 3f;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Trigger colliders are left out, so the raycasts and sphere casts here never hit a
        /// trigger, whereas Unity's queries hit triggers by default.
        /// </summary>
        static IEnumerable<Collider> Solid() => Host.objects.ToList().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live && !c.isTrigger);

        static bool Contains(Collider c, Vector3 p)
        {
            c.Bounds(out Vector3 min, out Vector3 max);
            return p.x > min.x && p.y > min.y && p.z > min.z && p.x < max.x && p.y < max.y && p.z < max.z;
        }

        /// <summary>Slab test of a ray against a collider's box grown by pad.</summary>
        static bool Cast(Collider c, Vector3 origin, Vector3 dir, float pad, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            c.Bounds(out Vector3 min, out Vector3 max);
            float tMin = 0, tMax = maxDistance;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, d = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
                float lo = (i == 0 ? min.x : i == 1 ? min.y : min.z) - pad, hi = (i == 0 ? max.x : i == 1 ? max.y : max.z) + pad;
                if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            Vector3 normal = axis == 0 ? new Vector3(-Mathf.Sign(dir.x), 0, 0) : axis == 1 ? new Vector3(0, -Mathf.Sign(dir.y), 0) : axis == 2 ? new Vector3(0, 0, -Mathf.Sign(dir.z)) : -dir;
            hit = new RaycastHit { point = origin + dir * tMin, normal = normal, distance = tMin, collider = c };
            return true;
        }

        static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float pad, float maxDistance)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Solid())
                if (!Contains(c, origin) && Cast(c, origin, dir, pad, maxDistance, out RaycastHit hit)) hits.Add(hit);
            return hits;
        }

        static bool Nearest(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) => Nearest(CastAll(ray.origin, ray.direction, 0, maxDistance), out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) => Nearest(CastAll(origin, direction, 0, maxDistance), out hitInfo);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) => CastAll(origin, direction, 0, maxDistance).Count > 0;
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity) => CastAll(ray.origin, ray.direction, 0, maxDistance).ToArray();
        /// <summary>
        /// The sphere is approximated by growing each box by radius on every axis, so near box
        /// corners it reaches farther than a true sphere sweep would.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) => Nearest(CastAll(origin, direction, radius, maxDistance), out hitInfo);

        static bool HasBody(Collider c) => c.attachedRigidbody != null || c is CharacterController;

        /// <summary>One physics step: bodies, joints, agents, particle streams, then trigger and collision messages.</summary>
        internal static void Simulate(float dt)
        {
            var all = Host.objects.ToList();
            foreach (var rb in all.SelectMany(o => o.GetComponents<Rigidbody>()).Where(r => !r.isKinematic && r.gameObject.activeInHierarchy))
            {
                if (rb.GetComponentInParent<Animator>() is Animator anim && anim.isActiveAndEnabled)
                {
                    // An enabled Animator above a body holds its pose: the animation, not physics, moves it.
                    rb.velocity = rb.angularVelocity = Vector3.zero;
                    continue;
                }
                rb.transform.position += rb.velocity * dt;
                if (rb.angularVelocity.sqrMagnitude > 0)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }
            foreach (var joint in all.SelectMany(o => o.GetComponents<Joint>()).Where(j => j.connectedBody != null && j.gameObject.activeInHierarchy))
            {
                // A joint here welds the connected body to the joint's own position and zeroes its
                // velocity every step, instead of applying Unity's anchored constraint with its
                // springs or limits.
                joint.connectedBody.transform.position = joint.transform.position;
                joint.connectedBody.velocity = Vector3.zero;
            }
            foreach (var agent in all.SelectMany(o => o.GetComponents<AI.NavMeshAgent>()).Where(a => a.isActiveAndEnabled)) agent.Walk(dt);
            foreach (var ps in all.SelectMany(o => o.GetComponents<ParticleSystem>()).Where(p => p.gameObject.activeInHierarchy && !p.destroyed))
                if (Raycast(ps.transform.position, ps.transform.forward, out RaycastHit hit, ps.range) && hit.collider.gameObject != ps.gameObject)
                {
                    hit.collider.gameObject.SendMessage("OnParticleCollision", ps.gameObject);
                    ps.gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject);
                }

            var colliders = all.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live)
                .Select(c => { c.Bounds(out Vector3 min, out Vector3 max); return (c, min, max); }).OrderBy(b => b.min.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count && colliders[j].min.x <= colliders[i].max.x; j++)
                {
                    var (a, amin, amax) = colliders[i];
                    var (b, bmin, bmax) = colliders[j];
                    if (amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z || a.gameObject == b.gameObject) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? !(HasBody(a) || HasBody(b)) : !(Moving(a) || Moving(b))) continue;
                    var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    if (trigger) { a.gameObject.SendMessage("OnTriggerEnter", b); b.gameObject.SendMessage("OnTriggerEnter", a); }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
                    }
                }
            // Only enter messages and trigger exits are sent. Unity's OnTriggerStay,
            // OnCollisionStay and OnCollisionExit messages never arrive from this stub.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
                if ((a.isTrigger || b.isTrigger) && a.Live && b.Live)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b);
                    b.gameObject.SendMessage("OnTriggerExit", a);
                }
            touching = now;
        }

        static bool Moving(Collider c) { var rb = c.attachedRigidbody; return rb != null && !rb.isKinematic; }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight at speed on the ground plane towards its destination, facing where it goes.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped { get; set; }
        public Vector3 destination { get; set; }
        bool hasPath;

        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        internal void Walk(float dt)
        {
            if (isStopped || !hasPath) return;
            Vector3 to = Flat(destination) - Flat(transform.position);
            if (to.magnitude <= Mathf.Max(stoppingDistance, 0.05f)) return;
            Vector3 step = Vector3.MoveTowards(Vector3.zero, to, speed * dt);
            transform.position += step;
            transform.rotation = Quaternion.LookRotation(to);
        }
    }
}
