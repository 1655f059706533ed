// Stand-in for Unity's Debug, Time, Input, Application, Screen and Resources (UnityEngine), driven by the host's Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Tell(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings and errors reach the host as plain messages with no severity here, while
        /// Unity's console marks each one as a warning or an error.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception e) { Engine.Fail(e); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Log(string.Format(format, args)); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float realtimeSinceStartup { get { return time; } }   // game time never scales here
        /// <summary>
        /// The fixed step here is the frame time and has no setter, while Unity's fixedDeltaTime is
        /// a separate interval that scripts can set.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        internal static void Advance() { time += Engine.FrameTime; }
        internal static void Reset() { time = 0f; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static readonly HashSet<KeyCode> now = new HashSet<KeyCode>();
        internal static void Advance()
        {
            now.Clear();
            foreach (KeyCode k in new List<KeyCode>(held.Keys))
            {
                if (held[k] > 0) { now.Add(k); held[k]--; }
                if (held[k] <= 0) held.Remove(k);
            }
        }
        internal static void Reset() { held.Clear(); now.Clear(); }
        public static bool GetKey(KeyCode key) { return now.Contains(key); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static string version { get { return "1.0"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void OpenURL(string url) { Engine.Tell("open url: " + url); }
        public static void Quit() { Engine.Tell("quit"); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            Object o = Engine.FindResource(path);
            if (o is GameObject g && type != typeof(Object) && type != typeof(GameObject)) o = g.GetComponent(type);
            if (o != null && type.IsInstanceOfType(o)) return o;
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            // A path with no resource still gives an empty Sprite or AudioClip named after its
            // last segment here, where Unity's Resources.Load gives null.
            if (type == typeof(Sprite)) return new Sprite { name = leaf };
            if (type == typeof(AudioClip)) return new AudioClip { name = leaf };
            return null;
        }
    }
}
