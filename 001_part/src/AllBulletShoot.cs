using UnityEngine;

/// <summary>
/// The cannon soldier's bullet.
/// </summary>
public class AllBulletShoot : MonoBehaviour
{
    public int mLevel = 1;
    public int attackPerDivi = 10;
}
