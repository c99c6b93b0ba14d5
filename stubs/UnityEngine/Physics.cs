// Stands in for the Unity engine's 2D physics: box colliders, point and ray queries, and bodies moved by
// forces, gravity and drag. There are no collisions: this is no physics engine.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "Rope" ? 8 : -1;
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of size, turned and scaled with its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 WorldSize => new Vector2(MathF.Abs(size.x * transform.localScale.x), MathF.Abs(size.y * transform.localScale.y));
        Vector2 Half => WorldSize / 2;
        Vector2 ToLocal(Vector2 v) => Transform.Turn(v, -transform.eulerAngles.z);

        internal bool Contains(Vector2 point)
        {
            var p = ToLocal(point - (Vector2)transform.position);
            return MathF.Abs(p.x) <= Half.x && MathF.Abs(p.y) <= Half.y;
        }

        /// <summary>The distance along the ray at which it enters the box, 0 from inside; null on a miss.</summary>
        internal float? Cast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 o = ToLocal(origin - (Vector2)transform.position), d = ToLocal(direction), h = Half;
            float near = 0, far = distance;
            foreach (var (oi, di, hi) in new[] { (o.x, d.x, h.x), (o.y, d.y, h.y) })
            {
                if (MathF.Abs(di) < 1e-9f)
                {
                    if (MathF.Abs(oi) > hi) return null;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far ? near : null;
        }
    }

    /// <summary>Moved each physics step by its summed forces and their torque, gravity and drag.</summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float drag;
        public float gravityScale = 1;
        public Vector2 velocity;
        public float angularVelocity;
        Vector2 force;
        float torque;

        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            this.force += force;
            var r = position - (Vector2)transform.position;
            torque += r.x * force.y - r.y * force.x;
        }

        internal void Step(float dt)
        {
            var size = GetComponent<BoxCollider2D>()?.WorldSize ?? Vector2.one;
            float inertia = mass * (size.x * size.x + size.y * size.y) / 12, damping = 1 / (1 + drag * dt);
            velocity = (velocity + (force / mass + Physics2D.gravity * gravityScale) * dt) * damping;
            angularVelocity = (angularVelocity + torque / inertia * dt * 180 / MathF.PI) * damping;
            transform.position += (Vector3)(velocity * dt);
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + angularVelocity * dt);
            force = Vector2.zero;
            torque = 0;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static IEnumerable<BoxCollider2D> Colliders(int layerMask) =>
            Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled);

        /// <summary>The first collider, in creation order, that holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point) => Colliders(-1).FirstOrDefault(c => c.Contains(point));

        /// <summary>Every collider on the ray, nearest first; one that holds the origin is hit at distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var d = direction.normalized;
            return Colliders(layerMask)
                .Select(c => (c, t: c.Cast(origin, d, distance)))
                .Where(h => h.t != null)
                .OrderBy(h => h.t.Value)
                .Select(h => new RaycastHit2D { collider = h.c, distance = h.t.Value, point = origin + d * h.t.Value })
                .ToArray();
        }

        internal static void Step(float dt)
        {
            foreach (var g in Engine.objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var body in g.GetComponents<Rigidbody2D>()) body.Step(dt);
        }
    }
}
