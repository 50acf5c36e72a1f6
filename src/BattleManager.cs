/*
 * Runs the two-player network battle scene. On load it spawns the local robot through Photon at
 * one of two spawn points, picked by how many players are in the room, and sets the music and UI
 * for that role. The first player waits behind a standby window with the battle board hidden. When
 * the second player is present, the single-player state window, monster counter and monster
 * manager are hidden and the board is shown: the second player does this at load, the first when
 * the second joins. When the opponent disconnects, this client leaves the room, and the left-room
 * callback loads the lobby scene.
 */
using Photon;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattleManager : Photon.MonoBehaviour{


	public GameObject stateWindow; // It is STATE WINDOW UI
	public GameObject standbyWindow; // It is Stand by window
	public GameObject monsterCountWindow; // the count board
	public GameObject monsterManager; // monster manager

	/// <summary>
	/// Read from the "robotSelect" preference in Awake. CreatePlayer maps 0 to 3 onto four prefabs
	/// and spawns nothing for any other value.
	/// </summary>
	public int selectRobotNum; // choose the robot

	public Transform SpawnPos01;
	public Transform SpawnPos02;
	public GameObject exitButton; // Game Exit button
	public GameObject resultWindow;
	/// <summary>
	/// Battle board. Its alpha is 0 while waiting for an opponent and 1 once two players are
	/// present, which hides it without deactivating it.
	/// </summary>
	public CanvasGroup Cgroup; // Battle board
	public BattleSoundManager bSounManager; // Sound manager
	/// <summary>
	/// Set true only when a second player joins this client's room. Nothing in this class reads it.
	/// </summary>
	public bool isBattleStart; // the battle is start?
	/// <summary>
	/// Needs at least three entries, because Start fills indices 0 to 2 with localized strings.
	/// </summary>
	public Text[] uiText;

	/// <summary>
	/// Spawns the player before Start runs, so the choice uses the player count at scene load. A
	/// count of 1 means this client is alone and uses SpawnPos01 with clip 0. A count of 2 means it
	/// arrived second and uses SpawnPos02 with clip 1. Any other count spawns nothing.
	/// </summary>
	void Awake()
	{
		// PlayerPrefs returns 0 for a missing key, so with no saved choice the first robot prefab
		// is used.
		selectRobotNum = PlayerPrefs.GetInt ("robotSelect");
		if (PhotonNetwork.room.playerCount == 1)
		{
			CreatePlayer(SpawnPos01);
			bSounManager._aSource.clip = bSounManager.aClips[0];
			bSounManager._aSource.Play();
		}

		if (PhotonNetwork.room.playerCount == 2)
		{
			CreatePlayer(SpawnPos02);
			bSounManager._aSource.clip = bSounManager.aClips[1];
			bSounManager._aSource.Play();
			// The second player never sees the state window, the monster counter or the monster
			// manager.
			stateWindow.SetActive(false);
			monsterCountWindow.SetActive(false);
			monsterManager.SetActive(false);
		}
	}
	/// <summary>
	/// Repeats the same player-count split for the UI, after Awake has already spawned the player.
	/// </summary>
	void Start(){
		
		// Resumes dispatch of incoming Photon messages on this client, so network objects and
		// callbacks in this scene can arrive.
		PhotonNetwork.isMessageQueueRunning = true;

		if (PhotonNetwork.room.playerCount == 1)
		{
			exitButton.SetActive(true);
			standbyWindow.SetActive(true);
			// Stays hidden until OnPhotonPlayerConnected sets the alpha back to 1.
			Cgroup.alpha = 0f;
		}

		if (PhotonNetwork.room.playerCount == 2)
		{
			exitButton.SetActive(false);
			standbyWindow.SetActive(false);
			stateWindow.SetActive(false);
			monsterCountWindow.SetActive(false);
			monsterManager.SetActive(false);
			Cgroup.alpha = 1f;

			// Find runs twice here, so the second lookup relies on finding the same object that
			// passed the null check.
			if (GameObject.Find("Monster") != null) {
				Destroy (GameObject.Find ("Monster").gameObject);
			}
		}
		// The numbers are row indices into the language table read by MultiLanguage.
		uiText[0].text = MultiLanguage(66);
		uiText[1].text = MultiLanguage(551);
		uiText[2].text = MultiLanguage(305);
	}

	void Update()
	{
		
	}
	/// <summary>
	/// Photon calls this on clients already in the room when another player joins, so here it runs
	/// on the first player. It resets a Player's position, switches the music from clip 0 to clip
	/// 1, and hides the same single-player objects the second player hid in Awake and Start. This
	/// leaves both clients in the same battle state.
	/// </summary>
	void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		// FindGameObjectWithTag returns only one object, the first match Unity finds among those
		// tagged Player.
		GameObject.FindGameObjectWithTag("Player").GetComponent<NetPlayerData>().MyPositionInit();

		standbyWindow.SetActive(false);
		Cgroup.alpha = 1f;
		isBattleStart = true;

		bSounManager._aSource.Stop();
		bSounManager._aSource.clip = bSounManager.aClips[1];
		bSounManager._aSource.Play();
		stateWindow.SetActive(false);
		monsterCountWindow.SetActive(false);
		monsterManager.SetActive(false);

		if (GameObject.Find("Monster") != null) {
			Destroy (GameObject.Find ("Monster").gameObject);
		}

	}
	/// <summary>
	/// When the opponent leaves, the exit button is shown and this client leaves too. OnLeftRoom
	/// then loads the lobby.
	/// </summary>
	void OnPhotonPlayerDisconnected(PhotonPlayer outPlayer)
	{
		exitButton.SetActive(true);
		PhotonNetwork.LeaveRoom ();
	}
	/// <summary>
	/// Photon raises this after any LeaveRoom, whether it comes from the exit button or from the
	/// opponent leaving. Both ways out of the battle end in the "BattleRobby" scene.
	/// </summary>
	void OnLeftRoom()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("BattleRobby");
	}
	void GetConnectPlayerCount()
	{
		
	}

	/// <summary>
	/// Spawns the local robot over the network at spawnPos and copies the saved battle stats from
	/// PlayerPrefs into its WeaponManager and NetPlayerData. The four branches differ only in the
	/// prefab name, which PhotonNetwork.Instantiate loads from Resources. The stats are written
	/// after Instantiate returns, onto the object this client receives. Missing keys read as 0, or
	/// as an empty string for names.
	/// </summary>
	public void CreatePlayer(Transform spawnPos)
	{
		if (selectRobotNum == 0)
		{
			// Group 0 is Photon's default interest group.
			GameObject newPlayer = PhotonNetwork.Instantiate ("NetworkProto",spawnPos.transform.position,spawnPos.transform.rotation,0);
			// The same "netCurrentIsSkill" value is also copied into netPcurrentIsSkill further
			// down.
			newPlayer.GetComponent<WeaponManager>().fxEnabled = PlayerPrefs.GetInt("netCurrentIsSkill");

			newPlayer.GetComponent<NetPlayerData>().netPlayerNane = PlayerPrefs.GetString("netPlayerName");
			newPlayer.GetComponent<NetPlayerData>().netWeaponName = PlayerPrefs.GetString("netWeaponName");
			newPlayer.GetComponent<NetPlayerData>().netCannonName = PlayerPrefs.GetString("netCannonName");
			newPlayer.GetComponent<NetPlayerData>().netCurrentLevel = PlayerPrefs.GetInt("netLevel");
			newPlayer.GetComponent<NetPlayerData>().netCurrentHealth = PlayerPrefs.GetInt("netHealth");
			// Only this stat is scaled by 20. For example, a stored 5 gives a max health of 100,
			// while netHealth and netTotalHealth are copied unscaled.
			newPlayer.GetComponent<NetPlayerData>().netCurrentMaxHealth = (PlayerPrefs.GetInt("netMaxHealth")*20);
			newPlayer.GetComponent<NetPlayerData>().netCurrentBoomEx = PlayerPrefs.GetInt("netBoomEx");
			newPlayer.GetComponent<NetPlayerData>().netCurrentBulletEx = PlayerPrefs.GetInt("netBulletEx");
			newPlayer.GetComponent<NetPlayerData>().netBaseCritical = PlayerPrefs.GetInt("netCritical");
			newPlayer.GetComponent<NetPlayerData>().netBaseSkill = PlayerPrefs.GetInt("netSkill");
			newPlayer.GetComponent<NetPlayerData>().netTotalHealth = PlayerPrefs.GetInt("netTotalHealth");
			newPlayer.GetComponent<NetPlayerData>().netTotalAttack = PlayerPrefs.GetInt("netTotalAttack");
			newPlayer.GetComponent<NetPlayerData>().netPOptionMinAttack = PlayerPrefs.GetInt("netOptionMinAttack");
			newPlayer.GetComponent<NetPlayerData>().netPcurrentSpeed = PlayerPrefs.GetFloat("netCurrentSpeed");
			newPlayer.GetComponent<NetPlayerData>().netPcurrentCombo = PlayerPrefs.GetInt("netCurrentCombo");
			newPlayer.GetComponent<NetPlayerData>().netPlongAttackSpeed = PlayerPrefs.GetFloat("netLongAttackSpeed");
			newPlayer.GetComponent<NetPlayerData>().netPcurrentDefence = PlayerPrefs.GetInt("netCurrentDefence");
			newPlayer.GetComponent<NetPlayerData>().netPoptionCritical = PlayerPrefs.GetInt("netOptionCritical");
			newPlayer.GetComponent<NetPlayerData>().netPcurrentIsSkill = PlayerPrefs.GetInt("netCurrentIsSkill");
			newPlayer.GetComponent<NetPlayerData>().netPOptionLongMinAttack = PlayerPrefs.GetInt("netOptionLongMinAttack");
			newPlayer.GetComponent<NetPlayerData>().netPOptionLongMaxAttack = PlayerPrefs.GetInt("netOptionLongMaxAttack");
			newPlayer.GetComponent<NetPlayerData>().netPOptionLongSkillNum = PlayerPrefs.GetInt("netOptionLongSkillNum");
			newPlayer.GetComponent<NetPlayerData>().netPoptionAttack = PlayerPrefs.GetInt("netOptionAttack");
			newPlayer.GetComponent<NetPlayerData>().netPOptionMaxAttack = PlayerPrefs.GetInt("netOptionMaxAttack");
		}
        
		// These are separate ifs, but selectRobotNum can match at most one of the values 0 to 3.
		if (selectRobotNum == 1)
		{
			GameObject newPlayer2 = PhotonNetwork.Instantiate ("NetworkSpeed",spawnPos.transform.position,spawnPos.transform.rotation,0);
			newPlayer2.GetComponent<WeaponManager>().fxEnabled = PlayerPrefs.GetInt("netCurrentIsSkill");

			newPlayer2.GetComponent<NetPlayerData>().netPlayerNane = PlayerPrefs.GetString("netPlayerName");
			newPlayer2.GetComponent<NetPlayerData>().netWeaponName = PlayerPrefs.GetString("netWeaponName");
			newPlayer2.GetComponent<NetPlayerData>().netCannonName = PlayerPrefs.GetString("netCannonName");
			newPlayer2.GetComponent<NetPlayerData>().netCurrentLevel = PlayerPrefs.GetInt("netLevel");
			newPlayer2.GetComponent<NetPlayerData>().netCurrentHealth = PlayerPrefs.GetInt("netHealth");
			newPlayer2.GetComponent<NetPlayerData>().netCurrentMaxHealth = (PlayerPrefs.GetInt("netMaxHealth")*20);
			newPlayer2.GetComponent<NetPlayerData>().netCurrentBoomEx = PlayerPrefs.GetInt("netBoomEx");
			newPlayer2.GetComponent<NetPlayerData>().netCurrentBulletEx = PlayerPrefs.GetInt("netBulletEx");
			newPlayer2.GetComponent<NetPlayerData>().netBaseCritical = PlayerPrefs.GetInt("netCritical");
			newPlayer2.GetComponent<NetPlayerData>().netBaseSkill = PlayerPrefs.GetInt("netSkill");
			newPlayer2.GetComponent<NetPlayerData>().netTotalHealth = PlayerPrefs.GetInt("netTotalHealth");
			newPlayer2.GetComponent<NetPlayerData>().netTotalAttack = PlayerPrefs.GetInt("netTotalAttack");
			newPlayer2.GetComponent<NetPlayerData>().netPOptionMinAttack = PlayerPrefs.GetInt("netOptionMinAttack");
			newPlayer2.GetComponent<NetPlayerData>().netPcurrentSpeed = PlayerPrefs.GetFloat("netCurrentSpeed");
			newPlayer2.GetComponent<NetPlayerData>().netPcurrentCombo = PlayerPrefs.GetInt("netCurrentCombo");
			newPlayer2.GetComponent<NetPlayerData>().netPlongAttackSpeed = PlayerPrefs.GetFloat("netLongAttackSpeed");
			newPlayer2.GetComponent<NetPlayerData>().netPcurrentDefence = PlayerPrefs.GetInt("netCurrentDefence");
			newPlayer2.GetComponent<NetPlayerData>().netPoptionCritical = PlayerPrefs.GetInt("netOptionCritical");
			newPlayer2.GetComponent<NetPlayerData>().netPcurrentIsSkill = PlayerPrefs.GetInt("netCurrentIsSkill");
			newPlayer2.GetComponent<NetPlayerData>().netPOptionLongMinAttack = PlayerPrefs.GetInt("netOptionLongMinAttack");
			newPlayer2.GetComponent<NetPlayerData>().netPOptionLongMaxAttack = PlayerPrefs.GetInt("netOptionLongMaxAttack");
			newPlayer2.GetComponent<NetPlayerData>().netPOptionLongSkillNum = PlayerPrefs.GetInt("netOptionLongSkillNum");
			newPlayer2.GetComponent<NetPlayerData>().netPoptionAttack = PlayerPrefs.GetInt("netOptionAttack");
			newPlayer2.GetComponent<NetPlayerData>().netPOptionMaxAttack = PlayerPrefs.GetInt("netOptionMaxAttack");
		}

		if (selectRobotNum == 2)
		{
			GameObject newPlayer3 = PhotonNetwork.Instantiate ("NetworkHeavy",spawnPos.transform.position,spawnPos.transform.rotation,0);
			newPlayer3.GetComponent<WeaponManager>().fxEnabled = PlayerPrefs.GetInt("netCurrentIsSkill");

			newPlayer3.GetComponent<NetPlayerData>().netPlayerNane = PlayerPrefs.GetString("netPlayerName");
			newPlayer3.GetComponent<NetPlayerData>().netWeaponName = PlayerPrefs.GetString("netWeaponName");
			newPlayer3.GetComponent<NetPlayerData>().netCannonName = PlayerPrefs.GetString("netCannonName");
			newPlayer3.GetComponent<NetPlayerData>().netCurrentLevel = PlayerPrefs.GetInt("netLevel");
			newPlayer3.GetComponent<NetPlayerData>().netCurrentHealth = PlayerPrefs.GetInt("netHealth");
			newPlayer3.GetComponent<NetPlayerData>().netCurrentMaxHealth = (PlayerPrefs.GetInt("netMaxHealth")*20);
			newPlayer3.GetComponent<NetPlayerData>().netCurrentBoomEx = PlayerPrefs.GetInt("netBoomEx");
			newPlayer3.GetComponent<NetPlayerData>().netCurrentBulletEx = PlayerPrefs.GetInt("netBulletEx");
			newPlayer3.GetComponent<NetPlayerData>().netBaseCritical = PlayerPrefs.GetInt("netCritical");
			newPlayer3.GetComponent<NetPlayerData>().netBaseSkill = PlayerPrefs.GetInt("netSkill");
			newPlayer3.GetComponent<NetPlayerData>().netTotalHealth = PlayerPrefs.GetInt("netTotalHealth");
			newPlayer3.GetComponent<NetPlayerData>().netTotalAttack = PlayerPrefs.GetInt("netTotalAttack");
			newPlayer3.GetComponent<NetPlayerData>().netPOptionMinAttack = PlayerPrefs.GetInt("netOptionMinAttack");
			newPlayer3.GetComponent<NetPlayerData>().netPcurrentSpeed = PlayerPrefs.GetFloat("netCurrentSpeed");
			newPlayer3.GetComponent<NetPlayerData>().netPcurrentCombo = PlayerPrefs.GetInt("netCurrentCombo");
			newPlayer3.GetComponent<NetPlayerData>().netPlongAttackSpeed = PlayerPrefs.GetFloat("netLongAttackSpeed");
			newPlayer3.GetComponent<NetPlayerData>().netPcurrentDefence = PlayerPrefs.GetInt("netCurrentDefence");
			newPlayer3.GetComponent<NetPlayerData>().netPoptionCritical = PlayerPrefs.GetInt("netOptionCritical");
			newPlayer3.GetComponent<NetPlayerData>().netPcurrentIsSkill = PlayerPrefs.GetInt("netCurrentIsSkill");
			newPlayer3.GetComponent<NetPlayerData>().netPOptionLongMinAttack = PlayerPrefs.GetInt("netOptionLongMinAttack");
			newPlayer3.GetComponent<NetPlayerData>().netPOptionLongMaxAttack = PlayerPrefs.GetInt("netOptionLongMaxAttack");
			newPlayer3.GetComponent<NetPlayerData>().netPOptionLongSkillNum = PlayerPrefs.GetInt("netOptionLongSkillNum");
			newPlayer3.GetComponent<NetPlayerData>().netPoptionAttack = PlayerPrefs.GetInt("netOptionAttack");
			newPlayer3.GetComponent<NetPlayerData>().netPOptionMaxAttack = PlayerPrefs.GetInt("netOptionMaxAttack");
		}

		if (selectRobotNum == 3)
		{
			GameObject newPlayer4 = PhotonNetwork.Instantiate ("NetworkBomber",spawnPos.transform.position,spawnPos.transform.rotation,0);
			newPlayer4.GetComponent<WeaponManager>().fxEnabled = PlayerPrefs.GetInt("netCurrentIsSkill");

			newPlayer4.GetComponent<NetPlayerData>().netPlayerNane = PlayerPrefs.GetString("netPlayerName");
			newPlayer4.GetComponent<NetPlayerData>().netWeaponName = PlayerPrefs.GetString("netWeaponName");
			newPlayer4.GetComponent<NetPlayerData>().netCannonName = PlayerPrefs.GetString("netCannonName");
			newPlayer4.GetComponent<NetPlayerData>().netCurrentLevel = PlayerPrefs.GetInt("netLevel");
			newPlayer4.GetComponent<NetPlayerData>().netCurrentHealth = PlayerPrefs.GetInt("netHealth");
			newPlayer4.GetComponent<NetPlayerData>().netCurrentMaxHealth = (PlayerPrefs.GetInt("netMaxHealth")*20);
			newPlayer4.GetComponent<NetPlayerData>().netCurrentBoomEx = PlayerPrefs.GetInt("netBoomEx");
			newPlayer4.GetComponent<NetPlayerData>().netCurrentBulletEx = PlayerPrefs.GetInt("netBulletEx");
			newPlayer4.GetComponent<NetPlayerData>().netBaseCritical = PlayerPrefs.GetInt("netCritical");
			newPlayer4.GetComponent<NetPlayerData>().netBaseSkill = PlayerPrefs.GetInt("netSkill");
			newPlayer4.GetComponent<NetPlayerData>().netTotalHealth = PlayerPrefs.GetInt("netTotalHealth");
			newPlayer4.GetComponent<NetPlayerData>().netTotalAttack = PlayerPrefs.GetInt("netTotalAttack");
			newPlayer4.GetComponent<NetPlayerData>().netPOptionMinAttack = PlayerPrefs.GetInt("netOptionMinAttack");
			newPlayer4.GetComponent<NetPlayerData>().netPcurrentSpeed = PlayerPrefs.GetFloat("netCurrentSpeed");
			newPlayer4.GetComponent<NetPlayerData>().netPcurrentCombo = PlayerPrefs.GetInt("netCurrentCombo");
			newPlayer4.GetComponent<NetPlayerData>().netPlongAttackSpeed = PlayerPrefs.GetFloat("netLongAttackSpeed");
			newPlayer4.GetComponent<NetPlayerData>().netPcurrentDefence = PlayerPrefs.GetInt("netCurrentDefence");
			newPlayer4.GetComponent<NetPlayerData>().netPoptionCritical = PlayerPrefs.GetInt("netOptionCritical");
			newPlayer4.GetComponent<NetPlayerData>().netPcurrentIsSkill = PlayerPrefs.GetInt("netCurrentIsSkill");
			newPlayer4.GetComponent<NetPlayerData>().netPOptionLongMinAttack = PlayerPrefs.GetInt("netOptionLongMinAttack");
			newPlayer4.GetComponent<NetPlayerData>().netPOptionLongMaxAttack = PlayerPrefs.GetInt("netOptionLongMaxAttack");
			newPlayer4.GetComponent<NetPlayerData>().netPOptionLongSkillNum = PlayerPrefs.GetInt("netOptionLongSkillNum");
			newPlayer4.GetComponent<NetPlayerData>().netPoptionAttack = PlayerPrefs.GetInt("netOptionAttack");
			newPlayer4.GetComponent<NetPlayerData>().netPOptionMaxAttack = PlayerPrefs.GetInt("netOptionMaxAttack");
		}

	}
	/// <summary>
	/// Saves data before leaving, because leaving leads to OnLeftRoom and a scene load.
	/// </summary>
	public void OnClickExitRoom()
	{
		DataManager.Save();
		PhotonNetwork.LeaveRoom ();
	}

	/// <summary>
	/// Picks the text column by the device's system language. Korean and Japanese have their own
	/// columns, and every other language falls back to English. num indexes DataManager's language
	/// table directly, so an index past its end throws.
	/// </summary>
	public string MultiLanguage(int num)
	{
		string text = string.Empty;

		if(Application.systemLanguage == SystemLanguage.Korean)
		{
			text = DataManager.Instance.eData.LanguageData[num].korLanguage;
		}
		else if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			text = DataManager.Instance.eData.LanguageData[num].jarLanguage;
		}
		else
		{
			text = DataManager.Instance.eData.LanguageData[num].engLanguage;
		}

		return text;
	}

}
