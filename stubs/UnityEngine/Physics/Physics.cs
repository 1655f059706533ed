// Stand-in for Unity's 3D physics (UnityEngine): box colliders in the x/y plane, rigidbodies with gravity and drag, landing on top, triggers, raycasts.
namespace UnityEngine
{
    // Not a Unity type: what Collider and Collider2D share here, a box in the x/y plane that the physics step tests.
    public abstract class ColliderBase : Behaviour
    {
        public bool isTrigger { get; set; }
        internal override void Attached() { PhysicsWorld.Hook(); }
        internal abstract PhysicsWorld.Box Bounds();
    }

    public abstract class Collider : ColliderBase { }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override PhysicsWorld.Box Bounds() { return PhysicsWorld.Box.Of(transform, center.x, center.y, size.x, size.y); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        internal override void Attached() { PhysicsWorld.Hook(); }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (Time.fixedDeltaTime / (mass > 0 ? mass : 1f));
        }
        /// <summary>
        /// Moves the transform at once here, where Unity's Rigidbody.MovePosition takes effect
        /// during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 target) { transform.position = target; }
    }

    /// <summary>
    /// Holds only the other collider here; Unity's Collision also gives contacts, relative
    /// velocity, rigidbody and transform.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is set here; Unity's RaycastHit also gives point, normal and distance.
        /// </summary>
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            PhysicsWorld.Hook();
            PhysicsWorld.ignore[layer1 & 31, layer2 & 31] = PhysicsWorld.ignore[layer2 & 31, layer1 & 31] = ignore;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float len = direction.magnitude;
            if (len <= 0) return false;
            Vector3 dir = direction / len;
            float best = float.PositiveInfinity;
            foreach (var e in PhysicsWorld.Gather().cols)
            {
                if ((layerMask & (1 << e.Key.gameObject.layer)) == 0) continue;
                PhysicsWorld.Box b = e.Key.Bounds();
                if (b.Inside(origin.x, origin.y)) continue;
                float t;
                if (b.Ray(origin.x, origin.y, dir.x, dir.y, maxDistance, out t) && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = (Collider)e.Key };
                }
            }
            return best < float.PositiveInfinity;
        }
    }
}
