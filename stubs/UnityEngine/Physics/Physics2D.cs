// Stand-in for Unity's 2D physics (UnityEngine): box colliders, rigidbodies with scaled gravity, and 2D trigger messages, apart from 3D.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Rigidbody2D attachedRigidbody { get { return (Rigidbody2D)PhysicsWorld.Owner(this, typeof(Rigidbody2D)); } }
        internal override void Attached() { PhysicsWorld.Hook(); }
        internal virtual bool Box(out PhysicsWorld.Box b) { b = default(PhysicsWorld.Box); return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        internal override bool Box(out PhysicsWorld.Box b) { b = PhysicsWorld.Box.Of(transform, offset.x, offset.y, size.x, size.y); return true; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        internal override void Attached() { PhysicsWorld.Hook(); }
    }
}
