// Stand-in for Unity's GameObject and Component (UnityEngine): components, activation, tags, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Engine.SceneData sceneData;   // meaningful on roots only: null = asset
        internal bool selfActive = true;
        Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.AddRoot(this, Engine.BuildingAsset ? null : Engine.building ?? Engine.active);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored. Unity's tag setter reports an error for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored. Unity accepts layers only in the range 0 to 31 and reports an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentT)
                {
                    if (!t.go.selfActive || t.go.destroyed) return false;
                    if (t.parentT == null) return t.go.sceneData != null && t.go.sceneData.loaded;
                }
                return false;
            }
        }
        /// <summary>
        /// This is a plain string comparison, so a tag that is not defined gives false. Unity
        /// reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            if (!value) { var before = Engine.Collect(this, true); selfActive = false; Engine.Deactivate(before); }
            else { selfActive = true; Engine.Activate(Engine.Collect(this, false)); }
        }

        /// <summary>
        /// RequireComponent and DisallowMultipleComponent are ignored here. Unity's AddComponent
        /// also adds the required components and refuses a duplicate that is disallowed.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) Engine.Activate(new List<Component> { c });
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            c.Attached();
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }
        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !ActiveChain) return null;
            return Search(type, includeInactive);
        }
        internal bool ActiveChain { get { for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive) return false; return true; } }
        Component Search(Type type, bool includeInactive)
        {
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in tr.children)
                if (includeInactive || ch.go.selfActive)
                {
                    c = ch.go.Search(type, includeInactive);
                    if (c != null) return c;
                }
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>();
            if (includeInactive || ActiveChain) Gather(type, includeInactive, l);
            return l.ToArray();
        }
        void Gather(Type type, bool includeInactive, List<Component> l)
        {
            if (!includeInactive && !selfActive) return;
            l.AddRange(GetComponents(type));
            foreach (Transform ch in tr.children) ch.go.Gather(type, includeInactive, l);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
        /// <summary>
        /// This walks up through inactive objects too. Unity's overload without includeInactive
        /// returns components from active GameObjects only.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = tr; t != null; t = t.parentT)
            {
                Component c = t.go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName) { Send(methodName, null, false, true); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true, true); }
        internal void Send(string methodName, object value, bool hasArg, bool requireReceiver)
        {
            if (!activeInHierarchy) return;   // Unity sends no message to an inactive object
            bool any = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Engine.Call(mb, methodName, value, hasArg);
            if (!any && requireReceiver)
                Engine.Tell("SendMessage " + methodName + " has no receiver!");
        }
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.TrimStart('/').Split('/');
            var roots = Engine.RootObjects();
            foreach (GameObject r in roots)
            {
                GameObject g = Walk(r, parts);
                if (g != null) return g;
            }
            if (name.StartsWith("/")) return null;
            foreach (GameObject g0 in Engine.AllActive())
            {
                GameObject g = Walk(g0, parts);
                if (g != null) return g;
            }
            return null;
        }
        static GameObject Walk(GameObject g, string[] parts)
        {
            if (!g.selfActive || g.name != parts[0]) return null;
            for (int i = 1; i < parts.Length && g != null; i++)
            {
                GameObject next = null;
                foreach (Transform ch in g.tr.children)
                    if (ch.go.selfActive && ch.go.name == parts[i]) { next = ch.go; break; }
                g = next;
            }
            return g != null && g.activeInHierarchy ? g : null;
        }
        /// <summary>
        /// A tag that is not defined gives null here. Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in Engine.AllActive()) if (g.tag == tag) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public virtual string Describe() { return null; }
        internal virtual void Attached() { }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
    }
}
