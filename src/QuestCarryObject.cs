using UnityEngine;

/// <summary>
/// Carry quest giver. It spawns the carry objects once the quest starts and reopens its dialog as
/// an answer when the quest count is reached.
/// </summary>
public class QuestCarryObject : MonoBehaviour {

	public GameObject CarryObject;
	public Transform[] objectPos;

	private PlayerBase pBase;

	public GameObject arriveArea;

	public bool isCarryObject;
	private bool isSpawned;

	void Awake()
	{

	}

	void Start () 
	{
		pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBase> ();
		PlayerPushSetting ();
	}

	void Update () 
	{
		// isSpawned makes the spawn happen once, even though isCarryObject stays true.
		if (isCarryObject && !isSpawned) {
			isSpawned = true;
			arriveArea.SetActive (true);
			for (int i = 0; i < objectPos.Length; i++) {
				Instantiate (CarryObject, objectPos [i].transform.position, objectPos [i].transform.rotation);
			}
		}
		// isAnswer is set here, so the answer dialog opens once when the count reaches the target.
		if (PlayerData.Instance.questCount == DataManager.Instance.eData.QuestData [PlayerData.Instance.questLevel].questCount && !transform.GetComponent<QuestFSM>().isAnswer) {
			transform.GetComponent<QuestFSM>().isQuestion = false;
			transform.GetComponent<QuestFSM>().isAnswer = true;
			transform.GetComponent<QuestFSM>().DialogStart ();
		}
	}

	private void PlayerPushSetting()
	{
		// The player gets the push component and a gravity-free Rigidbody at Start, before the
		// quest is accepted.
		pBase.gameObject.AddComponent <QuestPushObject> ();
		pBase.gameObject.AddComponent <Rigidbody> ();
		pBase.GetComponent<Rigidbody> ().useGravity = false;
	}
}
