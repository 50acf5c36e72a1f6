/*
 * Turret that fires a bullet prefab every _maxTime seconds toward the BulletTarget object, once
 * that target has come within _startDistance and while it stays within _attackDistance.
 */
using UnityEngine;

public class QuestMachineShoot : MonoBehaviour
{
    public int mLevel;
    public int attackPerDivi;

    public GameObject _bulletPrab;
    public Transform _bulletPos;

    public float _attackDistance;
    public float _startDistance;
    public float _maxTime;

    Transform _targetPos;

    float _distance;
    float _coolTime;

    bool isStart;

    void Start()
    {
        _targetPos = GameObject.FindGameObjectWithTag("BulletTarget").transform;
        // The level is always three above the player's, whatever was set in the inspector.
        mLevel = PlayerData.Instance.playerLevel + 3;
    }

    void Update()
    {
        _distance = Vector3.Distance(_targetPos.position, transform.position);

        if (_distance < _startDistance)
        {
            // isStart is never cleared, so once activated the turret keeps firing whenever the
            // target returns within attack range.
            isStart = true;
        }

        if (_distance < _attackDistance && _coolTime <= 0 && isStart == true)
        {
            isStart = true;
            _coolTime = _maxTime;
            Instantiate(_bulletPrab, _bulletPos.transform.position, _bulletPos.transform.rotation);
        }

        _coolTime -= Time.deltaTime;
    }
}
