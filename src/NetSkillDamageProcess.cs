/*
 * Deals one delayed burst of skill damage. Start schedules SkillDamage once after _attackTime. It
 * hits every Player-tagged object whose ownerId differs from this one's and that is closer than
 * _attackDistance.
 */
using UnityEngine;

public class NetSkillDamageProcess : MonoBehaviour
{
	public int ownerId;
	public int damage;

	public float _attackTime = 0.1f;
	public float _attackDistance = 2f;
	public float _attackPer = 1f;

	private bool isAttack;

	public bool isThuder;
	public bool isWater;
	public bool isFire;
	public bool isEarth;
	public bool isIce;

	// Start is called before the first frame update
	void Start()
	{
		Invoke("SkillDamage", _attackTime);
	}

	void SkillDamage()
    {
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

		foreach (GameObject player in players)
		{
			NetPlayerData playerData = player.GetComponent<NetPlayerData>();
			if (playerData.ownerId != ownerId)
			{
				Transform target = player.transform;
				float _distance = Vector3.Distance(transform.position, target.transform.position);

				// Each element flag that is set applies damage separately, so with isFire and
				// isIce both true and damage 10 a target loses 20. Thunder differs: isAttack is
				// never cleared, so only the first target found in range takes its hit.
				if (_distance < _attackDistance)
                {
					if (isFire)
					{
						target.GetComponent<NetPlayerData>().ApplyDamage(damage);
					}
					if (isWater)
					{
						target.GetComponent<NetPlayerData>().ApplyDamage(damage);
					}
					if (isThuder)
					{
						if (!isAttack)
						{
							target.GetComponent<NetPlayerData>().ApplyDamage(damage);
							isAttack = true;
						}
					}
					if (isEarth)
					{
						target.GetComponent<NetPlayerData>().ApplyDamage(damage);
					}
					if (isIce)
					{
						target.GetComponent<NetPlayerData>().ApplyDamage(damage);
					}
				}
            }
		}
	}
}
