using UnityEngine;

/// <summary>
/// The player's robot in town and field (on the "Player"-tagged object): its action flags and
/// distances, its acts as its network twin (NetPlayerBase, NetPlayerData) has them, and the
/// receiver of the PlayerDamage message that enemies, traps and bullets send. A button plays its
/// act's clip; the clip's events (GetWeaponDamage, ShootBullet, AttackBDamageProcess, ...) reach
/// the monsters and spend the loadout, with the equipment they need. No act while in a dialog or dead.
/// </summary>
public class PlayerBase : MonoBehaviour
{
    public Animation _ani;

    public Transform _attackPos, _shootPos, _bigShottPos;
    public GameObject _bulletPrefab, _bigBoomFxPrefab, _bigshootFxPrefab, _bigSpinFxPrefab;
    public GameObject _dashFx, _dieFx, _shieldRoot, optionRobot;
    // The robot's own special: what its Special clip's events fire.
    public GameObject[] robotBooms;

    // The joystick's direction on the ground; zero while it is let go.
    public Vector3 _moveDir;

    // Reach of the melee, the big attacks and the spin; bosses widen them near themselves.
    public float _attackDistance = 2.5f, _bigAttackDistance = 5f, _spinDistance = 3f;
    public float _playerSpeed;
    // The dash and shield gauge: _coolDownTimer is the part used up, 1 (empty) down to 0 (full),
    // refilled in _coolDown seconds.
    public float _coolDown = 3f, _coolDownTimer;

    public int _comboCounter = -1;
    public int _buttonNum = -1;

    // _isBoom and _isOn: the shield is up. _isDefence: the defence quest runs, and acts spend nothing.
    public bool _isSpin, _isRun, _isAttack, _isKnockback, _isDefence, _isShoot, _isClosest, _isDash, _isOn, _isBoom;
    public bool _isAttackB, _isAttackS, _isAttackSpin, _isHit, _isDialog, _isDie, _isBigAttacking, _isZoomInOut;

    CharacterController _cc;

    void Awake()
    {
        _cc = GetComponent<CharacterController>();
    }

    void Update()
    {
        // The raised shield drains the gauge and drops when it is empty; otherwise the gauge
        // refills. A dash lasts the first fifth of the refill.
        _coolDownTimer = Mathf.MoveTowards(_coolDownTimer, _isOn ? 1f : 0f, Time.deltaTime / _coolDown);
        if (_isOn && _coolDownTimer >= 1f)
            Shield(false);
        if (_isDash && _coolDownTimer < 0.8f)
        {
            _isDash = false;
            _dashFx.SetActive(false);
        }
        // A big attack lasts while the camera is zoomed in: its effect's ZoomOnOff ends both.
        if (!_isZoomInOut)
            _isBigAttacking = false;
        if (_isDialog || _isDie)
            return;

        _playerSpeed = _moveDir == Vector3.zero ? 0 : CharacterPanel.Instance.currentSpeed;
        if (_isDash)
        {
            _cc.Move(transform.forward * CharacterPanel.Instance.currentSpeed * 3f * Time.deltaTime);
        }
        else if (_playerSpeed > 0)
        {
            if (!_isRun)
                Act("Run");
            transform.rotation = Quaternion.LookRotation(_moveDir);
            _cc.Move(_moveDir.normalized * _playerSpeed * Time.deltaTime);
        }
        else if (_isRun)
        {
            _ani.Play("Idle");
        }
        _isRun = _playerSpeed > 0 && !_isDash;
    }

    // Plays the act's clip in place of the one before, whose flags end with it.
    bool Act(string clip)
    {
        if (_isDialog || _isDie)
            return false;
        _isAttack = _isShoot = _isSpin = _isAttackB = _isAttackS = _isAttackSpin = _isBigAttacking = false;
        _ani.Play(clip, PlayMode.StopAll);
        return true;
    }

    // A big attack: bullets pass the robot by and the camera zooms in.
    bool BigAct(string clip)
    {
        if (!Act(clip))
            return false;
        _isBigAttacking = _isZoomInOut = true;
        return true;
    }

    /// <summary>Melee: Attack01, Attack02, Attack03 while the combo runs, then over again.</summary>
    public void AttackButton()
    {
        int combo = _isAttack ? (_comboCounter + 1) % 3 : 0;
        if (Act("Attack0" + (combo + 1)))
        {
            _comboCounter = combo;
            _isAttack = true;
        }
    }

    public void ShootButton()
    {
        _isShoot = Act("Shoot");
    }

    public void BoomButton()
    {
        _isAttackB = BigAct("Boom");
    }

    public void SpinButton()
    {
        _isAttackSpin = BigAct("DashSpin");
    }

    public void SpecialButton()
    {
        _isAttackS = BigAct("Special");
    }

    /// <summary>Needs a full gauge and empties it.</summary>
    public void DashButton()
    {
        if (_coolDownTimer <= 0 && Act("Dash"))
        {
            _isDash = true;
            _coolDownTimer = 1f;
            _dashFx.SetActive(true);
        }
    }

    /// <summary>Raises the shield while the gauge lasts, or lowers it.</summary>
    public void DefenceButton()
    {
        bool raise = !_isOn && _coolDownTimer < 1f;
        if (Act(raise ? "BoomMount" : "Idle"))
            Shield(raise);
    }

    void Shield(bool raise)
    {
        _isOn = _isBoom = raise;
        _shieldRoot.SetActive(raise);
    }

    /// <summary>
    /// Attack01-03's event: every monster within reach takes the weapon's damage, a stun by the
    /// stun chance (else a slow when the weapon has a skill) and three times the damage on a
    /// critical; the combo's third hit throws it up.
    /// </summary>
    public void GetWeaponDamage()
    {
        foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
        {
            if (Vector3.Distance(_attackPos.position, monster.transform.position) >= _attackDistance)
                continue;
            int damage = WeaponBaseDamageAmount();
            if (CharacterPanel.Instance.currentSturn >= RandomNumber())
                monster.SendMessage("SturnProcess");
            else if (CharacterPanel.Instance.currentIsSkill > 0)
                monster.SendMessage("SpeedDown");
            if (RandomNumber() <= CharacterPanel.Instance.optionCritical + PlayerData.Instance.baseCritical)
            {
                monster.SendMessage("CriticalProcess");
                damage *= 3;
            }
            monster.SendMessage(_comboCounter == 2 ? "EnemyUpperDamage" : "EnemyDamage", damage);
        }
    }

    /// <summary>Shoot's event: a bullet of the loadout flies from the cannon.</summary>
    public void ShootBullet()
    {
        if (Spend(0, 1, false))
            Instantiate(_bulletPrefab, _shootPos.position, _shootPos.rotation);
    }

    /// <summary>Boom's event: two bombs of the loadout blow up before the robot.</summary>
    public void AttackBDamageProcess()
    {
        if (!Spend(2, 0))
            return;
        Instantiate(_bigBoomFxPrefab, _attackPos.position, _attackPos.rotation);
        SpecialDamage(_bigAttackDistance, 3f);
    }

    /// <summary>The big shot (the first robot's special): two bullets at once.</summary>
    public void AttackSDamageProcess()
    {
        if (!Spend(0, 2))
            return;
        Instantiate(_bigshootFxPrefab, _bigShottPos.position, _bigShottPos.rotation);
        SpecialDamage(_bigAttackDistance, 2.5f);
    }

    /// <summary>DashSpin's event: a bomb and a bullet for the spin around the robot.</summary>
    public void AttackSpinDamageProcess()
    {
        if (!Spend(1, 1))
            return;
        Instantiate(_bigSpinFxPrefab, transform.position, transform.rotation);
        SpecialDamage(_spinDistance, 2f);
        _isSpin = true;
    }

    // The speed robot's special: its bullet storm for three bombs, its helper robot for five
    // bullets (one at a time).
    void EnemySightProcessAttackSpeedBigBoomb()
    {
        if (Spend(3, 0))
            Instantiate(robotBooms[0], _bigShottPos.position, _bigShottPos.rotation);
    }

    void EnemySightProcessAttackSpeedOptionSpawn()
    {
        if (optionRobot == null && Spend(0, 5))
            optionRobot = Instantiate(robotBooms[1], transform.position, transform.rotation) as GameObject;
    }

    // The heavy robot's special: a homing missile for a bomb.
    void EnemySightProcessAttackHeavyBigBoomb()
    {
        if (Spend(1, 0))
            Instantiate(robotBooms[0], _bigShottPos.position, _bigShottPos.rotation);
    }

    void SpecialDamage(float distance, float times)
    {
        foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
            if (Vector3.Distance(_attackPos.position, monster.transform.position) < distance)
                monster.SendMessage("EnemySpecialDamage", (int)(WeaponBaseDamageAmount() * times));
    }

    // Takes the act's bombs and bullets from the loadout; refused, as by the network twin, when it
    // holds fewer, when no cannon gives its option attack, or (but for the shot) no weapon.
    bool Spend(int booms, int bullets, bool weapon = true)
    {
        PlayerData p = PlayerData.Instance;
        if (p.currentBoomEx < booms || p.currentBulletEx < bullets)
            return false;
        if (CharacterPanel.Instance.OptionLongMinAttack <= 0 || weapon && CharacterPanel.Instance.OptionMinAttack <= 0)
            return false;
        if (!_isDefence)
        {
            p.currentBoomEx -= booms;
            p.currentBulletEx -= bullets;
        }
        return true;
    }

    int WeaponBaseDamageAmount()
    {
        int attack = PlayerData.Instance.totalAttack + (int)(PlayerData.Instance.totalAttack * CharacterPanel.Instance.optionAttack * 0.01f);
        return attack + Random.Range(CharacterPanel.Instance.OptionMinAttack, CharacterPanel.Instance.OptionMaxAttack + 1);
    }

    int RandomNumber()
    {
        return Random.Range(0, 100);
    }

    /// <summary>
    /// A hit: the raised shield lets a tenth through, else each defence point takes 0.3 percent
    /// off. At 0 health the robot dies, once, and the die window opens.
    /// </summary>
    void PlayerDamage(int damage)
    {
        if (_isDie)
            return;
        if (_isBoom && _isOn)
            damage = (int)(damage * 0.1f);
        else
            damage -= (int)(damage * CharacterPanel.Instance.currentDefence * 0.003f);
        PlayerData.Instance.currentHealth -= damage;
        PlayerStatusUIView pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        if (PlayerData.Instance.currentHealth <= 0)
        {
            PlayerData.Instance.currentHealth = 0;
            _isDie = true;
            _ani.Play("Die", PlayMode.StopAll);
            _dieFx.SetActive(true);
            pView.transform.FindChild("DieWindow_Root").gameObject.SetActive(true);
        }
        pView.StatusUiView();
    }
}
