// Stand-in for Unity's Transform (UnityEngine): hierarchy, paths, local/world position through parent scale, rotation values kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale
        {
            // The parents' scales are multiplied axis by axis, with no regard to rotation.
            get { Vector3 s = localScale; for (Transform p = parentT; p != null; p = p.parentT) s = Vector3.Scale(s, p.localScale); return s; }
        }
        public Vector3 position
        {
            // World position ignores parent rotation, which Unity applies: for example, a parent
            // at (1,0,0) with scale 2 and a local position of (1,1,0) gives (3,2,0) however the
            // parent is rotated.
            get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 pos = position;
            Engine.SceneData sc = Engine.SceneOf(go);
            bool wasActive = go.activeInHierarchy;
            List<Component> before = wasActive ? Engine.Collect(go, true) : null;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.RemoveRoot(go);
            parentT = p;
            if (p != null) p.children.Add(this);
            else Engine.AddRoot(go, sc);
            if (worldPositionStays) position = pos;
            bool nowActive = go.activeInHierarchy;
            if (wasActive && !nowActive) Engine.Deactivate(before);
            else if (!wasActive && nowActive) Engine.Activate(Engine.Collect(go, false));
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
            return false;
        }
    }
}
