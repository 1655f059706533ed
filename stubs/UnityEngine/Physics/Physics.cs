// Stand-in for Unity's 3D physics (UnityEngine): box colliders in the x/y plane, rigidbodies with gravity and drag, landing on top, triggers, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return (Rigidbody)PhysicsWorld.Owner(this, typeof(Rigidbody)); } }
        internal override void Attached() { PhysicsWorld.Hook(); }
        internal virtual bool Box(out PhysicsWorld.Box b) { b = default(PhysicsWorld.Box); return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override bool Box(out PhysicsWorld.Box b) { b = PhysicsWorld.Box.Of(transform, center.x, center.y, size.x, size.y); return true; }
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

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass > 0 ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / m); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / m; break;
                default: velocity += force; break;
            }
        }
        public void MovePosition(Vector3 target) { transform.position = target; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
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
                var c = e.Key as Collider;
                if (c == null || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                PhysicsWorld.Box b;
                if (!c.Box(out b) || b.Inside(origin.x, origin.y)) continue;
                float t;
                if (b.Ray(origin.x, origin.y, dir.x, dir.y, maxDistance, out t) && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = c };
                }
            }
            return best < float.PositiveInfinity;
        }
    }
}
