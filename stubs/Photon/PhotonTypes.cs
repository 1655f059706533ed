// Stand-in for the Photon PUN 1 client types (Photon.MonoBehaviour, PunBehaviour, PhotonView, PhotonPlayer, PhotonStream, ...).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    public class PunBehaviour : Photon.MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnJoinedRoom() { }
    }
}

public enum PhotonTargets { All, Others, AllBuffered, AllViaServer }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonPlayer
{
    public PhotonPlayer(bool isLocal, string name) { IsLocal = isLocal; NickName = name; }
    public string NickName { get; set; }
    public bool IsLocal { get; private set; }
}

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public PhotonMessageInfo(PhotonPlayer player) { sender = player; }
}

public class PhotonStream
{
    readonly List<object> data;
    int read;
    public PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        data = incoming == null ? new List<object>() : new List<object>(incoming);
    }
    public bool isWriting { get; private set; }
    public void SendNext(object obj) { if (isWriting) data.Add(obj); else Debug.LogError("Error: you cannot write/send to this stream as it's not writing!"); }
    public object ReceiveNext()
    {
        if (isWriting) { Debug.LogError("Error: you cannot read this stream for data as it's writing!"); return null; }
        return read < data.Count ? data[read++] : null;
    }
}

public class RoomOptions
{
    public int maxPlayers;
}

public class TypedLobby { }

public class PhotonView : UnityEngine.MonoBehaviour
{
    public object[] instantiationData;
    public PhotonPlayer owner;
    /// <summary>
    /// Only a local owner makes a view mine here; PUN also counts ownerless scene views as the
    /// master client's.
    /// </summary>
    public bool isMine { get { return owner != null && owner.IsLocal; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // The other clients are not in this process: what goes to Others is told to the host.
        if (target == PhotonTargets.Others)
        {
            UnityEngine.Engine.Tell("rpc to others: " + methodName + " " + string.Join(" ", parameters));
            return;
        }
        // All, AllBuffered and AllViaServer run at once on this client alone; PUN also sends them
        // to the room and buffers AllBuffered.
        PhotonNetwork.ExecuteRpc(this, methodName, parameters, PhotonNetwork.LocalPlayer);
    }
}

public static class PhotonGameObjectExtensions
{
    public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}
