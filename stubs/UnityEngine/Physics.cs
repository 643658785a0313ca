// Stand-in for the Unity engine: the 3D bodies, box colliders and raycasts of the 3D levels.
namespace UnityEngine
{
    public class Rigidbody : PhysicsBody
    {
        public bool isKinematic;
        public bool useGravity = true;

        public Vector3 velocity { get => v; set => v = value; }
        public void AddForce(Vector3 force) => Push(force, false);

        internal override bool flat => false;
        internal override bool Dynamic => !isKinematic;
        internal override bool Moves => !isKinematic;
        internal override Vector3 Gravity => useGravity ? Physics.gravity : Vector3.zero;
    }

    public class Collider : PhysicsShape
    {
        internal override bool flat => false;
        internal override object AsCollision() => new Collision { collider = this };
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        internal static readonly PhysicsWorld world = new PhysicsWorld(false);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            var (shape, point, distance) = world.Cast(origin, Vector3.zero, direction, maxDistance, ~(1 << 2));
            hitInfo = new RaycastHit { collider = (Collider)shape, point = point, distance = distance };
            return shape != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        internal static void Reset()
        {
            world.Reset();
            gravity = new Vector3(0, -9.81f, 0);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// Setting destination here moves nothing, unlike Unity, where the agent paths toward it.
        /// </summary>
        public Vector3 destination;
    }
}
