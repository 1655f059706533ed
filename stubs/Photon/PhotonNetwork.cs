// Stand-in for the Photon PUN 1 client (PhotonNetwork) with an in-process room server: rooms live in this process,
// callbacks reach every active MonoBehaviour by name on a later frame, owned views serialize each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
    internal class Room
    {
        public int MaxPlayers;
        public readonly List<PhotonPlayer> Players = new List<PhotonPlayer>();
        public bool Open { get { return Players.Count > 0 && (MaxPlayers <= 0 || Players.Count < MaxPlayers); } }
    }

    internal static readonly List<Room> rooms = new List<Room>();
    internal static Room current;
    internal static string lastPrefab;
    internal static object[] lastData;
    internal static readonly List<PhotonView> views = new List<PhotonView>();
    static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();
    static bool connecting;

    static PhotonNetwork()
    {
        Engine.Frame += OnFrame;
        Engine.Resetting += Clear;
        Clear();
    }

    static void Clear()
    {
        rooms.Clear(); views.Clear(); queue.Clear(); PhotonRemote.Clear();
        current = null; lastPrefab = null; lastData = null;
        connecting = false; connected = false; automaticallySyncScene = false;
        LocalPlayer = new PhotonPlayer(true, "");
    }

    internal static PhotonPlayer LocalPlayer { get; private set; }

    public static bool automaticallySyncScene;
    public static bool connected { get; private set; }
    public static string playerName
    {
        get { return LocalPlayer.NickName; }
        set { LocalPlayer.NickName = value; }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected || connecting) { Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'."); return false; }
        connecting = true;
        Later(() => { connecting = false; connected = true; Send("OnConnectedToMaster"); });
        return true;
    }

    public static bool JoinRandomRoom()
    {
        if (!CanEnter("JoinRandomRoom")) return false;
        Later(() =>
        {
            Room room = current == null ? rooms.Find(r => r.Open) : null;
            if (room == null) { Send("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" }); return; }
            Enter(room);
            Send("OnJoinedRoom");
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnter("CreateRoom")) return false;
        Later(() =>
        {
            // The room name and lobby are ignored, so each call makes a new room; PUN fails a
            // create for a name that is already in use.
            var room = new Room { MaxPlayers = roomOptions == null ? 0 : roomOptions.maxPlayers };
            rooms.Add(room);
            Enter(room);
            Send("OnJoinedRoom");
        });
        return true;
    }

    static bool CanEnter(string op)
    {
        if (connected && current == null) return true;
        Debug.LogError(op + " failed. " + (connected ? "Already in a room." : "Client is not connected to the master server."));
        return false;
    }

    static void Enter(Room room)
    {
        room.Players.Add(LocalPlayer);
        current = room;
    }

    public static bool LeaveRoom()
    {
        if (current == null) { Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one."); return false; }
        current.Players.Remove(LocalPlayer);
        if (current.Players.Count == 0) rooms.Remove(current);
        current = null;
        Later(() => Send("OnLeftRoom"));
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        // Nothing here checks for a connection or a room; PUN refuses to instantiate outside a
        // room and logs an error.
        var prefab = Engine.FindResource(prefabName) as GameObject;
        if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder."); return null; }
        lastPrefab = prefabName;
        lastData = data;
        GameObject go = Spawn(prefab, position, rotation, LocalPlayer, data);
        PhotonRemote.BuildCopies();
        return go;
    }

    internal static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, PhotonPlayer owner, object[] data)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        PhotonView[] vs = go.GetComponentsInChildren<PhotonView>(true);
        // A prefab without a PhotonView gets one added here; PUN instead fails, because the prefab
        // must have a PhotonView.
        if (vs.Length == 0) vs = new[] { go.AddComponent<PhotonView>() };
        foreach (PhotonView v in vs)
        {
            v.owner = owner;
            v.instantiationData = data;
            views.Add(v);
        }
        var info = new PhotonMessageInfo(owner);
        foreach (var mb in go.GetComponents<UnityEngine.MonoBehaviour>()) Call(mb, "OnPhotonInstantiate", new object[] { info }, false);
        return go;
    }

    internal static void ExecuteRpc(PhotonView view, string method, object[] args, PhotonPlayer sender)
    {
        args = args ?? new object[0];
        bool found = false;
        foreach (var mb in view.GetComponents<UnityEngine.MonoBehaviour>())
            found |= Call(mb, method, args, true, new PhotonMessageInfo(sender));
        if (!found) Debug.LogError("PhotonView on " + view.name + " has no method \"" + method + "\" marked with the [PunRPC] property! Args: " + args.Length);
    }

    internal static void Serialize(PhotonView view, PhotonStream stream, PhotonPlayer sender)
    {
        foreach (var mb in view.GetComponents<UnityEngine.MonoBehaviour>())
            Call(mb, "OnPhotonSerializeView", new object[] { stream, new PhotonMessageInfo(sender) }, false);
    }

    // Runs `name` on mb with args; an RPC needs [PunRPC] and may take a trailing PhotonMessageInfo.
    static bool Call(UnityEngine.MonoBehaviour mb, string name, object[] args, bool rpc, PhotonMessageInfo info = default(PhotonMessageInfo))
    {
        foreach (MethodInfo m in Engine.Methods(mb.GetType(), name))
        {
            if (rpc && !m.IsDefined(typeof(PunRPC), true)) continue;
            ParameterInfo[] ps = m.GetParameters();
            object[] a;
            if (ps.Length == args.Length) a = (object[])args.Clone();
            else if (rpc && ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo)) { a = new object[ps.Length]; args.CopyTo(a, 0); a[args.Length] = info; }
            else continue;
            // Arguments are converted where IConvertible allows, for example a long to an int; PUN
            // matches parameter types and does not convert.
            for (int i = 0; i < a.Length; i++) a[i] = Convert(a[i], ps[i].ParameterType);
            try { m.Invoke(mb, a); }
            catch (Exception e) { Engine.Fail(e); }
            return true;
        }
        return false;
    }

    static object Convert(object v, Type t)
    {
        if (v == null || t.IsInstanceOfType(v) || !(v is IConvertible)) return v;
        try { return t.IsEnum ? Enum.ToObject(t, v) : System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture); } catch { return v; }
    }

    internal static void Send(string callback) { Engine.Broadcast(callback); }
    internal static void Send(string callback, object arg) { Engine.Broadcast(callback, arg, true); }

    internal static void Later(Action a) { queue.Add(new KeyValuePair<int, Action>(Engine.FrameCount, a)); }

    static void OnFrame()
    {
        var due = queue.FindAll(q => q.Key < Engine.FrameCount);
        queue.RemoveAll(q => q.Key < Engine.FrameCount);
        foreach (var q in due)
            try { q.Value(); } catch (Exception e) { Engine.Fail(e); }
        views.RemoveAll(v => v == null);
        // Owned, active views serialize on every frame here; PUN calls OnPhotonSerializeView at
        // its send rate, ten times a second by default.
        foreach (PhotonView v in views.ToArray())
            if (v != null && v.isMine && v.gameObject.activeInHierarchy) Serialize(v, new PhotonStream(true, null), LocalPlayer);
    }
}
