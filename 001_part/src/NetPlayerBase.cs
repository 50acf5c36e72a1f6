using UnityEngine;

public enum AniState
{
    Idle,
    Run,
    Attack,
    Skill,
    Dash,
    Defence,
    Hit,
    Die
}

/// <summary>
/// The network robot of the battle scenes: the flags, prefabs and positions that NetPlayerData,
/// PlayerNetworkMover and the Net* scripts use, and the receiver of PlayerDamage.
/// </summary>
public class NetPlayerBase : MonoBehaviour
{
    public NetPlayerData netData;
    public AniState aniState;

    public Animation _ani;
    public AudioSource _aSource;
    public AudioClip[] aClips;

    public Transform _attackPos, _shootPos, _bigShottPos;
    public GameObject[] _bulletPrefabs, robotBooms, hitFxs;
    public GameObject _bigBoomFxPrefab, _bigshootFxPrefab, _bigSpinFxPrefab;
    public GameObject _bigBoomb, _dashFx, _dieFx, _shieldRoot, weaponTrail, optionRobot;

    public float _attackDistance, _bigAttackDistance, _spinDistance;
    public float _coolDown, _coolDownTimer;

    public int _comboCounter = -1;

    public bool temp;
    public bool _isSpin, _isRun, _isKnockback, _isDefence, _isClosest, _isOn, _isBoom;
    public bool _isDialog, _isDie, _isBigAttacking;

    public void AniPlay()
    {
    }

    public void KnockBack(float power)
    {
    }

    public int RandomNumber()
    {
        return Random.Range(0, 100);
    }

    public void HitFxProcess(Transform pos)
    {
    }

    void PlayerDamage(int damage)
    {
    }
}
