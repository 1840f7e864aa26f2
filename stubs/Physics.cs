// Stand-in for Unity's physics (colliders, CharacterController, Rigidbody, raycasts), written from
// the calls the scripts make; not the engine's code. Plain: boxes in world axes, no gravity.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;

        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        internal bool Overlaps(Collider other)
        {
            Bounds(out Vector3 a0, out Vector3 a1);
            other.Bounds(out Vector3 b0, out Vector3 b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    /// <summary>A box in world axes; the object's rotation is ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center;
            min = c - size / 2;
            max = c + size / 2;
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2f;
        public float radius = 0.5f;

        public bool isGrounded { get; private set; }

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center, half = new Vector3(radius, height / 2, radius);
            min = c - half;
            max = c + half;
        }

        /// <summary>A downward move that would cross the top of a solid collider stops on it; walls are not blocked.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Vector3 target = transform.position + motion;
            isGrounded = false;
            float foot = center.y - height / 2, oldBottom = transform.position.y + foot;
            if (motion.y < 0)
                foreach (Collider c in Engine.Live<Collider>().Where(c => c.enabled && !c.isTrigger && c != this))
                {
                    c.Bounds(out Vector3 min, out Vector3 max);
                    bool under = target.x >= min.x && target.x <= max.x && target.z >= min.z && target.z <= max.z;
                    if (under && max.y <= oldBottom + 1e-4f && max.y >= target.y + foot)
                    {
                        target.y = max.y - foot;
                        isGrounded = true;
                    }
                }
            transform.position = target;
        }
    }

    /// <summary>Forces act as force mode Force over one fixed step; its velocity moves its object each step.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force) => velocity += force / mass * Engine.FrameTime;
        /// <summary>
        /// Torque is divided by mass here, whereas Unity applies it through the body's inertia
        /// tensor, so turning rates differ from the engine's.
        /// </summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque / mass * Engine.FrameTime;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
            AddTorque(Vector3.Cross(position - transform.position, force));
        }
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Vector3 direction { get => dir; set => dir = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Unity gives the transform of the Rigidbody attached to the hit collider where there is
        /// one; this stub always gives the collider's own transform.
        /// </summary>
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest solid collider, leaving out one that the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            // Trigger colliders are never hit here, whereas Unity's raycasts hit them by default,
            // since Physics.queriesHitTriggers starts out true.
            foreach (Collider c in Engine.Live<Collider>().Where(c => c.enabled && !c.isTrigger))
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                bool missed = false;
                for (int axis = 0; axis < 3 && !missed; axis++)
                {
                    float o = Get(origin, axis), v = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (System.MathF.Abs(v) < 1e-9f) { missed = o < lo || o > hi; continue; }
                    float t0 = (lo - o) / v, t1 = (hi - o) / v;
                    if (t0 > t1) (t0, t1) = (t1, t0);
                    if (t0 > enter)
                    {
                        enter = t0;
                        normal = Vector3.zero;
                        Set(ref normal, axis, v > 0 ? -1 : 1);
                    }
                    exit = System.MathF.Min(exit, t1);
                    missed = enter > exit;
                }
                if (missed || enter < 0 || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { point = origin + d * enter, normal = normal, distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        static void Set(ref Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; }
    }
}
