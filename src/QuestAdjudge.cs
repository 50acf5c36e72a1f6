/*
 * Runs the quest dialog window for whichever NPC is tagged QuestNpc. DialogWindowView finds that
 * NPC and caches its QuestFSM and ResultItemProcess. It then sets the portrait and name from the
 * FSM's ID and shows the answer or question button. The button handlers close the window, clear
 * the player's _isDialog flag and bring back the joystick. AnswerButton ends the quest through
 * QuestEndFx and QuestCheckProcess, and QuestionButton starts the quest types flagged on the FSM.
 * Both read the cached qFsm, so DialogWindowView must have found an NPC first.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestAdjudge : MonoBehaviour {

	public GameObject joystick;
	public GameObject dialogWindow;
	public GameObject answerButton;
	public GameObject questionButton;
	public GameObject defenceButton;
	public GameObject normalFinishButton;
	public GameObject questEndFxPrefab;
	public Sprite[] characterImages;
	public Image characterImage;
	public Text characterName;
	public Text questDialog;
	public Text[] buttontext;

	/// <summary>
	/// Assigned only in DialogWindowView, so these stay null until a QuestNpc-tagged object has
	/// been found.
	/// </summary>
	private QuestFSM 		qFsm;
	private ResultItemProcess rProcess;
	private PlayerBase 		pBase;

	public bool isDefenceStart;

	void Start () 
	{
		pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBase> ();
		//값 초기화
		dialogWindow.SetActive (false);
		answerButton.SetActive (false);
		questionButton.SetActive (false);
		defenceButton.SetActive (false);
		normalFinishButton.SetActive (false);

		// Button labels 2 and 3 are set once here, while labels 0 and 1 are set each time
		// DialogWindowView runs.
		buttontext [2].text = MultiLanguage (34);
		buttontext [3].text = MultiLanguage (36);
	}
	
	public void DialogWindowView()
	{
		// With no tagged NPC nothing is updated, and the window keeps whatever contents it last
		// had.
		if (GameObject.FindGameObjectWithTag ("QuestNpc") != null)
		{
			qFsm = GameObject.FindGameObjectWithTag ("QuestNpc").GetComponentInChildren<QuestFSM> ();
			rProcess = GameObject.FindGameObjectWithTag ("QuestNpc").GetComponentInChildren<ResultItemProcess> ();

			// The ID checks are separate ifs; an ID matching none of them leaves the previous
			// portrait and name showing.
			if (qFsm.ID == "마이클") {
				characterImage.sprite = characterImages [0];
				characterName.text = MultiLanguage (215);
			}
			if (qFsm.ID == "엘리자베스") {
				characterImage.sprite = characterImages [8];
				characterName.text = MultiLanguage (110);
			}
			if (qFsm.ID == "토마스") {
				characterImage.sprite = characterImages [4];
				characterName.text = MultiLanguage (108);
			}
			if (qFsm.ID == "멜리사") {
				characterImage.sprite = characterImages [2];
				characterName.text = MultiLanguage (213);
			}
			if (qFsm.ID == "찰스") {
				characterImage.sprite = characterImages [1];
				characterName.text = MultiLanguage (113);
			}

			// If both flags are true, both buttons appear and questDialog ends with the question
			// text, because that assignment runs last.
			if(qFsm.isAnswer){
				buttontext [0].text = MultiLanguage (223);
				answerButton.SetActive (true);
				questDialog.text = qFsm.answerText;
			}
			if(qFsm.isQuestion){
				buttontext [1].text = MultiLanguage (322);
				questionButton.SetActive (true);
				questDialog.text = qFsm.questionText;
			}	
		}
	}

	public void AnswerButton()
	{
		pBase._isDialog = false;
		answerButton.SetActive (false);
		questionButton.SetActive (false);
		dialogWindow.SetActive (false);
		joystick.SetActive (true);
		// QuestEndFx reads qFsm, so the NPC is removed before the result check runs on the cached
		// rProcess.
		QuestEndFx ();
		if(rProcess != null)
		{
			rProcess.QuestCheckProcess ();
		}
	}


	public void NormalFinishButton()
	{
		// Removes one Defence-tagged object if there is one, then clears both player flags so
		// defence mode ends along with the dialog.
		if (GameObject.FindGameObjectWithTag ("Defence") != null)
		{
			Destroy (GameObject.FindGameObjectWithTag ("Defence").gameObject);
		}

		pBase._isDialog = false;
		pBase._isDefence = false;
		answerButton.SetActive (false);
		questionButton.SetActive (false);
		dialogWindow.SetActive (false);
		joystick.SetActive (true);

	}

	public void QuestionButton()
	{
		pBase._isDialog = false;
		answerButton.SetActive (false);
		questionButton.SetActive (false);
		dialogWindow.SetActive (false);
		joystick.SetActive (true);

		// Each flag is tested on its own, so one press can start more than one quest type.
		if(qFsm.isSearch) 
		{
			QuestTypeSearch ();
		}
		
		if(qFsm.isProtect)
		{
			QuestTypeProtect ();
		}

		if(qFsm.isCarry)
		{
			QuestTypeCarry ();
		}

		if(qFsm.isEscort)
		{
			QuestTypeEscot ();
		}
	}

	public void QuestXButton()
	{
		// Returns early while the quest count equals the target in QuestData for the current
		// questLevel, or while the NPC is in its answer state, so the window stays open for
		// AnswerButton.
		if (PlayerData.Instance.questCount == DataManager.Instance.eData.QuestData [PlayerData.Instance.questLevel].questCount) {return;}

		if(qFsm != null && qFsm.isAnswer){return;}

		pBase._isDialog = false;
		answerButton.SetActive (false);
		questionButton.SetActive (false);
		dialogWindow.SetActive (false);
		joystick.SetActive (true);

	}

	/// <summary>
	/// Only raises the flags; other code reads the public isDefenceStart.
	/// </summary>
	public void defanceButton()
	{
		pBase._isDefence = true;
		isDefenceStart = true;
	}

	public void QuestEndFx()
	{
		// Taken out of play at once, so the NPC's own Update cannot reopen the answer dialog
		// before the Destroy takes effect at the end of the frame.
		qFsm.transform.parent.gameObject.SetActive (false);
		Destroy(qFsm.transform.parent.gameObject);
		Instantiate (questEndFxPrefab, qFsm.transform.position, qFsm.transform.rotation);
	}

	private void QuestTypeSearch()
	{
		qFsm.isSearchaer = true;
		qFsm.questMark.SetActive (false);
	}
	/// <summary>
	/// Protect and Escort both switch on QuestSpawnMonster and differ only in restTime (0 against
	/// 6) and Escort also clearing isStand; every type hides the quest mark.
	/// </summary>
	private void QuestTypeProtect()
	{
		qFsm.GetComponent<QuestSpawnMonster> ().isSpawn = true;
		qFsm.GetComponent<SphereCollider> ().enabled = false;
		qFsm.questMark.SetActive (false);
		qFsm.isDialog = false;
		qFsm.restTime = 0;

	}
	private void QuestTypeCarry()
	{
		qFsm.GetComponent<QuestCarryObject> ().isCarryObject = true;
		qFsm.GetComponent<SphereCollider> ().enabled = false;
		qFsm.questMark.SetActive (false);
		qFsm.isDialog = false;
		qFsm.restTime = 0;
	}
	private void QuestTypeEscot()
	{
		qFsm.GetComponent<QuestSpawnMonster> ().isSpawn = true;
		qFsm.GetComponent<SphereCollider> ().enabled = false;
		qFsm.questMark.SetActive (false);
		qFsm.isDialog = false;
		qFsm.restTime = 6;
		qFsm.isStand = false;
	}

	/// <summary>
	/// Korean picks korLanguage, Japanese picks jarLanguage, and any other system language falls
	/// back to engLanguage; num indexes LanguageData directly.
	/// </summary>
	public string MultiLanguage(int num)
	{
		//언어값 초기화
		string str = string.Empty;

		if(Application.systemLanguage == SystemLanguage.Korean)
		{
			str = DataManager.Instance.eData.LanguageData[num].korLanguage;
		} 
		else if (Application.systemLanguage == SystemLanguage.Japanese) 
		{
			str = DataManager.Instance.eData.LanguageData[num].jarLanguage;
		} 
		else 
		{
			str = DataManager.Instance.eData.LanguageData[num].engLanguage;
		}
		return str;
	}
}
