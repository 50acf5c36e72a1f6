/*
 * Quest castle enemy whose health comes from the MonsterData row for the player's level plus two,
 * capped at 60. While the player stands in its trigger, it spawns a monster under root every
 * maxTime seconds as long as both castle and player are alive. Four damage entry points cut the
 * damage by a random defence percentage, lower health and show floating text. At zero health it
 * spawns a death effect, reports to ResultItemProcess and destroys root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestCastleProcess : MonoBehaviour 
{
	public int mLevel = 1;
	public int healthPerMulti = 5;
	public int attackPerDivi = 10;
	public int attackDivi;
	public int healthMulti;
	public GameObject root;
	public GameObject cbtPrefab;
	public GameObject dieFxPrefab;
	public int health;
	public int maxHealth;
	public float maxTime;
	public Image healthBar;
	public Transform[] spawnPos;
	public GameObject monsterTypeA;
	public GameObject monsterTypeB;

	private float coolTime;
	private PlayerBase _pBase;
	private GameObject monster;
	
	public bool isCritical;
	private bool isBigAttack;
	public bool isSpawn;

	void Awake()
	{
		_pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBase> ();
	}

	void Start () 
	{
		EnemyHpProcess ();
	}

	void Update () 
	{
		if (isSpawn)
		{
			// coolTime starts at 0, so the first spawn comes on the first frame the player is
			// inside; the timer only counts down while isSpawn is true.
			if(coolTime <= 0)
			{
				coolTime = maxTime;
				if(health > 0 && PlayerData.Instance.currentHealth > 0)
				{
					StartCoroutine (MonsterSpawn ());
				}
			}
			coolTime -= Time.deltaTime;
		}

		if (health <= 0) 
		{
			EnemyDie ();
		}
	}

	IEnumerator MonsterSpawn()
	{
		// The int range gives 0 to 3: indices 0 and 1 spawn type A and indices 2 and 3 spawn type
		// B, so spawnPos needs at least four entries.
		int spawnIndex = UnityEngine.Random.Range (0, 4);
		yield return new WaitForSeconds (0.1f);
		if(spawnIndex < 2)
		{
			monster = Instantiate (monsterTypeA, spawnPos [spawnIndex].transform.position, spawnPos [spawnIndex].transform.rotation) as GameObject;
			monster.transform.parent = root.transform;
			// Spawned monsters take the player's own level, unlike the castle, which uses the
			// player's level plus two.
			monster.SendMessage ("LevelSelect", PlayerData.Instance.playerLevel);
			monster.SendMessage ("AttackSelect", attackDivi);
			monster.SendMessage ("HealthSelect", healthMulti);
		}
		if (spawnIndex >= 2) 
		{
			monster = Instantiate (monsterTypeB, spawnPos [spawnIndex].transform.position, spawnPos [spawnIndex].transform.rotation) as GameObject;
			monster.transform.parent = root.transform;
			monster.SendMessage ("LevelSelect", PlayerData.Instance.playerLevel);
			monster.SendMessage ("AttackSelect", attackDivi);
			monster.SendMessage ("HealthSelect", healthMulti);
		}
	}

	/// <summary>
	/// Only changes the level used for the defence roll; maxHealth, computed in Start, is not
	/// recalculated.
	/// </summary>
	public void LevelSelect(int level)
	{
		mLevel = level;
	}

	public void CriticalProcess()
	{
		isCritical = true;
	}

	public void SturnProcess()
	{
		
	}

	public void SpeedDown()
	{

	}
	
	public void EnemyDamage(int damage)
	{
		// The defence is up to half of mLevel, in percent. At mLevel 20, a roll of 7.5 turns 100
		// damage into 100 - (int)7.5 = 93.
		float defencePer = UnityEngine.Random.Range(0.0f, mLevel * 0.5f);
		damage -= (int)(damage * defencePer * 0.01f);
		
		health = health - damage;
		healthBar.fillAmount = (float)health/ (float)maxHealth;
		EnemyHudView (damage);
	}

	public void EnemyUpperDamage(int damage)
	{
		float defencePer = UnityEngine.Random.Range(0.0f, mLevel * 0.5f);
		damage -= (int)(damage * defencePer * 0.01f);

		health = health - damage;
		healthBar.fillAmount = (float)health/ (float)maxHealth;
		EnemyHudView (damage);
	}

	public void EnemyBulletDamage(int damage)
	{
		float defencePer = UnityEngine.Random.Range(0.0f, mLevel * 0.5f);
		damage -= (int)(damage * defencePer * 0.01f);

		health = health - damage;
		healthBar.fillAmount = (float)health/ (float)maxHealth;
		EnemyHudView (damage);
	}

	public void EnemySpecialDamage(int damage)
	{
		float defencePer = UnityEngine.Random.Range(0.0f, mLevel * 0.5f);
		damage -= (int)(damage * defencePer * 0.01f);
		// Marks an extra floating text only when the player is not spin attacking; EnemyHudView
		// clears the mark.
		if (!_pBase._isAttackSpin) 
		{
			isBigAttack = true;
		}
		health = health - damage;
		healthBar.fillAmount = (float)health/ (float)maxHealth;
		EnemyHudView (damage);
	}

	private void EnemyHudView(int damage)
	{
		healthBar.fillAmount = (float)health / (float)maxHealth;
		// isCritical is set beforehand by CriticalProcess and cleared after one hit. A big attack
		// adds a second text on top of the normal or critical one.
		if (!isCritical) 
		{
			InitCBT (damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Hit");
		}
		if (isCritical) 
		{
			InitCBT ("치명" + damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Crit");
		}
		if (isBigAttack) 
		{
			InitCBT ("추가" + damage.ToString ()).GetComponent<Animator> ().SetTrigger ("Crit");
		}

		isCritical = false;
		isBigAttack = false;
	}

	private GameObject InitCBT(string text)
	{
		var cbt = GameObject.Instantiate<GameObject>(cbtPrefab);
		var rect = cbt.GetComponent<RectTransform>();
		cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
		rect.transform.localPosition = cbtPrefab.transform.localPosition;
		rect.transform.localScale = cbtPrefab.transform.localScale;
		rect.transform.localRotation = cbtPrefab.transform.localRotation;
		
		cbt.GetComponent<Text>().text = text;
		// Returned so the caller can fire the Hit or Crit trigger; the text is removed after 0.8
		// seconds.
		GameObject.Destroy(cbt.gameObject, 0.8f);

		return cbt;
	}
	
	public void EnemyDie()
	{
		Instantiate (dieFxPrefab, transform.position, Quaternion.identity);
		transform.GetComponent<ResultItemProcess> ().QuestCheckProcess ();
		// Destroying root also removes the monsters MonsterSpawn parented to it.
		Destroy (root);
	}

	private void EnemyHpProcess()
	{
		mLevel = PlayerData.Instance.playerLevel + 2;
		if(mLevel >= 60)
		{
			mLevel = 60;
		}
		// The row is mLevel - 1. A player at level 30 gives mLevel 32, so maxHealth is
		// monsterBaseHp of row 31 × 32 × healthPerMulti.
		maxHealth = DataManager.Instance.eData.MonsterData[mLevel - 1].monsterBaseHp * mLevel * healthPerMulti;
		health = maxHealth;
	}

	/// <summary>
	/// Spawning runs only while a Player-tagged collider is inside the trigger and pauses when it
	/// leaves.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			isSpawn = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player") 
		{
			isSpawn = false;
		}
	}
}
