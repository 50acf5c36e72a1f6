// Stand-in for Photon PUN 1's records of players and rooms (PhotonPlayer, RoomInfo, RoomOptions,
// TypedLobby); the room the client is in is a RoomInfo too. The rooms live in PhotonNetwork's
// local room list.
using System.Collections.Generic;

public class PhotonPlayer
{
    public string name { get; set; } = "";
    /// <summary>The player's number in its room (the first one in gets 1); -1 outside a room.</summary>
    public int ID { get; internal set; } = -1;
    internal PhotonPlayer() { }
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal readonly bool open, visible, cleanupCacheOnLeave;
    internal int masterId, nextId = 1;

    internal RoomInfo(string name, RoomOptions options)
    {
        this.name = name;
        maxPlayers = options.MaxPlayers;
        open = options.IsOpen;
        visible = options.IsVisible;
        cleanupCacheOnLeave = options.CleanupCacheOnLeave;
    }

    public string name { get; }
    public int playerCount { get { return players.Count; } }
    /// <summary>0 means no limit.</summary>
    public int maxPlayers { get; }
    internal bool IsFull { get { return maxPlayers > 0 && playerCount >= maxPlayers; } }
}

public class RoomOptions
{
    public bool IsOpen = true;
    public bool IsVisible = true;
    public bool CleanupCacheOnLeave = true;
    public byte MaxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
