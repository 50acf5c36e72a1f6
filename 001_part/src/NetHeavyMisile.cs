using UnityEngine;

/// <summary>
/// The heavy robot's missile in the battle scenes.
/// </summary>
public class NetHeavyMisile : MonoBehaviour
{
    public int myId;
    public int damage;
}
