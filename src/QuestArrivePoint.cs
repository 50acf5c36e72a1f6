/*
 * When the QuestNpc-tagged object enters this trigger, it re-enables the teleport collider, stops
 * monster spawning and switches the NPC to its answer dialog.
 */
using UnityEngine;

public class QuestArrivePoint : MonoBehaviour {

	private SphereCollider teleportCollider;

	public QuestFSM qFsm;
	public QuestSpawnMonster qSpawnMonster;

	void Start () 
	{
		teleportCollider = GameObject.Find ("TelePortBaseRoot").GetComponent<SphereCollider> ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "QuestNpc") {
			teleportCollider.enabled = true;
			qSpawnMonster.isSpawn = false;
			qFsm.isQuestion = false;
			qFsm.isAnswer = true;
			qFsm.DialogStart ();
		}
	}
}
