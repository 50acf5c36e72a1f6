// Stand-in for Photon PUN 1's client (PhotonNetwork) and the game server it talks to, which is
// not rebuilt: one client in this process and a local list of rooms. Each answer of the server
// waits in the message queue while isMessageQueueRunning is false and is otherwise handled at
// once: it sets the client's state and sends its callback by name (OnJoinedLobby, OnJoinedRoom,
// OnPhotonRandomJoinFailed, OnLeftRoom, ...) to every active MonoBehaviour, as PUN does; only the
// callbacks the game receives are sent. A refused create or join carries no code or message.
// There is no second client: a test delivers another player's room, arrival, networked objects,
// departure, RPC or serialized state with the Simulate* methods, as the server would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum ClientState { PeerCreated, ConnectingToMasterserver, JoinedLobby, Joined, Leaving, Disconnected }

public static class PhotonNetwork
{
    static readonly List<RoomInfo> rooms = new List<RoomInfo>();
    static readonly Queue<Action> incoming = new Queue<Action>();
    static readonly List<(GameObject go, PhotonPlayer owner)> instantiated = new List<(GameObject, PhotonPlayer)>();
    static bool queueRunning = true, dispatching;

    /// <summary>How many times a second the owner's views write their state.</summary>
    internal const int sendRateOnSerialize = 10;

    public static ClientState connectionStateDetailed { get; private set; } = ClientState.PeerCreated;
    public static bool connected
    {
        get
        {
            ClientState s = connectionStateDetailed;
            return s != ClientState.PeerCreated && s != ClientState.ConnectingToMasterserver && s != ClientState.Disconnected;
        }
    }
    public static PhotonPlayer player { get; } = new PhotonPlayer();
    public static string playerName { get { return player.name; } set { player.name = value; } }
    public static RoomInfo room { get; private set; }
    public static bool isMasterClient { get { return room != null && room.masterId == player.ID; } }

    /// <summary>While false, the server's messages wait; setting it true handles the waiting ones.</summary>
    public static bool isMessageQueueRunning
    {
        get { return queueRunning; }
        set { queueRunning = value; Dispatch(); }
    }

    /// <summary>Connects and joins the default lobby.</summary>
    public static void ConnectUsingSettings(string gameVersion)
    {
        if (connectionStateDetailed != ClientState.PeerCreated && connectionStateDetailed != ClientState.Disconnected)
        {
            Debug.Log("ConnectUsingSettings: already connected or connecting");
            return;
        }
        connectionStateDetailed = ClientState.ConnectingToMasterserver;
        Receive(JoinedLobby);
    }

    /// <summary>Leaves the room, if any, and closes the connection; nothing more comes from the server.</summary>
    public static void Disconnect()
    {
        if (!connected && connectionStateDetailed != ClientState.ConnectingToMasterserver) return;
        bool wasInRoom = room != null;
        incoming.Clear();
        Exit();
        connectionStateDetailed = ClientState.Disconnected;
        if (wasInRoom) Receive(() => Send("OnLeftRoom"));
    }

    /// <summary>The rooms the lobby lists: the open, visible ones.</summary>
    public static RoomInfo[] GetRoomList()
    {
        if (!connected) return new RoomInfo[0];
        return rooms.Where(r => r.open && r.visible).ToArray();
    }

    public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!InLobby("CreateRoom")) return;
        RoomOptions options = roomOptions ?? new RoomOptions();
        Receive(() =>
        {
            if (rooms.Any(r => r.name == roomName)) { Failed("OnPhotonCreateRoomFailed"); return; }
            var created = new RoomInfo(roomName, options);
            rooms.Add(created);
            Enter(created);
            Send("OnJoinedRoom");
        });
    }

    public static void JoinRoom(string roomName)
    {
        if (!InLobby("JoinRoom")) return;
        Receive(() =>
        {
            RoomInfo r = rooms.FirstOrDefault(x => x.name == roomName);
            if (r == null || !r.open || r.IsFull) Failed(null);
            else { Enter(r); Send("OnJoinedRoom"); }
        });
    }

    /// <summary>Joins the first open, visible room with space; fails when there is none.</summary>
    public static void JoinRandomRoom()
    {
        if (!InLobby("JoinRandomRoom")) return;
        Receive(() =>
        {
            RoomInfo r = rooms.FirstOrDefault(x => x.open && x.visible && !x.IsFull);
            if (r == null) Failed("OnPhotonRandomJoinFailed");
            else { Enter(r); Send("OnJoinedRoom"); }
        });
    }

    /// <summary>Leaves the room (destroying its networked objects here) and returns to the lobby.</summary>
    public static void LeaveRoom()
    {
        if (connectionStateDetailed != ClientState.Joined) { Debug.Log("LeaveRoom: not in a room"); return; }
        connectionStateDetailed = ClientState.Leaving;
        Receive(() => { Exit(); Send("OnLeftRoom"); });
        Receive(JoinedLobby);
    }

    /// <summary>Copies the prefab that Resources.Load finds under that name at the
    /// given place; its PhotonViews are owned by the local player, already when it wakes.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (room == null) { Debug.Log("PhotonNetwork.Instantiate " + prefabName + ": the client is in no room"); return null; }
        return Copy(prefabName, position, rotation, player);
    }

    static GameObject Copy(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) { Debug.Log("PhotonNetwork.Instantiate: no prefab named " + prefabName); return null; }
        List<PhotonView> views = new List<PhotonView>();
        ViewsUnder(prefab, views);
        int[] owners = views.Select(v => v.ownerId).ToArray();
        foreach (PhotonView v in views) v.ownerId = owner.ID;
        GameObject copy;
        try { copy = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation); }
        finally { for (int i = 0; i < views.Count; i++) views[i].ownerId = owners[i]; }
        if (views.Count == 0) copy.AddComponent<PhotonView>().ownerId = owner.ID;
        instantiated.Add((copy, owner));
        return copy;
    }

    /// <summary>A test's stand-in for another client opening a room in the lobby; returns that client.</summary>
    public static PhotonPlayer SimulateRoom(string roomName, byte maxPlayers, string ownerName)
    {
        var owner = new PhotonPlayer { name = ownerName };
        Receive(() =>
        {
            var r = new RoomInfo(roomName, new RoomOptions { MaxPlayers = maxPlayers });
            owner.ID = r.masterId = r.nextId++;
            r.players.Add(owner);
            rooms.Add(r);
            if (connectionStateDetailed == ClientState.JoinedLobby) Send("OnReceivedRoomListUpdate");
        });
        return owner;
    }

    /// <summary>A test's stand-in for another client's PhotonNetwork.Instantiate reaching this one:
    /// the copy's PhotonViews are owned by that client (null while the message waits in the queue).</summary>
    public static GameObject SimulateInstantiate(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject copy = null;
        Receive(() => copy = Copy(prefabName, position, rotation, owner));
        return copy;
    }

    /// <summary>A test's stand-in for a second client joining the local player's room.</summary>
    public static PhotonPlayer SimulatePlayerJoin(string name)
    {
        RoomInfo r = room;
        if (r == null) throw new InvalidOperationException("the local player is in no room");
        if (r.IsFull) throw new InvalidOperationException("room " + r.name + " is full");
        var other = new PhotonPlayer { name = name };
        Receive(() =>
        {
            other.ID = r.nextId++;
            r.players.Add(other);
            if (room == r) Send("OnPhotonPlayerConnected", other);
        });
        return other;
    }

    /// <summary>A test's stand-in for that client leaving the room.</summary>
    public static void SimulatePlayerLeave(PhotonPlayer other)
    {
        Receive(() =>
        {
            RoomInfo r = rooms.FirstOrDefault(x => x.players.Contains(other));
            if (r == null) return;
            RemovePlayer(r, other);
            if (r.cleanupCacheOnLeave) DestroyObjectsOf(p => p == other);
            if (room == r) Send("OnPhotonPlayerDisconnected", other);
        });
    }

    /// <summary>A test's stand-in for an RPC another client sent to this view.</summary>
    public static void SimulateRPC(PhotonView view, string methodName, params object[] parameters)
    {
        Receive(() => view.Execute(methodName, parameters));
    }

    /// <summary>A test's stand-in for the state another client's copy of this view wrote, as the server delivers it.</summary>
    public static void SimulateSerialize(PhotonView view, params object[] data)
    {
        Receive(() => { if (view) view.Serialize(new PhotonStream(false, data)); });
    }

    static bool InLobby(string operation)
    {
        if (connectionStateDetailed == ClientState.JoinedLobby) return true;
        Debug.Log(operation + ": the client is not in the lobby (" + connectionStateDetailed + ")");
        return false;
    }

    static void JoinedLobby()
    {
        connectionStateDetailed = ClientState.JoinedLobby;
        Send("OnJoinedLobby");
        Send("OnReceivedRoomListUpdate");
    }

    // A refused operation leaves the client in the lobby; the callback, if the game receives one, carries nothing.
    static void Failed(string callback)
    {
        connectionStateDetailed = ClientState.JoinedLobby;
        if (callback != null) Send(callback);
    }

    static void Enter(RoomInfo r)
    {
        player.ID = r.nextId++;
        r.players.Add(player);
        if (r.players.Count == 1) r.masterId = player.ID;
        room = r;
        connectionStateDetailed = ClientState.Joined;
    }

    static void Exit()
    {
        if (room == null) return;
        RemovePlayer(room, player);
        player.ID = -1;
        room = null;
        DestroyObjectsOf(p => true);
    }

    // The room's networked objects of those players go with them.
    static void DestroyObjectsOf(Func<PhotonPlayer, bool> owners)
    {
        foreach (var o in instantiated.Where(o => owners(o.owner)).ToArray())
        {
            if (o.go) UnityEngine.Object.Destroy(o.go);
            instantiated.Remove(o);
        }
    }

    static void RemovePlayer(RoomInfo r, PhotonPlayer p)
    {
        r.players.Remove(p);
        if (r.players.Count == 0) rooms.Remove(r);
        else if (r.masterId == p.ID) r.masterId = r.players.Min(x => x.ID);
    }

    static void ViewsUnder(GameObject go, List<PhotonView> views)
    {
        views.AddRange(go.components.OfType<PhotonView>());
        foreach (Transform child in go.transform.children) ViewsUnder(child.gameObject, views);
    }

    // A message from the server: handled now unless the queue is paused or already being handled.
    static void Receive(Action message)
    {
        incoming.Enqueue(message);
        Dispatch();
    }

    static void Dispatch()
    {
        if (dispatching) return;
        dispatching = true;
        try { while (queueRunning && incoming.Count > 0) incoming.Dequeue()(); }
        finally { dispatching = false; }
    }

    // Sends a callback by name to every active MonoBehaviour.
    static void Send(string callback, object arg = null)
    {
        foreach (UnityEngine.MonoBehaviour b in Host.Running()) if (b.running) b.Call(callback, arg);
    }
}
