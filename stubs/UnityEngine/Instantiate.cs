// Stand-in for Unity's Instantiate (UnityEngine): copies a hierarchy, its components and serialized fields, remapping references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object o = original.Copy();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            bool was = BuildingAsset;
            BuildingAsset = true;
            GameObject copy;
            try { copy = CopyTree(src, map); } finally { BuildingAsset = was; }
            copy.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);

            Transform st = src.transform, t = copy.transform;
            RemoveRoot(copy);
            if (parent == null)
            {
                t.localPosition = pos ?? st.position;
                t.localRotation = rot ?? st.rotation;
                AddRoot(copy, BuildingAsset ? null : building ?? active);
            }
            else
            {
                // With a parent, pos and rot are ignored, and the copy keeps the source's local
                // position and rotation under that parent. Unity's Instantiate with position,
                // rotation and parent places the copy at that world position and rotation.
                t.parentT = parent;
                parent.children.Add(t);
            }
            if (copy.activeInHierarchy) Activate(Collect(copy, false));
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.selfActive = src.selfActive;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CopyTree(ch.go, map);
                RemoveRoot(cg);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Serialized(Type type)
        {
            if (fieldCache.TryGetValue(type, out var l)) return l;
            l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Backing fields of this assembly's auto-properties with a public setter are
                    // copied too. Unity serializes such backing fields only when SerializeField is
                    // put on the field.
                    bool stubAuto = t.Assembly == stubs && f.Name.StartsWith("<") && t.GetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1),
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetMethod?.IsPublic == true;
                    if (f.IsPublic || stubAuto || f.IsDefined(typeof(SerializeField), false)) l.Add(f);
                }
            return fieldCache[type] = l;
        }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            if (src is Behaviour b) ((Behaviour)dst).isEnabled = b.isEnabled;
            foreach (FieldInfo f in Serialized(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return (object)o != null && map.TryGetValue(o, out Object m) ? m : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            // Nested serializable objects are copied at most 8 levels deep, and a null one stays
            // null. Unity goes 10 levels deep and fills a null serializable class field with a new
            // instance.
            if (t.IsSerializable && depth < 8 && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            // Any other reference value is shared between the clone and the original. Unity copies
            // no unserializable field.
            return v;
        }
    }
}
