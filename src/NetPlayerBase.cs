using UnityEngine;

/// <summary>
/// The robot's animation states, each named after its clip. PlayerNetworkMover sends the state to
/// the other players as an int, and their copy of the robot plays its clip (AniPlay).
/// </summary>
public enum AniState
{
    Idle,
    Run,
    Attack01,
    Attack02,
    Attack03,
    DashSpin,
    Dash,
    BoomMount,
    Boom,
    Shoot,
    Special,
    Die
}

/// <summary>
/// The network robot of the battle scenes: the flags, prefabs and positions that NetPlayerData,
/// PlayerNetworkMover and the Net* scripts use, the player's joystick and buttons, and the
/// receiver of PlayerDamage. A button plays its clip; the clip's events (GetWeaponDamage,
/// ShootBullet, AttackBDamageProcess, ...) reach NetPlayerData's damage methods.
/// </summary>
public class NetPlayerBase : Photon.MonoBehaviour
{
    public NetPlayerData netData;
    public AniState aniState;

    public Animation _ani;
    public AudioSource _aSource;
    public AudioClip[] aClips;

    public Transform _attackPos, _shootPos, _bigShottPos;
    // The joystick's direction on the ground; zero while it is let go.
    public Vector3 _moveDir;
    public GameObject[] _bulletPrefabs, robotBooms, hitFxs;
    public GameObject _bigBoomFxPrefab, _bigshootFxPrefab, _bigSpinFxPrefab;
    public GameObject _bigBoomb, _dashFx, _dieFx, _shieldRoot, weaponTrail, optionRobot;

    public float _attackDistance, _bigAttackDistance, _spinDistance;
    // The dash and shield gauge: _coolDownTimer is the part used up, from 0 (full) to _coolDown (empty).
    public float _coolDown, _coolDownTimer;

    public int _comboCounter = -1;

    public bool temp;
    public bool _isSpin, _isRun, _isKnockback, _isDefence, _isClosest, _isOn, _isBoom;
    public bool _isDialog, _isDie, _isBigAttacking;

    void Awake()
    {
        netData = GetComponent<NetPlayerData>();
    }

    void Update()
    {
        if (!photonView.isMine)
            return;
        // The clip shows the dash and shield, the gauge and the weapon trail on every client, and runs the attack's lunge.
        netData.DashFxOnOff();
        netData.WeaponTrailOnOff();
        netData.WeaponTrailAlphaOnOff();
        // The raised shield (_isOn) drains the gauge and drops when it is empty; otherwise the gauge refills.
        _coolDownTimer = Mathf.MoveTowards(_coolDownTimer, _isOn ? _coolDown : 0, Time.deltaTime);
        if (_isOn && _coolDownTimer >= _coolDown)
            DefenceButton();
        // A dash runs the first fifth of the refill; the joystick moves the robot at its speed.
        if (aniState == AniState.Dash && _coolDownTimer > _coolDown * 0.8f)
            KnockBack(netData.netPcurrentSpeed * 3f);
        else if (_moveDir != Vector3.zero && Act(AniState.Run))
        {
            transform.rotation = Quaternion.LookRotation(_moveDir);
            transform.position += _moveDir.normalized * netData.netPcurrentSpeed * Time.deltaTime;
        }
        else if (aniState == AniState.Run)
            Act(AniState.Idle);
    }

    public void AniPlay()
    {
        _ani.CrossFade(aniState.ToString());
    }

    // Plays the act's clip in place of the one before, whose big attack ends with it; refused while in dialog or dead.
    bool Act(AniState state)
    {
        if (_isDie || _isDialog)
            return false;
        _isBigAttacking = false;
        aniState = state;
        AniPlay();
        return true;
    }

    /// <summary>Melee: the combo runs Attack01, Attack02, Attack03 and starts over.</summary>
    public void AttackButton()
    {
        if (Act(AniState.Attack01 + (_comboCounter + 1) % 3))
            _comboCounter = aniState - AniState.Attack01;
    }

    // A big attack: the monsters' bullets pass the robot by.
    bool BigAct(AniState state)
    {
        if (!Act(state))
            return false;
        _isBigAttacking = true;
        return true;
    }

    public void SpinButton()
    {
        BigAct(AniState.DashSpin);
    }

    /// <summary>Needs a full gauge and empties it.</summary>
    public void DashButton()
    {
        if (_coolDownTimer <= 0 && Act(AniState.Dash))
            _coolDownTimer = _coolDown;
    }

    /// <summary>Raises the shield (a hit then takes a tenth) while the gauge lasts, or lowers it.</summary>
    public void DefenceButton()
    {
        bool raise = !_isOn && _coolDownTimer < _coolDown;
        if (Act(raise ? AniState.BoomMount : AniState.Idle))
            _isOn = _isBoom = raise;
    }

    public void ShootButton()
    {
        Act(AniState.Shoot);
    }

    public void BoomButton()
    {
        if (BigAct(AniState.Boom))
            _bigBoomb.SetActive(true);
    }

    /// <summary>The robot's own special; its clip's events differ by robot.</summary>
    public void SpecialButton()
    {
        BigAct(AniState.Special);
    }

    /// <summary>Moves the robot along its facing, backward for a negative power.</summary>
    public void KnockBack(float power)
    {
        transform.Translate(0, 0, power * Time.deltaTime);
    }

    public int RandomNumber()
    {
        return Random.Range(0, 100);
    }

    public void HitFxProcess(Transform pos)
    {
        Instantiate(hitFxs[Random.Range(0, hitFxs.Length)], pos.position, Quaternion.identity);
    }

    /// <summary>A monster's hit in the waiting phase: the raised shield lets a tenth through, else defence lowers it; it comes off the player's health.</summary>
    void PlayerDamage(int damage)
    {
        if (_isDie || !photonView.isMine)
            return;
        if (_isBoom && _isOn)
            damage = (int)(damage * 0.1f);
        else
            damage -= (int)(damage * (netData.netPcurrentDefence * 0.003f));
        PlayerData.Instance.currentHealth -= damage;
        _aSource.PlayOneShot(aClips[1]);
        HitFxProcess(netData.bulletTargetPos);
        _isDie = PlayerData.Instance.currentHealth <= 0;
    }
}
