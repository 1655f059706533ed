// Stand-in for Unity's legacy networking (UnityEngine): an in-process master server, Network.Connect/Instantiate, NetworkView serialization, and the host-facing NetworkRemote peer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum MasterServerEvent { HostListReceived = 4 }

    public class HostData
    {
        public string gameType;
        public string gameName;
    }

    /// <summary>
    /// Has no fields here, while Unity's legacy NetworkMessageInfo carries the sender, the
    /// timestamp and the network view.
    /// </summary>
    public struct NetworkMessageInfo { }

    public class BitStream
    {
        readonly List<object> values;
        int next;
        internal BitStream(bool writing, List<object> values) { isWriting = writing; this.values = values; }
        public bool isWriting { get; private set; }
        /// <summary>
        /// Only Vector3 values can be serialized here; Unity's legacy BitStream also has overloads
        /// for bool, int, float, Quaternion and other types.
        /// </summary>
        public void Serialize(ref Vector3 value)
        {
            if (isWriting) values.Add(value);
            else if (next < values.Count) value = (Vector3)values[next++];
        }
    }

    public class NetworkView : Behaviour
    {
        internal bool mine;
        public bool isMine { get { return mine; } }
    }

    public static class MasterServer
    {
        public static void RequestHostList(string gameTypeName)
        {
            NetHub.Later(() =>
            {
                NetHub.received = NetHub.hosts.FindAll(h => h.gameType == gameTypeName).ToArray();
                Engine.Broadcast("OnMasterServerEvent", MasterServerEvent.HostListReceived, true);
            });
        }
        public static HostData[] PollHostList() { return NetHub.received ?? new HostData[0]; }
    }

    public static class Network
    {
        /// <summary>
        /// Returns nothing here, where Unity's legacy Network.Connect returns a
        /// NetworkConnectionError; success shows only as OnConnectedToServer on a later frame.
        /// </summary>
        public static void Connect(HostData host)
        {
            if (NetHub.connected) { Debug.LogError("Network.Connect: already connected"); return; }
            NetHub.connected = true;
            NetHub.Later(() => Engine.Broadcast("OnConnectedToServer"));
        }
        /// <summary>
        /// The group argument is ignored here.
        /// </summary>
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            NetHub.prefab = prefab;
            Object copy = Object.Instantiate(prefab, position, rotation);
            foreach (NetworkView v in NetHub.Root(copy).GetComponentsInChildren<NetworkView>(true)) { v.mine = true; NetHub.owned.Add(v); }
            return copy;
        }
    }

    // The other peer, played by the host's `remote` commands in the legacy networking scene.
    public static class NetworkRemote
    {
        public static void RegisterHost(string gameType, string gameName)
        {
            if (!NetHub.hosts.Exists(h => h.gameType == gameType && h.gameName == gameName))
                NetHub.hosts.Add(new HostData { gameType = gameType, gameName = gameName });
        }
        public static GameObject Join(string name)
        {
            if (NetHub.prefab == null) { Engine.Tell("remote join: no hero has been network-instantiated yet"); return null; }
            Leave(name);
            GameObject go = NetHub.Root(Object.Instantiate(NetHub.prefab, Vector3.zero, Quaternion.identity));
            NetHub.remotes[name] = go;
            return go;
        }
        public static void State(string name, float x, float y)
        {
            GameObject go;
            if (!NetHub.remotes.TryGetValue(name, out go)) return;
            NetHub.Later(() =>   // arrives on the next frame, as a packet would
            {
                if (go != null)
                    foreach (NetworkView v in go.GetComponentsInChildren<NetworkView>(true))
                        NetHub.Serialize(v, new BitStream(false, new List<object> { new Vector3(x, y, 0), Vector3.zero }));
            });
        }
        public static void Leave(string name)
        {
            GameObject go;
            if (!NetHub.remotes.TryGetValue(name, out go)) return;
            NetHub.remotes.Remove(name);
            if (go != null) Object.Destroy(go);
        }
    }

    internal static class NetHub
    {
        internal static readonly List<HostData> hosts = new List<HostData>();
        internal static HostData[] received;
        internal static bool connected;
        internal static Object prefab;
        internal static readonly List<NetworkView> owned = new List<NetworkView>();
        internal static readonly Dictionary<string, GameObject> remotes = new Dictionary<string, GameObject>();
        static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        static NetHub()
        {
            Engine.Frame += Tick;
            Engine.Resetting += () => { hosts.Clear(); received = null; connected = false; prefab = null; owned.Clear(); remotes.Clear(); pending.Clear(); };
        }

        internal static GameObject Root(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }
        internal static void Later(Action a) { pending.Add(new KeyValuePair<int, Action>(Engine.FrameCount, a)); }

        static void Tick()
        {
            owned.RemoveAll(v => v == null);
            // Owned views are written every frame here rather than at Unity's Network.sendRate,
            // and the written stream is dropped.
            if (connected)
                foreach (NetworkView v in owned.ToArray())
                    if (v.isActiveAndEnabled) Serialize(v, new BitStream(true, new List<object>()));
            var due = pending.FindAll(p => p.Key < Engine.FrameCount);
            pending.RemoveAll(p => p.Key < Engine.FrameCount);
            foreach (var p in due) p.Value();
        }

        internal static void Serialize(NetworkView v, BitStream stream)
        {
            var info = new NetworkMessageInfo();
            foreach (Component c in v.gameObject.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    foreach (MethodInfo m in Engine.Methods(mb.GetType(), "OnSerializeNetworkView"))
                        if (m.GetParameters().Length == 2)
                        {
                            try { m.Invoke(mb, new object[] { stream, info }); } catch (Exception e) { Engine.Fail(e); }
                            break;
                        }
        }
    }
}
