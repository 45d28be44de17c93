// Stand-in for Photon PUN and its server: an in-memory server in this process. The client's requests are
// answered a tenth of a second later by the PhotonMono object; callbacks go by name to the loaded scene's
// MonoBehaviours. Other clients are played by the start through PhotonServer: their rooms, and players who
// enter, leave and move an avatar they own. RPCs run on this client's copy of the object.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PhotonTargets { All, AllBuffered }

public enum ClientState { Disconnected, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving }

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute { }

public struct PhotonMessageInfo { }

public class TypedLobby { public static readonly TypedLobby Default = new TypedLobby(); }

public class RoomOptions { public byte MaxPlayers; }

public class RoomInfo
{
    public string Name { get; internal set; }
    public byte MaxPlayers { get; internal set; }
    public int PlayerCount => players.Count;
    /// <summary>In the order they entered: the first is the master client.</summary>
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
}

public class PhotonPlayer
{
    public string NickName = "";
    int score;
    internal GameObject avatar, ownerCopy;
    public int GetScore() => score;
    public void SetScore(int value) => score = value;
    public void AddScore(int value) => score += value;
    public override string ToString() => NickName;
}

public class PhotonStream
{
    readonly List<object> values = new List<object>();
    int read;
    public bool isWriting { get; internal set; }
    public void SendNext(object value) => values.Add(value);
    public object ReceiveNext() => values[read++];
}

public class PhotonView : MonoBehaviour
{
    /// <summary>The player who instantiated the object; none for a scene object, which the master client runs.</summary>
    public PhotonPlayer owner;
    public bool isMine => owner == PhotonNetwork.player || owner == null && PhotonNetwork.isMasterClient;

    public static PhotonView Get(GameObject gameObject) => gameObject.GetComponent<PhotonView>();

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        var receivers = GetComponents<MonoBehaviour>().Where(b => Engine.Method(b.GetType(), methodName)?.IsDefined(typeof(PunRPC), true) == true).ToList();
        if (receivers.Count == 0) Debug.LogError("PhotonView of " + name + " has no [PunRPC] method " + methodName);
        foreach (var receiver in receivers) receiver.Call(methodName, parameters);
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PhotonHandler : MonoBehaviour
{
    void Update() => PhotonNetwork.Answer();
}

public static class PhotonNetwork
{
    const float latency = 0.1f;
    static GameObject handler;
    static readonly List<(float time, System.Action answer)> pending = new List<(float, System.Action)>();
    internal static RoomInfo room;

    public static readonly PhotonPlayer player = new PhotonPlayer();
    public static ClientState connectionStateDetailed { get; private set; }
    public static bool connected => connectionStateDetailed >= ClientState.ConnectedToMaster;
    public static bool insideLobby => connectionStateDetailed == ClientState.JoinedLobby;
    public static bool inRoom => room != null;
    public static bool isMasterClient => room != null && room.players[0] == player;
    public static PhotonPlayer[] playerList => room?.players.ToArray() ?? new PhotonPlayer[0];
    public static string playerName { get => player.NickName; set => player.NickName = value; }
    public static RoomInfo[] GetRoomList() => insideLobby ? PhotonServer.rooms.ToArray() : new RoomInfo[0];

    static void Later(System.Action answer)
    {
        if (!handler)
        {
            handler = new GameObject("PhotonMono", typeof(PhotonHandler));
            Object.DontDestroyOnLoad(handler);
        }
        pending.Add((Time.time + latency, answer));
    }

    internal static void Answer()
    {
        foreach (var p in pending.Where(p => p.time <= Time.time).ToList())
        {
            pending.Remove(p);
            p.answer();
        }
    }

    /// <summary>Connects to the master server, then joins the lobby; false unless disconnected.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectionStateDetailed != ClientState.Disconnected) return false;
        connectionStateDetailed = ClientState.ConnectingToMasterserver;
        Later(() =>
        {
            connectionStateDetailed = ClientState.ConnectedToMaster;
            Later(JoinLobby);
        });
        return true;
    }

    static void JoinLobby()
    {
        connectionStateDetailed = ClientState.JoinedLobby;
        Engine.Broadcast("OnJoinedLobby");
    }

    public static void Disconnect()
    {
        pending.Clear();
        if (room != null) PhotonServer.Remove(room, player);
        room = null;
        connectionStateDetailed = ClientState.Disconnected;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) =>
        Request(() => Enter(PhotonServer.Find(roomName) == null ? PhotonServer.Open(roomName, roomOptions.MaxPlayers) : null, "OnPhotonCreateRoomFailed"));

    public static bool JoinRoom(string roomName) => Request(() => Enter(PhotonServer.Find(roomName), "OnPhotonJoinRoomFailed"));

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) =>
        Request(() => Enter(PhotonServer.Find(roomName) ?? PhotonServer.Open(roomName, roomOptions.MaxPlayers), "OnPhotonJoinRoomFailed"));

    public static bool JoinRandomRoom() => Request(() =>
    {
        var open = PhotonServer.rooms.Where(r => r.PlayerCount < r.MaxPlayers).ToList();
        Enter(open.Count == 0 ? null : open[Random.Range(0, open.Count)], "OnPhotonRandomJoinFailed");
    });

    static bool Request(System.Action answer)
    {
        connectionStateDetailed = ClientState.Joining;
        Later(answer);
        return true;
    }

    /// <summary>Enters the room when it exists and has a free place; else the failure callback goes out.</summary>
    static void Enter(RoomInfo target, string failure)
    {
        if (target == null || target.PlayerCount >= target.MaxPlayers)
        {
            connectionStateDetailed = ClientState.JoinedLobby;
            Engine.Broadcast(failure);
            return;
        }
        target.players.Add(player);
        room = target;
        connectionStateDetailed = ClientState.Joined;
        Engine.Broadcast("OnJoinedRoom");
    }

    /// <summary>Leaves the room, back to the master server and then the lobby.</summary>
    public static bool LeaveRoom()
    {
        if (room == null) return false;
        connectionStateDetailed = ClientState.Leaving;
        Later(() =>
        {
            PhotonServer.Remove(room, player);
            room = null;
            connectionStateDetailed = ClientState.ConnectedToMaster;
            Later(JoinLobby);
        });
        return true;
    }

    public static void LoadLevel(string levelName) => UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) =>
        Spawn(prefabName, position, rotation, player);

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data) =>
        Spawn(prefabName, position, rotation, null);

    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load(prefabName), position, rotation);
        foreach (var view in go.GetComponentsInChildren<PhotonView>(true)) view.owner = owner;
        return go;
    }
}

/// <summary>The server's rooms, and the other clients the start plays.</summary>
public static class PhotonServer
{
    internal static readonly List<RoomInfo> rooms = new List<RoomInfo>();

    internal static RoomInfo Find(string name) => rooms.FirstOrDefault(r => r.Name == name);

    internal static RoomInfo Open(string name, int maxPlayers)
    {
        var room = new RoomInfo { Name = name, MaxPlayers = (byte)maxPlayers };
        rooms.Add(room);
        return room;
    }

    internal static void Remove(RoomInfo room, PhotonPlayer player)
    {
        room.players.Remove(player);
        if (room.PlayerCount == 0) rooms.Remove(room);
    }

    /// <summary>Another client's room with that many players in it appears on the server.</summary>
    public static void AddRoom(string name, int players, int maxPlayers)
    {
        var room = Open(name, maxPlayers);
        for (int i = 1; i <= players; i++) room.players.Add(new PhotonPlayer { NickName = name + "-" + i });
    }

    /// <summary>Another client enters this client's room and instantiates its avatar, named by its nickname.</summary>
    public static void Join(string nickName, string character)
    {
        var room = PhotonNetwork.room ?? throw new System.InvalidOperationException("not in a room");
        if (room.PlayerCount >= room.MaxPlayers) throw new System.InvalidOperationException("the room is full");
        var player = new PhotonPlayer { NickName = nickName };
        room.players.Add(player);
        Engine.Broadcast("OnPhotonPlayerConnected", player);
        player.avatar = PhotonNetwork.Spawn(character, Vector3.zero, Quaternion.identity, player);
        player.avatar.name = nickName;
        // The avatar as its owner's client holds it: the side that writes the PhotonStream.
        player.ownerCopy = Engine.Clone((GameObject)Resources.Load(character), false, null, null);
    }

    /// <summary>Another client leaves: its objects go with it.</summary>
    public static void Leave(string nickName)
    {
        var player = Player(nickName);
        Remove(PhotonNetwork.room, player);
        Object.Destroy(player.avatar);
        Engine.Broadcast("OnPhotonPlayerDisconnected", player);
    }

    /// <summary>Another client's avatar goes to the position, turned the way it went; its owner writes the
    /// PhotonStream and this client's copy reads it.</summary>
    public static void Move(string nickName, Vector3 position)
    {
        var player = Player(nickName);
        var owner = player.ownerCopy.transform;
        if (position != owner.position) owner.rotation = Quaternion.LookRotation(position - owner.position);
        owner.position = position;
        var stream = new PhotonStream { isWriting = true };
        Serialize(owner.gameObject, stream);
        stream.isWriting = false;
        Serialize(player.avatar, stream);
    }

    static void Serialize(GameObject view, PhotonStream stream)
    {
        foreach (var b in view.GetComponents<MonoBehaviour>()) b.Call("OnPhotonSerializeView", stream, new PhotonMessageInfo());
    }

    static PhotonPlayer Player(string nickName) =>
        PhotonNetwork.room?.players.FirstOrDefault(p => p.NickName == nickName && p.avatar) ?? throw new System.InvalidOperationException("no avatar named " + nickName);
}
