// Stand-in for the Photon Cloud (Photon's servers): the rooms and their players live in this process.
// `unreachable` makes a connection fail, or drops one; AnotherPlayerJoins lets a player of another client match;
// Reset clears the cloud and this client for tests.
using System;
using System.Collections.Generic;

public static class PhotonCloud
{
    internal static readonly List<Room> rooms = new List<Room>();
    public static bool unreachable;

    // comes as the game's own matching does: joins a random room with space, else creates one
    public static void AnotherPlayerJoins()
    {
        Room room = RandomRoom() ?? Create(null, null);
        PhotonPlayer newPlayer = room.Add();
        if (room == PhotonNetwork.room)
        {
            PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerConnected", newPlayer));
        }
    }

    // a visible room; MaxPlayers 0: no limit
    internal static Room RandomRoom() => rooms.Find(r => r.IsVisible && (r.MaxPlayers == 0 || r.PlayerCount < r.MaxPlayers));

    internal static Room Create(string roomName, RoomOptions roomOptions)
    {
        roomOptions = roomOptions ?? new RoomOptions();
        Room room = new Room { Name = roomName ?? Guid.NewGuid().ToString(), MaxPlayers = roomOptions.MaxPlayers, IsVisible = roomOptions.IsVisible };
        rooms.Add(room);
        return room;
    }

    // an empty room is removed
    internal static void Leave(Room room, PhotonPlayer player)
    {
        room.players.Remove(player);
        if (room.PlayerCount == 0)
        {
            rooms.Remove(room);
        }
    }

    public static void Reset()
    {
        unreachable = false;
        rooms.Clear();
        PhotonNetwork.Reset();
    }
}
