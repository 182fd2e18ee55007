// Stand-in for the client of Photon Unity Networking 1 (PUN 1): PhotonNetwork, PhotonView, PhotonHandler and the
// types that src/ names, written from how src/ calls them. The rooms live in PhotonCloud, in this process.
// Callbacks go, as in PUN, to every active MonoBehaviour with a method of that name, from PhotonHandler in a later
// frame than the call that caused them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PhotonNetwork
{
    static readonly List<(int frame, Action act)> later = new List<(int, Action)>();
    static PhotonHandler handler;
    internal static PhotonPlayer player;

    public static IPunPrefabPool PrefabPool;
    public static ConnectionState connectionState { get; private set; }
    public static Room room { get; private set; }
    public static bool inRoom => room != null;
    public static bool isMasterClient => inRoom && room.players[0] == player;
    public static int countOfPlayers =>
        PhotonCloud.rooms.Sum(r => r.PlayerCount) + (connectionState == ConnectionState.Connected && !inRoom ? 1 : 0);
    public static int countOfRooms => PhotonCloud.rooms.Count;

    // the lobby lists the visible rooms
    public static RoomInfo[] GetRoomList() => PhotonCloud.rooms.Where(r => r.IsVisible).ToArray();

    // auto-joins the lobby
    public static void ConnectUsingSettings(string gameVersion)
    {
        if (!handler)
        {
            handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
            GameObject.DontDestroyOnLoad(handler.gameObject);
        }
        connectionState = ConnectionState.Connecting;
        Later(() =>
        {
            if (PhotonCloud.unreachable)
            {
                connectionState = ConnectionState.Disconnected;
                Send("OnFailedToConnectToPhoton");
                return;
            }
            connectionState = ConnectionState.Connected;
            Send("OnConnectedToPhoton");
            Send("OnJoinedLobby");
        });
    }

    /// <summary>
    /// Sends no OnDisconnectedFromPhoton, which PUN calls after a disconnect.
    /// </summary>
    public static void Disconnect()
    {
        connectionState = ConnectionState.Disconnected;
        if (inRoom)
        {
            PhotonCloud.Leave(room, player);
            room = null;
            Later(() => Send("OnLeftRoom"));
        }
    }

    public static void JoinRandomRoom() => Later(() =>
    {
        Room found = PhotonCloud.RandomRoom();
        if (found == null)
        {
            Send("OnPhotonRandomJoinFailed");
        }
        else
        {
            Join(found);
        }
    });

    public static void CreateRoom(string roomName) => CreateRoom(roomName, null, null);

    /// <summary>
    /// The typedLobby is ignored here; PUN lists the room in that lobby.
    /// </summary>
    public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) =>
        Later(() => Join(PhotonCloud.Create(roomName, roomOptions)));

    /// <summary>
    /// The group is ignored here, while PUN sends the instantiation to that interest group.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (!inRoom)
        {
            Debug.LogError("PhotonNetwork.Instantiate(" + prefabName + ") failed: not in a room.");
            return null;
        }
        GameObject instance = PrefabPool.Instantiate(prefabName, position, rotation);
        instance.GetComponent<PhotonView>().ownerId = player.ID;
        return instance;
    }

    static void Join(Room joined)
    {
        player = joined.Add();
        room = joined;
        Send("OnJoinedRoom");
    }

    internal static void Later(Action act) => later.Add((Time.frameCount, act));

    internal static void Send(string callback, object argument = null) =>
        Engine.Behaviours().ForEach(b => Engine.Call(b, callback, new[] { argument }));

    // each frame: a connection lost, then what earlier frames caused
    internal static void Service()
    {
        if (PhotonCloud.unreachable && connectionState == ConnectionState.Connected)
        {
            Disconnect();
            Send("OnConnectionFail");
        }
        List<(int frame, Action act)> due = later.FindAll(l => l.frame < Time.frameCount);
        later.RemoveAll(l => l.frame < Time.frameCount);
        due.ForEach(l => l.act());
    }

    internal static void Reset()
    {
        later.Clear();
        room = null;
        player = null;
        connectionState = ConnectionState.Disconnected;
    }
}

public class PhotonHandler : MonoBehaviour
{
    void Update()
    {
        PhotonNetwork.Service();
    }
}

public class PhotonView : MonoBehaviour
{
    public int ownerId;

    // owned by this player, or a scene view (owner 0) on the master client
    public bool isMine => ownerId == PhotonNetwork.player?.ID || ownerId == 0 && PhotonNetwork.isMasterClient;

    // runs at once on this client; the other clients are not in this process
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogWarning("RPC " + methodName + " dropped: not in a room.");
            return;
        }
        gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, methodName, parameters, typeof(PunRPC)));
    }
}

public enum PhotonTargets
{
    All
}

public class PunRPC : Attribute { }

public class PhotonPlayer
{
    public readonly int ID;

    public PhotonPlayer(int id)
    {
        ID = id;
    }
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    public string Name { get; internal set; }
    public byte MaxPlayers { get; internal set; }
    public bool IsVisible { get; internal set; }
    public int PlayerCount => players.Count;
}

public class Room : RoomInfo
{
    int lastId;

    // IDs in the order of joining
    internal PhotonPlayer Add()
    {
        PhotonPlayer joined = new PhotonPlayer(++lastId);
        players.Add(joined);
        return joined;
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
}

public class TypedLobby { }

public class PhotonStream { }

public class PhotonMessageInfo { }
