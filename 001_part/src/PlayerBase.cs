using UnityEngine;

/// <summary>
/// The player's robot in town and field (on the "Player"-tagged object): its action flags and
/// distances, and the receiver of the PlayerDamage message that enemies, traps and bullets send.
/// </summary>
public class PlayerBase : MonoBehaviour
{
    public Animation _ani;

    public float _attackDistance, _bigAttackDistance, _spinDistance;
    public float _playerSpeed;
    public float _coolDownTimer;

    public int _comboCounter = -1;
    public int _buttonNum = -1;

    public bool _isSpin, _isRun, _isAttack, _isKnockback, _isDefence, _isShoot, _isClosest, _isDash, _isOn, _isBoom;
    public bool _isAttackB, _isAttackS, _isAttackSpin, _isHit, _isDialog, _isDie, _isBigAttacking, _isZoomInOut;

    void PlayerDamage(int damage)
    {
    }
}
