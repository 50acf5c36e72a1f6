using UnityEngine;

/// <summary>
/// The speed robot's option drone in the battle scenes.
/// </summary>
public class NetSpeedOpteon : MonoBehaviour
{
    public int misileId;
    public int misileDamage;
}
