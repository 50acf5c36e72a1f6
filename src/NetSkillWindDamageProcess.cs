using UnityEngine;

public class NetSkillWindDamageProcess : MonoBehaviour
{
	// 미사일 스피드 정보 저장
	public float moveSpeed = 25f;
	private int damage;

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		// Moves along its own forward axis at moveSpeed units per second, regardless of frame
		// rate.
		transform.Translate(0, 0, moveSpeed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player")
		{
			// Damage is read from the struck player's WeaponBaseDamageAmount, not from a value
			// stored on the projectile.
			damage = other.GetComponent<NetPlayerData>().WeaponBaseDamageAmount();
			other.GetComponent<NetPlayerData>().ApplyDamage(damage);
		}
	}
}
