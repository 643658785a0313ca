// Stand-in for the Unity engine: the plain box physics that its 2D and 3D parts share. Every
// collider is an axis-aligned box in world space; a 2D box reaches through every z.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A collider of either part, seen as a box.</summary>
    public abstract class PhysicsShape : Behaviour
    {
        public bool isTrigger;
        internal abstract bool flat { get; }
        internal virtual Vector3 LocalSize => Vector3.one;
        internal abstract object AsCollision();

        internal PhysicsBody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    PhysicsBody found = t.gameObject.components.OfType<PhysicsBody>().FirstOrDefault(b => b.flat == flat);
                    if (found != null) return found;
                }
                return null;
            }
        }

        internal bool Live => enabled && !destroyed && gameObject.InScene && gameObject.activeInHierarchy && (body == null || body.Simulated);

        internal virtual (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
                Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), flat ? 1e9f : Math.Abs(s.z)) / 2;
                return (transform.position - half, transform.position + half);
            }
        }
    }

    /// <summary>A body of either part: its velocity, forces and mass.</summary>
    public abstract class PhysicsBody : Component
    {
        internal Vector3 v, force;
        public float mass = 1;
        internal abstract bool flat { get; }
        internal abstract bool Dynamic { get; }
        internal abstract bool Moves { get; }
        internal virtual bool Simulated => true;
        internal abstract Vector3 Gravity { get; }
        internal virtual void AfterMove(float dt) { }

        internal void Push(Vector3 f, bool impulse)
        {
            if (impulse) v += f / mass;
            else force += f;
        }
    }

    internal sealed class PhysicsWorld
    {
        /// <summary>How far a resting body stays inside what holds it, as the engine's contact skin.</summary>
        const float Skin = 0.01f;
        readonly bool flat;
        readonly int axes;
        readonly HashSet<(PhysicsShape, PhysicsShape)> ignored = new HashSet<(PhysicsShape, PhysicsShape)>();
        List<(PhysicsShape, PhysicsShape)> touching = new List<(PhysicsShape, PhysicsShape)>();

        internal PhysicsWorld(bool flat)
        {
            this.flat = flat;
            axes = flat ? 2 : 3;
        }

        internal void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal void Ignore(PhysicsShape a, PhysicsShape b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        List<PhysicsShape> Shapes() =>
            Engine.Live().SelectMany(go => go.components).OfType<PhysicsShape>().Where(s => s.flat == flat && s.Live).ToList();

        /// <summary>Moves the bodies, pushes dynamic ones out of what they hit, then sends the contact messages.</summary>
        internal void Step(float dt)
        {
            List<PhysicsShape> shapes = Shapes();
            foreach (PhysicsBody body in Engine.Live().SelectMany(go => go.components).OfType<PhysicsBody>().ToList())
            {
                if (body.flat != flat || !body.Simulated || !body.Moves) continue;
                if (body.Dynamic) body.v += (body.Gravity + body.force / body.mass) * dt;
                body.force = Vector3.zero;
                body.transform.position += body.v * dt;
                body.AfterMove(dt);
                if (body.Dynamic) PushOut(body, shapes);
            }
            Contacts(shapes);
        }

        void PushOut(PhysicsBody body, List<PhysicsShape> shapes)
        {
            // Each dynamic body is moved fully out of what it hits, whatever the other's mass;
            // Unity shares the push between two dynamic bodies by their masses.
            foreach (PhysicsShape own in shapes.Where(s => s.body == body && !s.isTrigger))
                foreach (PhysicsShape other in shapes)
                {
                    if (other.isTrigger || other.body == body || ignored.Contains((own, other))) continue;
                    var (a, b) = (own.Bounds, other.Bounds);
                    int axis = -1;
                    float depth = float.MaxValue;
                    for (int i = 0; i < axes; i++)
                    {
                        float overlap = Math.Min(a.max[i], b.max[i]) - Math.Max(a.min[i], b.min[i]);
                        if (overlap < depth) (axis, depth) = (i, overlap);
                    }
                    if (depth <= Skin) continue;
                    float side = a.min[axis] + a.max[axis] < b.min[axis] + b.max[axis] ? -1 : 1;
                    Vector3 push = Vector3.zero;
                    push[axis] = (depth - Skin) * side;
                    body.transform.position += push;
                    // Only the speed into the hit is zeroed, so no friction or bounce applies,
                    // unlike Unity's physics materials.
                    if (body.v[axis] * side < 0)
                    {
                        Vector3 v = body.v;
                        v[axis] = 0;
                        body.v = v;
                    }
                }
        }

        bool Touch(PhysicsShape a, PhysicsShape b)
        {
            var (p, q) = (a.Bounds, b.Bounds);
            for (int i = 0; i < axes; i++)
                if (p.min[i] > q.max[i] + Skin || q.min[i] > p.max[i] + Skin) return false;
            return true;
        }

        void Contacts(List<PhysicsShape> shapes)
        {
            var now = new List<(PhysicsShape, PhysicsShape)>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    PhysicsShape a = shapes[i], b = shapes[j];
                    PhysicsBody p = a.body, q = b.body;
                    // Any pair with a body sends messages here, kinematic ones too; Unity sends
                    // collision messages only when one of the two is a dynamic body.
                    if ((p == null && q == null) || p == q || ignored.Contains((a, b)) || !Touch(a, b)) continue;
                    now.Add((a, b));
                }
            foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Except(now).ToList()) Tell(pair, "Exit");
            touching = now;
        }

        void Tell((PhysicsShape a, PhysicsShape b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + (flat ? "2D" : "");
            Deliver(pair.a, message, trigger ? pair.b : pair.b.AsCollision());
            Deliver(pair.b, message, trigger ? pair.a : pair.a.AsCollision());
        }

        static void Deliver(PhysicsShape to, string message, object argument)
        {
            // Messages go only to the collider's own object here; Unity also sends collision
            // messages to the object holding the body.
            if (to.gameObject.InScene && to.gameObject.activeInHierarchy) to.gameObject.SendMessage(message, argument);
        }

        /// <summary>
        /// Sweeps a box (a point when half is zero) along direction and gives the nearest collider it
        /// meets, skipping those that hold its start; triggers count.
        /// </summary>
        internal (PhysicsShape shape, Vector3 point, float distance) Cast(Vector3 origin, Vector3 half, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            (PhysicsShape shape, Vector3 point, float distance) best = (null, Vector3.zero, 0);
            if (d == Vector3.zero) return best;
            float nearest = maxDistance;
            foreach (PhysicsShape shape in Shapes())
            {
                if ((layerMask & (1 << shape.gameObject.layer)) == 0) continue;
                var (min, max) = shape.Bounds;
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < axes; i++)
                {
                    float lo = min[i] - half[i], hi = max[i] + half[i];
                    inside &= origin[i] > lo && origin[i] < hi;
                    if (d[i] == 0)
                    {
                        if (origin[i] < lo || origin[i] > hi) exit = -1;
                        continue;
                    }
                    float t1 = (lo - origin[i]) / d[i], t2 = (hi - origin[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                // A collider holding the start is skipped in both parts; Unity's 3D raycasts do
                // the same, but its 2D queries by default hit it at distance zero.
                if (inside || enter > exit || enter > nearest) continue;
                nearest = enter;
                best = (shape, origin + d * enter, enter);
            }
            return best;
        }

        internal IEnumerable<PhysicsShape> Overlap(Vector3 point, float radius) => Shapes().Where(s =>
        {
            var (min, max) = s.Bounds;
            Vector3 gap = Vector3.zero;
            for (int i = 0; i < axes; i++) gap[i] = Math.Max(0, Math.Max(min[i] - point[i], point[i] - max[i]));
            return gap.magnitude <= radius;
        });
    }
}
