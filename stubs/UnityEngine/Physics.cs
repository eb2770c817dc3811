// Plain stand-in for Unity's 2D physics: gravity and forces on bodies of mass 1, circles that rest
// on and slide along edge colliders, and OnTriggerEnter2D when a body's collider begins to overlap
// a trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Impulse adds f to velocity unchanged, which matches Unity only for a body of mass 1.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        /// <summary>
        /// This stub never reads constraints and never rotates a body, whereas Unity rotates bodies
        /// unless rotation is frozen.
        /// </summary>
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += f;
            else
                force += f;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Only this transform's x scale counts here, whereas Unity uses the larger absolute x or y
        /// scale of the whole hierarchy.
        /// </summary>
        internal float worldRadius => radius * Math.Abs(transform.localScale.x);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }

    internal static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate(float dt)
        {
            var live = Host.Live().ToList();
            var edges = live.SelectMany(o => o.components.OfType<EdgeCollider2D>()).Where(e => !e.isTrigger).ToList();
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity += (gravity * body.gravityScale + body.force) * dt;
                body.force = Vector2.zero;
                var circle = body.GetComponent<CircleCollider2D>();
                float r = circle == null || circle.isTrigger ? 0 : circle.worldRadius;
                // Small steps, so that a fast ball cannot pass through a line.
                int steps = r > 0 ? Math.Max(1, (int)Math.Ceiling(body.velocity.magnitude * dt / (r / 2))) : 1;
                for (int s = 0; s < steps; s++)
                {
                    var t = body.transform;
                    var p = t.position;
                    Vector2 c = new Vector2(p.x, p.y) + body.velocity * (dt / steps);
                    if (r > 0)
                        foreach (var edge in edges.Where(e => e.gameObject != body.gameObject))
                            c = PushOut(c, r, body, edge);
                    t.position = new Vector3(c.x, c.y, p.z);
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var triggers = live.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.isTrigger).ToList();
            // Here only circles on bodies meet triggers, and only the enter message is sent,
            // whereas Unity also handles other shapes and sends OnTriggerStay2D and
            // OnTriggerExit2D.
            foreach (var circle in live.Where(o => o.GetComponent<Rigidbody2D>() != null).Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null))
                foreach (var trigger in triggers.Where(t => t.gameObject != circle.gameObject && Overlap(circle, t)))
                {
                    now.Add((circle, trigger));
                    if (touching.Contains((circle, trigger)))
                        continue;
                    foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Host.Call(b, "OnTriggerEnter2D", circle);
                    foreach (var b in circle.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Host.Call(b, "OnTriggerEnter2D", trigger);
                }
            touching = now;
        }

        // Moves the circle out of each segment it cuts into and takes away its speed into the line.
        static Vector2 PushOut(Vector2 c, float r, Rigidbody2D body, EdgeCollider2D edge)
        {
            // The edge's rotation and scale are ignored here, whereas Unity places edge points
            // through the full transform.
            Vector2 origin = edge.transform.position;
            for (int i = 0; i + 1 < edge.points.Length; i++)
            {
                Vector2 a = origin + edge.points[i], b = origin + edge.points[i + 1];
                var ab = b - a;
                float len2 = Vector2.Dot(ab, ab);
                float k = len2 == 0 ? 0 : Math.Clamp(Vector2.Dot(c - a, ab) / len2, 0, 1);
                var away = c - (a + ab * k);
                float d = away.magnitude;
                if (d >= r)
                    continue;
                var n = d > 0 ? away / d : new Vector2(-ab.y, ab.x) / MathF.Sqrt(len2);
                c += n * (r - d);
                float into = Vector2.Dot(body.velocity, n);
                if (into < 0)
                    body.velocity -= n * into;
            }
            return c;
        }

        static bool Overlap(CircleCollider2D circle, Collider2D other)
        {
            Vector2 c = circle.transform.position, o = other.transform.position;
            if (other is CircleCollider2D round)
                return round.worldRadius > 0 && Vector2.Distance(c, o) < circle.worldRadius + round.worldRadius;
            if (other is BoxCollider2D box)
            {
                var s = other.transform.localScale;
                var nearest = new Vector2(Math.Clamp(c.x, o.x - box.size.x * s.x / 2, o.x + box.size.x * s.x / 2),
                    Math.Clamp(c.y, o.y - box.size.y * s.y / 2, o.y + box.size.y * s.y / 2));
                return Vector2.Distance(c, nearest) < circle.worldRadius;
            }
            return false;
        }
    }
}
