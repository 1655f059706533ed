// Stand-in for Unity's 2D physics (UnityEngine): box colliders and rigidbodies for 2D trigger messages, apart from 3D.
namespace UnityEngine
{
    public abstract class Collider2D : ColliderBase { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        internal override PhysicsWorld.Box Bounds() { return PhysicsWorld.Box.Of(transform, offset.x, offset.y, size.x, size.y); }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }
}
