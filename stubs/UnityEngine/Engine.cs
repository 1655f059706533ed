// Stand-in for the Unity player loop (UnityEngine): the host-facing Engine class with scenes, assets, frames and output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Each frame lasts exactly this long, so every frame runs one fixed step. Unity times
        /// frames in real time and may run zero or several fixed steps in one frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal class SceneData
        {
            public string name; public int buildIndex; public bool loaded;
            public readonly List<GameObject> roots = new List<GameObject>();
        }
        internal static SceneData active = new SceneData { name = "", buildIndex = -1, loaded = true };
        internal static SceneData dontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
        internal static SceneData building;
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<string> told = new List<string>();
        internal static string pendingScene;
        internal static AsyncOperation pendingOp;
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();

        public static bool BuildingAsset { get; set; }
        public static int FrameCount { get; private set; }
        public static event Action FixedStep;
        public static event Action Frame;
        public static event Action Resetting;
        public static List<string> Told { get { return told; } }

        public static void Tell(string line)
        {
            told.Add(line);
        }
        internal static void Fail(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Tell("Exception: " + e);
        }

        // ---- scenes and assets
        public static void RegisterScene(string name, int buildIndex, Action build) { scenes[name] = new KeyValuePair<int, Action>(buildIndex, build); }
        internal static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }
        /// <summary>
        /// The scene is torn down, built and woken inside this one call. Unity's
        /// SceneManager.LoadScene finishes only in the next frame, which Step reproduces through
        /// pendingScene.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var reg)) { Tell("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (GameObject r in active.roots.ToArray()) DestroyNow(r);
            active.loaded = false;
            var sd = new SceneData { name = name, buildIndex = reg.Key };
            active = building = sd;
            try { reg.Value?.Invoke(); }
            catch (Exception e) { Fail(e); }
            finally { building = null; }
            sd.loaded = true;
            var all = new List<Component>();
            foreach (GameObject r in sd.roots.ToArray()) all.AddRange(Collect(r, false));
            Activate(all);
            FlushDestroys();
        }
        public static GameObject CreateAsset(string name)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { return new GameObject(name); } finally { BuildingAsset = was; }
        }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        public static Object FindResource(string path) { return resources.TryGetValue(path, out var o) ? o : null; }

        internal static void AddRoot(GameObject go, SceneData sd)
        {
            go.sceneData = sd;
            sd?.roots.Add(go);
        }
        internal static void RemoveRoot(GameObject go)
        {
            go.sceneData?.roots.Remove(go);
            go.sceneData = null;
        }
        internal static void MoveRoot(GameObject go, SceneData sd)
        {
            if (go.sceneData == sd || go.sceneData == null) return;
            RemoveRoot(go);
            AddRoot(go, sd);
        }
        internal static SceneData SceneOf(GameObject go) { return go.transform.root.gameObject.sceneData; }

        public static List<GameObject> RootObjects()
        {
            var l = new List<GameObject>(active.roots);
            l.AddRange(dontDestroy.roots);
            return l;
        }
        internal static List<GameObject> AllActive()
        {
            var l = new List<GameObject>();
            foreach (GameObject r in RootObjects()) AddActive(r, l);
            return l;
        }
        static void AddActive(GameObject g, List<GameObject> l)
        {
            if (!g.selfActive || g.destroyed) return;
            l.Add(g);
            foreach (Transform c in g.transform.children) AddActive(c.go, l);
        }
        // Kept between calls: a behaviour joins the active set only through Activate or EnabledChanged, which drop the list;
        // one that leaves it stays listed until then, so callers check each entry as they reach it.
        static List<MonoBehaviour> activeList;
        static List<MonoBehaviour> ActiveBehaviours()
        {
            if (activeList != null) return activeList;
            var l = new List<MonoBehaviour>();
            foreach (GameObject g in AllActive())
                foreach (Component c in g.comps)
                    if (c is MonoBehaviour mb && mb.isEnabled && !mb.destroyed) l.Add(mb);
            return activeList = Sort(l);
        }
        static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();
        internal static int Order(Type t)
        {
            if (!orders.TryGetValue(t, out int o))
                orders[t] = o = t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;
            return o;
        }
        static List<MonoBehaviour> Sort(List<MonoBehaviour> l)
        {
            // Behaviours with equal execution order are ordered by instance ID, so their order
            // here is fixed. Unity gives no set order among scripts that share an execution order.
            return l.OrderBy(b => Order(b.GetType())).ThenBy(b => b.GetInstanceID()).ToList();
        }

        // ---- lifecycle
        internal static List<Component> Collect(GameObject go, bool enabledOnly)
        {
            var l = new List<Component>();
            foreach (Component c in go.comps) if (c is MonoBehaviour mb && (!enabledOnly || mb.onEnabled)) l.Add(c);
            foreach (Transform t in go.transform.children) l.AddRange(Collect(t.go, enabledOnly));
            return l;
        }
        internal static void Activate(List<Component> list)
        {
            activeList = null;
            foreach (MonoBehaviour mb in Sort(list.OfType<MonoBehaviour>().ToList()))
            {
                if (mb.destroyed || !mb.go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Call0(mb, "Awake"); }
                if (mb.isEnabled && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call0(mb, "OnEnable"); }
            }
        }
        internal static void Deactivate(List<Component> list)
        {
            foreach (MonoBehaviour mb in list.OfType<MonoBehaviour>())
            {
                if (!mb.onEnabled || mb.go.activeInHierarchy) continue;
                mb.onEnabled = false;
                Coroutines.StopAll(mb);
                Call0(mb, "OnDisable");
            }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            activeList = null;
            if (!(b is MonoBehaviour mb) || mb.go == null || !mb.go.activeInHierarchy) return;
            if (mb.isEnabled && !mb.awoken) { Activate(new List<Component> { mb }); return; }
            if (mb.isEnabled && !mb.onEnabled) { mb.onEnabled = true; Call0(mb, "OnEnable"); }
            else if (!mb.isEnabled && mb.onEnabled) { mb.onEnabled = false; Call0(mb, "OnDisable"); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = Collect(go, false);
                foreach (MonoBehaviour mb in all) if (mb.onEnabled) { mb.onEnabled = false; Call0(mb, "OnDisable"); }
                foreach (MonoBehaviour mb in all) if (mb.awoken && !mb.destroyed) Call0(mb, "OnDestroy");
                if (go.destroyed) return;
                Transform t = go.transform;
                if (t.parentT != null) t.parentT.children.Remove(t); else RemoveRoot(go);
                t.parentT = null;
                Kill(go);
            }
            else if (obj is Transform) Tell("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnabled) { mb.onEnabled = false; Call0(mb, "OnDisable"); }
                    if (mb.awoken && !mb.destroyed) Call0(mb, "OnDestroy");
                }
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }
        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.comps) c.destroyed = true;
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.go);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static MethodInfo[] Methods(Type type, string name)
        {
            var key = (type, name);
            if (methodCache.TryGetValue(key, out var ms)) return ms;
            var l = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && !l.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
            return methodCache[key] = l.ToArray();
        }
        internal static object Call0(MonoBehaviour mb, string name)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), name))
                if (m.GetParameters().Length == 0)
                {
                    try
                    {
                        object r = m.Invoke(mb, null);
                        if (r is System.Collections.IEnumerator e && name == "Start") mb.StartCoroutine(e);
                        return r;
                    }
                    catch (Exception e) { Fail(e); return null; }
                }
            return null;
        }
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            MethodInfo pick = ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0))
                ?? ms.FirstOrDefault(m => m.GetParameters().Length <= 1);
            if (pick == null) return false;
            var ps = pick.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasArg ? Convert(arg, ps[0].ParameterType) : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object r = pick.Invoke(mb, args);
                if (r is System.Collections.IEnumerator e && pick.ReturnType == typeof(System.Collections.IEnumerator)) mb.StartCoroutine(e);
            }
            catch (Exception e) { Fail(e); }
            return true;
        }
        static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            try { return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); } catch { return v; }
        }
        public static void Broadcast(string method, object arg = null, bool hasArg = false)
        {
            foreach (GameObject g in AllActive())
                foreach (Component c in g.comps.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, method, arg, hasArg);
        }
        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused, true); }

        // ---- the frame loop
        public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }
        static void Step()
        {
            FrameCount++;
            Time.Advance();
            Input.Advance();
            StartPass();
            Each("FixedUpdate", true);   // frames and fixed steps are both FrameTime long: one fixed step a frame
            Guard(FixedStep);
            StartPass();
            Each("Update", true);
            foreach (AsyncOperation op in asyncOps.ToArray()) op.Tick();
            Coroutines.Run(false);
            Coroutines.RunInvokes();
            Guard(Frame);
            Each("LateUpdate", true);
            GUILayout.Drawn.Clear();
            // OnGUI runs once per frame here. Unity calls OnGUI several times a frame: for layout,
            // for repaint and once for each input event.
            Each("OnGUI", false);
            Coroutines.Run(true);
            FlushDestroys();
            if (pendingScene != null)
            {
                string s = pendingScene; AsyncOperation op = pendingOp;
                pendingScene = null; pendingOp = null;
                LoadScene(s);
                if (op != null) { op.progress = 1f; op.isDone = true; asyncOps.Remove(op); }
            }
        }
        static void FlushDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = destroyQueue.Where(kv => kv.Value <= Time.time + 1e-5f).ToList();
                if (due.Count == 0) break;
                foreach (var kv in due) destroyQueue.Remove(kv);
                foreach (var kv in due) DestroyNow(kv.Key);
            }
        }
        static void Guard(Action a)
        {
            if (a == null) return;
            foreach (Action d in a.GetInvocationList())
                try { d(); } catch (Exception e) { Fail(e); }
        }
        // Behaviours made by a Start start in the same pass, before the physics step, as Unity's delayed startup does.
        static void StartPass()
        {
            for (bool any = true; any; )
            {
                any = false;
                foreach (MonoBehaviour mb in ActiveBehaviours())
                    if (!mb.started && mb.isEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.started = any = true; Call0(mb, "Start"); }
            }
        }
        static void Each(string method, bool needStarted)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
                if ((mb.started || !needStarted) && mb.isEnabled && !mb.destroyed && mb.go.activeInHierarchy) Call0(mb, method);
        }

        // ---- input
        public static void HoldKey(KeyCode key, int frames) { Input.held[key] = frames; }

        public static void Reset()
        {
            foreach (GameObject r in RootObjects()) Kill(r);
            active = new SceneData { name = "", buildIndex = -1, loaded = true };
            dontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
            building = null; BuildingAsset = false;
            destroyQueue.Clear(); scenes.Clear(); resources.Clear(); told.Clear(); asyncOps.Clear();
            pendingScene = null; pendingOp = null; activeList = null;
            FrameCount = 0;
            Time.Reset(); Input.Reset(); Coroutines.Reset(); PlayerPrefs.Load();
            GUILayout.Drawn.Clear();
            Social.Active = null;
            Guard(Resetting);
        }
    }
}
