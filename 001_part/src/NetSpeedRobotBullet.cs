using UnityEngine;

/// <summary>
/// The speed robot's bullet in the battle scenes.
/// </summary>
public class NetSpeedRobotBullet : MonoBehaviour
{
    public int myId;
    public int damage;
}
