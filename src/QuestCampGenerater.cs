/*
 * Builds a camp on Start from optional prefabs at its spawn points: a wall, camp pieces and, if
 * isTrap is set, a random trap at each trap point. It then places a random monster at each monster
 * point. Each monster is configured by SendMessage with a level near the player's and the attack,
 * health and experience settings from this component.
 */
using UnityEngine;

public class QuestCampGenerater : MonoBehaviour {

	public int attackDivi;
	public int healthMulti;
	public int expPer;
	public Transform campWallPos;
	public Transform[] campPos;
	public Transform[] monsterPos;
	public Transform[] trapPos;

	public GameObject campWallPrap;
	public GameObject campPrap;
	public GameObject[] monsterPraps;
	public GameObject[] trapPraps;

	public bool isTrap;
	
	void Start ()
	{
		ObjectGeneration ();
	}

	private void ObjectGeneration()
	{
		if (campWallPrap != null) {
			Instantiate (campWallPrap,campWallPos.position,campWallPos.rotation);
		}

		if (campPrap != null) {
			for (int i = 0; i < campPos.Length; i++) {
				Instantiate (campPrap, campPos [i].transform.position, campPos [i].transform.rotation);
			}
		}

		if (isTrap) {
			for (int i = 0; i < trapPos.Length; i++) {
				int k = Random.Range (0, trapPraps.Length);
				Instantiate (trapPraps[k], trapPos [i].transform.position, trapPos [i].transform.rotation);
			}
		}

		if (monsterPraps != null) {
			for (int i = 0; i < monsterPos.Length; i++) {
				int k = Random.Range (0, monsterPraps.Length);
				GameObject monster = Instantiate (monsterPraps[k] , monsterPos [i].transform.position, monsterPos [i].transform.rotation) as GameObject;
				// Random.Range with ints excludes its maximum. Player level 10 gives 13, so
				// monsters get levels 10 to 12; from player level 57 the cap of 61 limits levels
				// to at most 60.
				int monsterLevel = PlayerData.Instance.playerLevel + 3;
				if(monsterLevel >= 60)
				{
					monsterLevel = 61;
				}
				monster.SendMessage ("LevelSelect", Random.Range(PlayerData.Instance.playerLevel, monsterLevel));
				monster.SendMessage ("AttackSelect", attackDivi);
				monster.SendMessage ("HealthSelect", healthMulti);
				monster.SendMessage ("ExpSelect", expPer);
			}
		}
	}
}
