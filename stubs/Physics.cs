// Engine stand-in (not the engine itself): plain 2D physics over axis-aligned boxes (gravity,
// push-out, contact messages, raycasts), with only the members that the game's scripts and the host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        const float Touch = 1e-4f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            foreach (BoxCollider2D box in Boxes())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || !box.Hit(origin, d, out float t) || t > distance) continue;
                if (best.collider == null || t < best.distance)
                    best = new RaycastHit2D { collider = box, point = origin + d * t, distance = t };
            }
            return best;
        }

        static List<BoxCollider2D> Boxes() => Engine.Live().SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();

        internal static void Forget() => contacts.Clear();

        // Bodies fall and move, solid boxes that overlap are pushed apart, then contacts are sent.
        internal static void Step(float dt)
        {
            List<BoxCollider2D> boxes = Boxes();
            // Every Rigidbody2D gets gravity and moves by its velocity each step. There is no body
            // type, mass or drag, whereas Unity leaves kinematic and static bodies unmoved by
            // gravity.
            foreach (Rigidbody2D rb in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            List<BoxCollider2D> solid = boxes.Where(b => !b.isTrigger).ToList();
            for (int i = 0; i < solid.Count; i++)
                for (int j = i + 1; j < solid.Count; j++)
                    if (solid[i].gameObject != solid[j].gameObject) PushOut(solid[i], solid[j]);

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && Touching(a, b))
                        now.Add((a, b));
                }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                // Triggers get only OnTriggerEnter2D, on the first step of an overlap. Unity also
                // sends OnTriggerStay2D while the overlap lasts and OnTriggerExit2D when it ends,
                // and this stub sends neither.
                if (trigger && !contacts.Contains((a, b)))
                {
                    Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else if (!trigger)
                {
                    string message = contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    Engine.SendAll(a.gameObject, message, new Collision2D(b.gameObject));
                    Engine.SendAll(b.gameObject, message, new Collision2D(a.gameObject));
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in contacts)
                if (!now.Contains((a, b)) && !a.isTrigger && !b.isTrigger)
                {
                    Engine.SendAll(a.gameObject, "OnCollisionExit2D", new Collision2D(b.gameObject));
                    Engine.SendAll(b.gameObject, "OnCollisionExit2D", new Collision2D(a.gameObject));
                }
            contacts = now;
        }

        static bool Touching(BoxCollider2D a, BoxCollider2D b)
        {
            a.Bounds(out Vector2 amin, out Vector2 amax);
            b.Bounds(out Vector2 bmin, out Vector2 bmax);
            return amin.x <= bmax.x + Touch && bmin.x <= amax.x + Touch && amin.y <= bmax.y + Touch && bmin.y <= amax.y + Touch;
        }

        // Out along the shallower axis, stopping each body moved on that axis; two bodies share the move.
        static void PushOut(BoxCollider2D a, BoxCollider2D b)
        {
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
            if (bodyA == null && bodyB == null) return;
            a.Bounds(out Vector2 amin, out Vector2 amax);
            b.Bounds(out Vector2 bmin, out Vector2 bmax);
            float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
            if (left <= 0f || right <= 0f || down <= 0f || up <= 0f) return;
            int axis = Mathf.Min(left, right) < Mathf.Min(down, up) ? 0 : 1;
            float move = axis == 0 ? (left < right ? -left : right) : (down < up ? -down : up);
            if (bodyA != null && bodyB != null) move /= 2f;
            Move(bodyA, axis, move);
            Move(bodyB, axis, -move);
        }

        static void Move(Rigidbody2D body, int axis, float by)
        {
            if (body == null) return;
            Vector3 p = body.transform.position;
            p[axis] += by;
            body.transform.position = p;
            Vector2 v = body.velocity;
            v[axis] = 0f;
            body.velocity = v;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    /// <summary>
    /// Step never moves a 3D Rigidbody: its velocity is not applied and no gravity acts on it.
    /// Unity simulates any non-kinematic Rigidbody.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class CharacterController : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    // A box of size by offset, both scaled by the object's |localScale|; rotation is ignored.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        public Vector2 offset { get; set; }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.localScale;
            Vector2 scale = new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            Vector2 half = new Vector2(size.x * scale.x, size.y * scale.y) / 2f;
            min = center - half;
            max = center + half;
        }

        // Distance along the ray to where it enters the box; 0 when it starts inside.
        internal bool Hit(Vector2 origin, Vector2 d, out float t)
        {
            Bounds(out Vector2 min, out Vector2 max);
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) { t = 0f; return false; }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            t = near;
            return near <= far;
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }
}
