// Stand-in for Unity's physics step (UnityEngine): each fixed step moves rigidbodies, lands them on solid tops, and sends collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        internal struct Box
        {
            public float minX, maxX, minY, maxY;
            public static Box Of(Transform t, float cx, float cy, float sx, float sy)
            {
                Vector3 s = t.lossyScale, p = t.position;
                float x = p.x + cx * s.x, y = p.y + cy * s.y, hx = Math.Abs(sx * s.x) / 2, hy = Math.Abs(sy * s.y) / 2;
                return new Box { minX = x - hx, maxX = x + hx, minY = y - hy, maxY = y + hy };
            }
            public bool Inside(float x, float y) { return x > minX && x < maxX && y > minY && y < maxY; }
            public bool Overlaps(Box o) { return minX < o.maxX && maxX > o.minX && minY < o.maxY && maxY > o.minY; }
            public bool Ray(float ox, float oy, float dx, float dy, float max, out float t)
            {
                float lo = 0, hi = max;
                t = 0;
                if (!Slab(ox, dx, minX, maxX, ref lo, ref hi) || !Slab(oy, dy, minY, maxY, ref lo, ref hi)) return false;
                t = lo;
                return hi > 0;   // a ray that starts on a face and points away misses
            }
            static bool Slab(float o, float d, float min, float max, ref float lo, ref float hi)
            {
                if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
                float a = (min - o) / d, b = (max - o) / d;
                if (a > b) { float x = a; a = b; b = x; }
                lo = Math.Max(lo, a); hi = Math.Min(hi, b);
                return lo <= hi;
            }
        }

        internal class World
        {
            public readonly List<KeyValuePair<ColliderBase, Component>> cols = new List<KeyValuePair<ColliderBase, Component>>(), cols2 = new List<KeyValuePair<ColliderBase, Component>>();
            public readonly List<Rigidbody> bodies = new List<Rigidbody>();
        }

        internal static readonly bool[,] ignore = new bool[32, 32];
        static readonly Dictionary<(int, int), Component[]> contacts = new Dictionary<(int, int), Component[]>(),
            triggers = new Dictionary<(int, int), Component[]>(), triggers2 = new Dictionary<(int, int), Component[]>();
        const float Eps = 0.02f, Friction = 0.6f;

        static PhysicsWorld()
        {
            Engine.FixedStep += Step;
            Engine.Resetting += () => { Array.Clear(ignore, 0, ignore.Length); contacts.Clear(); triggers.Clear(); triggers2.Clear(); };
        }
        internal static void Hook() { }

        internal static Component Owner(Component c, Type bodyType)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Component b = t.gameObject.GetComponent(bodyType);
                if (b != null) return b;
            }
            return null;
        }

        // The enabled colliders and the rigidbodies of active objects in loaded scenes, each collider with the rigidbody it moves with.
        internal static World Gather()
        {
            var w = new World();
            foreach (GameObject root in Engine.RootObjects()) Walk(root, null, null, w);
            return w;
        }
        static void Walk(GameObject go, Rigidbody rb, Rigidbody2D rb2, World w)
        {
            if (go == null || !go.selfActive) return;
            foreach (Component c in go.comps)
            {
                if (c.destroyed) continue;
                // Only 3D rigidbodies are collected to be moved; a Rigidbody2D here only pairs
                // colliders for trigger messages and never falls, unlike Unity's, which is
                // simulated with gravity.
                if (c is Rigidbody r) { rb = r; w.bodies.Add(r); }
                else if (c is Rigidbody2D r2) rb2 = r2;
            }
            foreach (Component c in go.comps)
            {
                if (c is Collider col && col != null && col.enabled) w.cols.Add(new KeyValuePair<ColliderBase, Component>(col, rb));
                else if (c is Collider2D col2 && col2 != null && col2.enabled) w.cols2.Add(new KeyValuePair<ColliderBase, Component>(col2, rb2));
            }
            foreach (Transform ch in go.transform.children) Walk(ch.go, rb, rb2, w);
        }

        static bool Ignored(Component a, Component b) { return ignore[a.gameObject.layer & 31, b.gameObject.layer & 31]; }

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            World w = Gather();
            var touching = new Dictionary<(int, int), Component[]>();
            foreach (Rigidbody rb in w.bodies)
            {
                if (rb == null || rb.isKinematic) continue;
                Vector3 v = rb.velocity;
                // Gravity is a fixed 9.81 downward here, not Unity's settable Physics.gravity.
                if (rb.useGravity) v.y -= 9.81f * dt;
                v *= Math.Max(0f, 1f - rb.drag * dt);
                Vector3 d = v * dt;
                // Only falling bodies are stopped, and only by the tops of solid colliders; moving
                // up or sideways passes through them, unlike Unity, where solid colliders block
                // movement in every direction. The landings found here are also the only
                // collisions reported.
                if (d.y < 0)
                {
                    float stop = float.NegativeInfinity;
                    var hits = new List<ColliderBase>();
                    foreach (var e in w.cols)
                    {
                        ColliderBase c = e.Key;
                        if (e.Value != rb || c.isTrigger) continue;
                        Box b = c.Bounds();
                        foreach (var f in w.cols)
                        {
                            ColliderBase o = f.Key;
                            if (f.Value == rb || o.isTrigger || Ignored(c, o)) continue;
                            Box ob = o.Bounds();
                            if (b.minX + d.x < ob.maxX && b.maxX + d.x > ob.minX && b.minY >= ob.maxY - Eps && b.minY + d.y < ob.maxY)
                            {
                                stop = Math.Max(stop, ob.maxY - b.minY);
                                hits.Add(o);
                            }
                        }
                        foreach (ColliderBase h in hits)
                            if (h.Bounds().maxY - b.minY >= stop - 1e-4f) touching[Key(c, h)] = new Component[] { c, h };
                        hits.Clear();
                    }
                    if (stop > float.NegativeInfinity)
                    {
                        d.y = stop; v.y = 0;
                        v.x = Math.Sign(v.x) * Math.Max(0f, Math.Abs(v.x) - Friction * 9.81f * dt);   // default material's friction on the ground
                    }
                }
                rb.velocity = v;
                rb.transform.position += d;
            }

            var pairs = Pairs(w.cols, true);
            var pairs2 = Pairs(w.cols2, false);
            // Only 2D triggers get a stay message here; Unity also sends OnCollisionStay and
            // OnTriggerStay every physics step while the contact lasts.
            Diff(contacts, touching, "OnCollisionEnter", null, "OnCollisionExit", true);
            Diff(triggers, pairs, "OnTriggerEnter", null, "OnTriggerExit", false);
            Diff(triggers2, pairs2, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", false);
        }

        static (int, int) Key(Component a, Component b) { return (a.GetInstanceID(), b.GetInstanceID()); }

        // Overlapping pairs where one is a trigger and one moves with a rigidbody (other than the same one).
        static Dictionary<(int, int), Component[]> Pairs(List<KeyValuePair<ColliderBase, Component>> cols, bool layers)
        {
            var result = new Dictionary<(int, int), Component[]>();
            var boxes = new Box[cols.Count];
            for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].Key.Bounds();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i]; var b = cols[j];
                    if (a.Value == b.Value) continue;   // neither moves with a rigidbody, or both with the same one
                    if (!a.Key.isTrigger && !b.Key.isTrigger) continue;
                    if (layers && Ignored(a.Key, b.Key)) continue;
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    result[Key(a.Key, b.Key)] = new Component[] { a.Key, b.Key };
                }
            return result;
        }

        static void Diff(Dictionary<(int, int), Component[]> old, Dictionary<(int, int), Component[]> now, string enter, string stay, string exit, bool collision)
        {
            var events = new List<KeyValuePair<string, Component[]>>();
            foreach (var e in old)
                if (!now.ContainsKey(e.Key) && Alive(e.Value[0]) && Alive(e.Value[1])) events.Add(new KeyValuePair<string, Component[]>(exit, e.Value));
            foreach (var e in now)
            {
                if (!old.ContainsKey(e.Key)) events.Add(new KeyValuePair<string, Component[]>(enter, e.Value));
                if (stay != null) events.Add(new KeyValuePair<string, Component[]>(stay, e.Value));
            }
            old.Clear();
            foreach (var e in now) old[e.Key] = e.Value;
            foreach (var ev in events)
            {
                Send(ev.Value[0], ev.Value[1], ev.Key, collision);
                Send(ev.Value[1], ev.Value[0], ev.Key, collision);
            }
        }
        static bool Alive(Component c) { return c is ColliderBase k && k != null && k.enabled && k.gameObject.activeInHierarchy; }

        // Unity sends these to the collider's object and to the object of the rigidbody it moves with.
        static void Send(Component self, Component other, string message, bool collision)
        {
            if (self == null || other == null) return;
            object arg = collision ? new Collision { collider = (Collider)other } : (object)other;
            GameObject go = self.gameObject;
            go.Send(message, arg, true, false);
            Component body = Owner(self, self is Collider ? typeof(Rigidbody) : typeof(Rigidbody2D));
            if (body != null && body.gameObject != go) body.gameObject.Send(message, arg, true, false);
        }
    }
}
