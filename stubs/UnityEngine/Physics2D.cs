// Stand-in for the Unity engine: the 2D bodies, colliders, joints and queries.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : PhysicsBody
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public float angularVelocity;
        public bool simulated = true;

        public Vector2 velocity { get => v; set => v = value; }
        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => Push(force, mode == ForceMode2D.Impulse);

        internal override bool flat => true;
        internal override bool Dynamic => bodyType == RigidbodyType2D.Dynamic;
        internal override bool Moves => bodyType != RigidbodyType2D.Static;
        internal override bool Simulated => simulated;
        internal override Vector3 Gravity => Physics2D.gravity * gravityScale;

        internal override void AfterMove(float dt)
        {
            if (angularVelocity != 0) transform.Rotate(new Vector3(0, 0, angularVelocity * dt));
            // A joint here only stops the body going farther than distance from connectedAnchor,
            // as Unity does only with maxDistanceOnly set; Unity's default holds the body at that
            // distance.
            foreach (DistanceJoint2D joint in gameObject.components.OfType<DistanceJoint2D>())
                if (joint.enabled) joint.Hold(this);
        }
    }

    public class Collider2D : PhysicsShape
    {
        internal override bool flat => true;
        internal override object AsCollision() => new Collision2D { collider = this };
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector3 LocalSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle here is the square around it, so it hits and rests as a box, unlike Unity's
        /// round shape.
        /// </summary>
        internal override Vector3 LocalSize => Vector3.one * radius * 2;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector3 LocalSize => size;
    }

    /// <summary>Its box is the bounds of its points.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                Vector3[] world = points.Select(p => transform.TransformPoint(p)).ToArray();
                return (new Vector3(world.Min(p => p.x), world.Min(p => p.y), -1e9f), new Vector3(world.Max(p => p.x), world.Max(p => p.y), 1e9f));
            }
        }
    }

    /// <summary>Keeps its body within distance of connectedAnchor.</summary>
    public class DistanceJoint2D : Behaviour
    {
        public float distance = 1;
        public Vector2 connectedAnchor;

        internal void Hold(Rigidbody2D body)
        {
            Vector2 offset = body.position - connectedAnchor;
            if (offset.magnitude <= distance) return;
            Vector2 outward = offset.normalized;
            body.position = connectedAnchor + outward * distance;
            float away = body.velocity.x * outward.x + body.velocity.y * outward.y;
            if (away > 0) body.velocity -= outward * away;
        }
    }

    /// <summary>
    /// This joint holds nothing here, unlike Unity, where it pins the body to turn about its
    /// anchor.
    /// </summary>
    public class HingeJoint2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.body as Rigidbody2D;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        internal static readonly PhysicsWorld world = new PhysicsWorld(true);
        /// <summary>Every layer but Ignore Raycast (2).</summary>
        const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            BoxCast(origin, Vector2.zero, 0, direction, distance, layerMask);

        /// <summary>A swept box; the angle is not used, as every box here lies along the axes.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var (shape, point, gone) = world.Cast(origin, size / 2, direction, distance, layerMask);
            return new RaycastHit2D { collider = (Collider2D)shape, point = point, distance = gone };
        }

        /// <summary>
        /// No layer mask is taken here, so colliders on Ignore Raycast are found too, which Unity's
        /// default mask leaves out.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => world.Overlap(point, radius).Cast<Collider2D>().ToArray();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => world.Ignore(collider1, collider2);

        internal static void Reset()
        {
            world.Reset();
            gravity = new Vector2(0, -9.81f);
        }
    }
}
