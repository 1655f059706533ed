// Stand-in for the other players' PUN clients in the room (host-facing): the host's `remote` commands join, send RPCs,
// stream state and leave as another player would.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonRemote
{
    class Remote
    {
        public PhotonPlayer Player;
        public PhotonNetwork.Room Room;
        public int Type, Weapon;
        public float Energy;
        public GameObject Copy;
    }

    static readonly List<Remote> remotes = new List<Remote>();

    internal static void Clear() { remotes.Clear(); }

    // A player joins our room (or, while we are in none, an open room or a new one that our JoinRandomRoom can find).
    // Their copy has the instantiation data the game sends: type, weapon, 0 kills, full energy (by default the
    // energy our own hero was instantiated with).
    public static void Join(string name, int type, int weapon, float energy = -1f)
    {
        if (Find(name) != null) { Engine.Tell("remote: " + name + " is already in a room"); return; }
        PhotonNetwork.Room room = PhotonNetwork.current ?? PhotonNetwork.rooms.Find(r => r.Open);
        if (room == null) PhotonNetwork.rooms.Add(room = new PhotonNetwork.Room());
        if (room.MaxPlayers > 0 && room.Players.Count >= room.MaxPlayers) { Engine.Tell("remote: the room is full"); return; }
        var r = new Remote { Player = new PhotonPlayer(false, name), Room = room, Type = type, Weapon = weapon, Energy = energy };
        room.Players.Add(r.Player);
        remotes.Add(r);
        if (room != PhotonNetwork.current) return;
        BuildCopy(r);
        PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerConnected", r.Player));
    }

    public static void Rpc(string name, string method, object[] args)
    {
        Remote r = Present(name);
        if (r != null) PhotonNetwork.ExecuteRpc(r.Copy.GetPhotonView(), method, args, r.Player);
    }

    // NAME's client sends an RPC on our own hero's view (as a player whose energy we ended sends AddKills to us).
    public static void RpcMine(string name, string method, object[] args)
    {
        Remote r = Present(name);
        PhotonView mine = PhotonNetwork.views.Find(v => v != null && v.isMine);
        if (r != null && mine != null) PhotonNetwork.ExecuteRpc(mine, method, args, r.Player);
    }

    // What the owner's OnPhotonSerializeView writes: FlipX, then transform.position.
    public static void State(string name, float x, float y, bool flip)
    {
        Remote r = Present(name);
        if (r == null) return;
        Vector3 old = r.Copy.transform.position;
        foreach (PhotonView v in r.Copy.GetComponentsInChildren<PhotonView>(true))
            PhotonNetwork.Serialize(v, new PhotonStream(false, new object[] { flip, new Vector3(x, y, old.z) }), r.Player);
    }

    public static void Leave(string name)
    {
        Remote r = Find(name);
        if (r == null) { Engine.Tell("remote: no player " + name); return; }
        remotes.Remove(r);
        r.Room.Players.Remove(r.Player);
        if (r.Room.Players.Count == 0) PhotonNetwork.rooms.Remove(r.Room);
        if (r.Copy != null) Object.Destroy(r.Copy);
    }

    // Copies of the players already in our room come once the game has instantiated its own player prefab here.
    internal static void BuildCopies()
    {
        foreach (Remote r in remotes.ToArray())
            if (r.Room == PhotonNetwork.current && r.Copy == null) BuildCopy(r);
    }

    static void BuildCopy(Remote r)
    {
        var prefab = PhotonNetwork.lastPrefab == null ? null : Engine.FindResource(PhotonNetwork.lastPrefab) as GameObject;
        if (prefab == null) return;
        float energy = r.Energy >= 0 ? r.Energy : PhotonNetwork.lastData != null && PhotonNetwork.lastData.Length > 3 && PhotonNetwork.lastData[3] is float f ? f : 100f;
        r.Copy = PhotonNetwork.Spawn(prefab, prefab.transform.position, prefab.transform.rotation, r.Player, new object[] { r.Type, r.Weapon, 0, energy });
    }

    static Remote Find(string name) { return remotes.Find(r => r.Player.NickName == name); }

    static Remote Present(string name)
    {
        Remote r = Find(name);
        if (r != null && r.Room == PhotonNetwork.current && r.Copy != null) return r;
        Engine.Tell("remote: " + name + " has no copy in this room");
        return null;
    }
}
