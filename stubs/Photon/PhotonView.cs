// Stand-in for Photon PUN 1's networked-object parts (PhotonView, PhotonTargets, the PunRPC
// attribute, Photon.MonoBehaviour, PhotonStream, PhotonMessageInfo). An RPC to All or AllBuffered
// runs its [PunRPC] method on this view's GameObject at once, as PUN runs the local copy; Others
// and OthersBuffered reach nobody, as there is no second client. At the send rate the owner's view
// has its observed scripts write their state (OnPhotonSerializeView with a writing stream) for the
// other clients' copies (none here); a copy of another client's object reads what that client wrote.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>The owning player's ID; 0 for an object of the scene, which the master client owns.</summary>
    public int ownerId;
    /// <summary>The scripts whose OnPhotonSerializeView sends (the owner) or takes (a copy) the object's state, as the inspector lists them.</summary>
    public List<Component> ObservedComponents = new List<Component>();
    float nextSerialize;

    public bool isMine
    {
        get { return ownerId == PhotonNetwork.player.ID || ownerId == 0 && PhotonNetwork.isMasterClient; }
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.connected) { Debug.Log("RPC " + methodName + ": not connected"); return; }
        if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered) Execute(methodName, parameters);
    }

    // The owner's copy writes its state at the send rate; the server hands it to the other clients.
    void LateUpdate()
    {
        if (!isMine || PhotonNetwork.room == null || Time.time < nextSerialize) return;
        nextSerialize = Time.time + 1f / PhotonNetwork.sendRateOnSerialize;
        Serialize(new PhotonStream(true, null));
    }

    /// <summary>Hands the stream to each observed script's OnPhotonSerializeView, in order.</summary>
    internal void Serialize(PhotonStream stream)
    {
        foreach (Component c in ObservedComponents)
        {
            MethodInfo m = c ? c.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            if (m != null) ((UnityEngine.MonoBehaviour)c).Run(m, new object[] { stream, new PhotonMessageInfo() });
        }
    }

    /// <summary>Runs the [PunRPC] method of that name that takes these arguments, public or
    /// private, on each script of this GameObject that has one.</summary>
    internal void Execute(string methodName, object[] args)
    {
        if (!this) return;
        args = args ?? new object[0];
        bool found = false;
        foreach (Component c in gameObject.components.ToArray())
        {
            if (!(c is UnityEngine.MonoBehaviour b) || !b) continue;
            MethodInfo m = Find(b.GetType(), methodName, args);
            if (m == null) continue;
            found = true;
            b.Run(m, args);
        }
        if (!found) Debug.Log("RPC " + methodName + ": no [PunRPC] method for these arguments on " + name);
    }

    static MethodInfo Find(Type type, string methodName, object[] args)
    {
        for (Type t = type; t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), false)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == args.Length && ps.Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
                    return m;
            }
        return null;
    }
}

namespace Photon
{
    /// <summary>A script of a networked object: finds the object's PhotonView.</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

/// <summary>What OnPhotonSerializeView writes to (the owner) or reads from (a copy), in order.</summary>
public class PhotonStream
{
    readonly List<object> data;
    int next;

    internal PhotonStream(bool write, object[] incomingData)
    {
        isWriting = write;
        data = new List<object>(incomingData ?? new object[0]);
    }

    public bool isWriting { get; }
    public bool isReading { get { return !isWriting; } }

    public void SendNext(object obj)
    {
        data.Add(obj);
    }

    public object ReceiveNext()
    {
        return data[next++];
    }

    /// <summary>Writes the value, or overwrites it with the next one read.</summary>
    public void Serialize<T>(ref T value)
    {
        if (isWriting) data.Add(value);
        else value = (T)data[next++];
    }
}

/// <summary>Details of a received message; the game reads none of them.</summary>
public struct PhotonMessageInfo { }
