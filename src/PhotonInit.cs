/*
 * Drives the battle lobby. On Start it settles the last battle's outcome from saved flags,
 * connects to Photon if needed, lists rooms and fills the translated labels. Room buttons, Random
 * Join and Create Room each check the connection and ticket count before asking Photon to join or
 * create a room. The OnJoinedRoom callback stores the player's stats in PlayerPrefs, sets isBattle
 * to 2 and loads the BattleField scene. The first Update redraws the record panel and resets the
 * local PlayerBase's action state; every Update refreshes the connection label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events; // Event 처리

public class PhotonInit : MonoBehaviour
{
	/// <summary>
	/// Copies of the saved isWinnig and isBattle flags and of the streak, set by BattleGameIni.
	/// </summary>
	public int winCheckNum;
	public int successiveNum;
	public int battleCheckNum;

	public GameObject stateRoot;
	public GameObject stateWindow;
	public GameObject equepButton;
	public GameObject finishWindow;
	public GameObject cuationWindow;

	public Text cuationText;

	public PlayerStatusUIView pView;
	public PlayerBase pBase;

	/// <summary>
	/// Slot 0 shows tickets, 1 and 2 the fixed gold amounts, 3 the streak gold, 4 gems and 5
	/// points.
	/// </summary>
	public Text[] finishRsultText;

	// 플레이어 이름 저장 Text.
	public Text userName;
	// 서버 접속 정보 Text
	public Text networkConnect;
	// 서버 버전정보
	public string version = "v1.0";
	public GameObject joystick;

	// 룸 만들때 타이를 입력하는 InputField;
	public InputField roomName;

	// ScrollRect 의 Content 오브젝트.
	public GameObject scrollContents;
	// Room List Item
	public GameObject roomItem;

	/// <summary>
	/// Index 0 is the win/loss record, 1 the best streak, 2 the win rate, 3 gold and 4 tickets.
	/// </summary>
	public Text[] battleResultText;
	public Text successiveText;

	public bool istemp;
	public Text[] uiText;

	void Awake()
	{
	}

	// Start is called before the first frame update
	void Start()
    {
		// LoadBattleField switches the message queue off before leaving a scene; it is switched
		// back on here so incoming Photon messages, such as room list updates, are dispatched
		// again.
		PhotonNetwork.isMessageQueueRunning = true;
		// The saved equipment, as the town and the field load it (CalcState ends in SetStateProcess).
		Inventory.Instance.LoadInventory();

		// Runs before any connection attempt, so the last battle's rewards are applied and the
		// result window shown even while offline.
		BattleGameIni();

		if (!PhotonNetwork.connected)
		{
			// 서버에 접속을 시작!:
			PhotonNetwork.ConnectUsingSettings("v1.0");
		}

		// 서버에 Photon Server 에 로그인이 성공하면
		// Lobby로 입장이 완료되면 불러지는 Callback 함수
		// OnJoinedLobby();

		// 그후 처리
		RoomListProcess();

		UiView();

		// 다국어 지원
		uiText[0].text = MultiLanguage(71);
		uiText[1].text = MultiLanguage(72);
		uiText[2].text = MultiLanguage(73);
		uiText[3].text = MultiLanguage(74);
		uiText[4].text = MultiLanguage(75);
		uiText[5].text = MultiLanguage(76);
		uiText[6].text = MultiLanguage(77);
		uiText[7].text = MultiLanguage(82);
		uiText[8].text = MultiLanguage(83);
		uiText[9].text = MultiLanguage(81);
		uiText[10].text = MultiLanguage(13);
		uiText[11].text = MultiLanguage(78);
		uiText[12].text = MultiLanguage(79);
		uiText[13].text = MultiLanguage(80);
		uiText[14].text = MultiLanguage(74);
		uiText[15].text = MultiLanguage(143);
		uiText[16].text = MultiLanguage(47);
		uiText[17].text = MultiLanguage(11);
	}

	public GameObject[] robots;
	public Transform startPoint;

	void Update()
	{
		// Runs on the first frame only, because the flag is set at the end of this block.
		if (istemp == false)
		{
			UiView();

			joystick.SetActive(false);
			// A Player-tagged object with a PlayerBase must exist here; its combo, speed, button
			// and action flags are cleared so it stands idle while the joystick is hidden.
			pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();

			pBase._comboCounter = -1;
			pBase._playerSpeed = 0;
			pBase._buttonNum = -1;

			pBase._isSpin = false;
			pBase._isRun = false;
			pBase._isAttack = false;
			pBase._isKnockback = false;
			pBase._isDefence = false;
			pBase._isShoot = false;
			pBase._isClosest = false;
			pBase._isDash = false;
			pBase._isOn = false;
			pBase._isBoom = false;
			pBase._isAttackB = false;
			pBase._isAttackS = false;
			pBase._isAttackSpin = false;
			pBase._isHit = false;
			pBase._isDialog = false;
			pBase._isDie = false;
			pBase._isBigAttacking = false;
			istemp = true;
		}

		// The raw state string never stays: the two tests below are opposites, giving text 68
		// while JoinedLobby and text 67 in any other state.
		networkConnect.text = PhotonNetwork.connectionStateDetailed.ToString();

		if (PhotonNetwork.connectionStateDetailed.ToString() == "JoinedLobby")
        {
			networkConnect.text = MultiLanguage(68);
		}

		if (PhotonNetwork.connectionStateDetailed.ToString() != "JoinedLobby")
		{
			networkConnect.text = MultiLanguage(67);
		}
	}

	//Tools
    void BattleGameIni()
	{
		userName.text = PlayerData.Instance.playerName;
		// Random.Range with ints excludes the upper bound, so names run from Room_0000 to
		// Room_9998.
		roomName.text = "Room_" + Random.Range(0, 9999).ToString("0000");

		// Only isBattle 1 pays out: with isWinnig 1 it takes the win branch, with 0 the loss
		// branch; any other pair, including isBattle 2, changes nothing here.
		battleCheckNum = PlayerPrefs.GetInt("isBattle");
		winCheckNum = PlayerPrefs.GetInt("isWinnig");
		successiveNum = PlayerData.Instance.successiveCount;
	
		if (battleCheckNum == 0 && winCheckNum == 0)
		{
		}
		else if (battleCheckNum == 1 && winCheckNum == 1)
		{
			PlayerData.Instance.isWinnig = 1;

			// The streak is raised first, so every reward below uses the new value: going from
			// streak 2 to 3, a win adds 3 tickets, 3 gems, 3 points and 50 + 100 + 150 = 300 gold.
			PlayerData.Instance.successiveCount++;
			PlayerData.Instance.battleticket += PlayerData.Instance.successiveCount;
			PlayerData.Instance.gemEmerald += PlayerData.Instance.successiveCount;

			PlayerData.Instance.playerPoint += PlayerData.Instance.successiveCount;
			PlayerData.Instance.playerGold += 50;
			PlayerData.Instance.playerGold += 100;
			PlayerData.Instance.playerGold += 50 * PlayerData.Instance.successiveCount;
			PlayerData.Instance.winCount ++;
			PlayerData.Instance.winPoint += 3;

			// This text is written only when a new best is set; UiView writes it again from
			// highWinCount.
			if (PlayerData.Instance.successiveCount > PlayerData.Instance.highWinCount)
			{
				PlayerData.Instance.highWinCount = PlayerData.Instance.successiveCount;
				battleResultText[1].text = PlayerData.Instance.highWinCount.ToString() + MultiLanguage(69);
			}

			FinishResultView(1);
		}
		else if (battleCheckNum == 1 && winCheckNum == 0)
		{
			PlayerData.Instance.isWinnig = 0;

			// A loss ends the streak and costs one ticket, clamped at 0, but still pays 50 gold
			// and one winPoint.
			PlayerData.Instance.successiveCount = 0;
			PlayerData.Instance.battleticket--;
			if (PlayerData.Instance.battleticket <= 0) PlayerData.Instance.battleticket = 0;

			PlayerData.Instance.playerGold += 50;
			PlayerData.Instance.loseCount++;

			PlayerData.Instance.winPoint ++;

			FinishResultView(0);
		}
		else if (battleCheckNum == 2)
		{
			return;
		}
	}

	/// <summary>
	/// These texts must mirror the amounts BattleGameIni paid; outcome 0 is a loss, 1 a win. Slot 6 is
	/// the gold total, for example streak 2 gives 150 + 100 = 250.
	/// </summary>
	void FinishResultView(int outcome)
	{
		// 연승/승리/패배...
		if (outcome == 0)
		{
			// ticket/gold/gems
			finishRsultText[0].text = "- " + 1;
			// The loss values are fixed: one ticket lost and 50 gold gained, matching the loss
			// branch, with the other reward slots at 0.
			finishRsultText[1].text = "+ " + 50;
			finishRsultText[2].text = "0";
			finishRsultText[3].text = 0.ToString();
			finishRsultText[4].text = 0.ToString();
			finishRsultText[5].text = 0.ToString();
			finishRsultText[6].text = "+ " + 50;
			finishWindow.SetActive(true);
		}

		if (outcome == 1)
		{
			// Called after BattleGameIni has raised the streak, so these numbers match what was
			// just paid.
			finishRsultText[0].text = "+ " + PlayerData.Instance.successiveCount.ToString();
			finishRsultText[1].text = "+ " + 50;
			finishRsultText[2].text = "+ " + 100;
			finishRsultText[3].text = "+ " + (PlayerData.Instance.successiveCount * 50).ToString();
			finishRsultText[4].text = "+ " + PlayerData.Instance.successiveCount.ToString();
			finishRsultText[5].text = "+ " + PlayerData.Instance.successiveCount.ToString();
			finishRsultText[6].text = "+ " + (150 + (PlayerData.Instance.successiveCount * 50)).ToString();
			finishWindow.SetActive(true);
		}
	}

	/// <summary>
	/// Photon calls this when the lobby's room list changes, and the whole list is rebuilt each
	/// time.
	/// </summary>
	void OnReceivedRoomListUpdate()
	{
		RoomListProcess();
	}

	void RoomListProcess()
	{
		// 기존에 등록된 Room List Item 이 있으면 삭제처리.
		GameObject[] objRoom = GameObject.FindGameObjectsWithTag("Room_Item");
		// Destroy takes effect at the end of the frame, so the old items linger until then beside
		// the new ones.
		foreach (GameObject g in objRoom)
			Destroy(g);

		// item Drawing position
		int nItemCount = 0;

		// 룸 정보 읽기
		foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
		{
			// One item is created per entry of PhotonNetwork.GetRoomList; with no rooms the list
			// stays empty.
			GameObject room = (GameObject)Instantiate(roomItem);
			room.transform.SetParent(scrollContents.transform, false);
			NetRoomData roomData = room.GetComponent<NetRoomData>();
			roomData.roomName = roomInfo.name;
			roomData.connectPlayer = roomInfo.playerCount;
			// roomData is declared inside the loop, so each button's click handler captures its
			// own item and joins that item's room name.
			roomData.maxPlayer = roomInfo.maxPlayers;
			// 0/10
			roomData.DispRoomData();

			// 처리
			roomData.GetComponent<Button>().onClick.AddListener(delegate { OnClickRoomItem(roomData.roomName); });

			// constraintCount follows the item count, so three rooms give a constraint of 3.
			scrollContents.GetComponent<GridLayoutGroup>().constraintCount = ++nItemCount;
		} // foreach end

	} // RoomListProce end

	// 클릭했을 때 동작...
	void OnClickRoomItem(string roomName)
    {
		// Joining needs a connection and at least one ticket; either failure shows the caution
		// window with a translated message and stops.
		if(!PhotonNetwork.connected)
		{
			cuationText.text = MultiLanguage(535);
			cuationWindow.SetActive(true);
			return;
		}

		if (PlayerData.Instance.battleticket <= 0)
        {
			cuationText.text = MultiLanguage(81);
			cuationWindow.SetActive(true);
			return;
        }

		// 플레이어 Nick name...
		PhotonNetwork.player.name = userName.text;

		// Room 입장...
		PhotonNetwork.JoinRoom(roomName);

	}

	// Lobby에 입장           =  내 이름
	void OnJoinedLobby()
	{
		// Shows the saved player name, or a random User_ name when that is empty.
		userName.text = GetUserId();
	}

	/// <summary>
	/// Photon calls this when JoinRandomRoom finds no room; only the player name is set here, and
	/// no room is created.
	/// </summary>
	void OnPhotonRandomJoinFailed()
	{
		// 생성한 사용자 이름으로 player name을 설정.
		PhotonNetwork.playerName = GetUserId();
	}


	// 마스터 클라이언트가 룸을 생성한 다음에 호출되는 콜백함수
	void OnJoinedRoom()
	{
		// Reached after JoinRoom, JoinRandomRoom or CreateRoom succeeds. The stats are copied and
		// isBattle set to 2 before DataManager.Save runs and the scene loads.
		NetWorkDataSave();

		PlayerData.Instance.isBattle = 2;

		DataManager.Save();
		StartCoroutine(LoadBattleField());
	}

	IEnumerator LoadBattleField()
	{
		// 씬을 이동하는 도중에 네트워크 메세지 송수신 기능을 중지
		PhotonNetwork.isMessageQueueRunning = false;
		// Incoming Photon messages stay queued instead of being dispatched until a scene switches
		// the queue back on.
		yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("BattleField");
	}

	// Random Join 버튼 클릭시  = 남의 방 입장
	public void OnClickJoinRandomRoom()
    {
		// Also refused while the result window is open, with the same message as for a missing
		// connection.
		if (!PhotonNetwork.connected || finishWindow.activeSelf)
		{
			cuationText.text = MultiLanguage(535);
			cuationWindow.SetActive(true);
			return;
		}

		if (PlayerData.Instance.battleticket <= 0)
		{
			cuationText.text = MultiLanguage(81);
			cuationWindow.SetActive(true);
			return;
		}

		PhotonNetwork.player.name = userName.text;
		// 생성한 사용자 이름으로 player name을 설정.
		// 동시에 지정한 이름으로 Room 입장이 가능하다.
		PhotonNetwork.JoinRandomRoom();
    }


	// fishMatch 버튼 클릭시 
	public void OnClickCreateRoom()
	{
		if (!PhotonNetwork.connected || finishWindow.activeSelf)
		{
			cuationText.text = MultiLanguage(535);
			cuationWindow.SetActive(true);
			return;
		}

		if (PlayerData.Instance.battleticket <= 0)
		{
			cuationText.text = MultiLanguage(81);
			cuationWindow.SetActive(true);
			return;
		}

		// Room 속성을 결정. 최대 2명
		// 만일 유저가 룸 이름이 입력되지 않았다면...
		string _roomName = roomName.text;
		// BattleGameIni normally prefills the field; only when it has been cleared does the
		// fallback apply, giving Room_000 to Room_998.
		if (string.IsNullOrEmpty(roomName.text))
		{
			_roomName = "Room_" + Random.Range(0, 999).ToString("000");
		}

		// 자신의 Nick 네임 등록하여 플레이어 명으로 처리
		PhotonNetwork.player.name = userName.text;

		// Room 옵션
		RoomOptions roomOptions = new RoomOptions();
		roomOptions.IsOpen = true;
		roomOptions.IsVisible = true;
		roomOptions.CleanupCacheOnLeave = true;
		// At most two players, and a leaving player's cached events are removed from the room.
		roomOptions.MaxPlayers = 2;
		// 룸 생성
		PhotonNetwork.CreateRoom(_roomName, roomOptions, TypedLobby.Default);
	}

	void OnPhotonCreateRoomFailed(object[] codeAndMsg)
	{
	}

	public void OnClickExit()
	{
		// Leaving is blocked while the result window is open. Both branches reset the battle flags
		// and streak, save data and inventory and load scene 44; only a connected client
		// disconnects first.
		if (finishWindow.activeSelf) return;

		if (PhotonNetwork.connected)
		{
			// 해당 클라이언트와 네트워크와의 연결을 종료
			PhotonNetwork.Disconnect();
			PlayerData.Instance.isBattle = 0;
			PlayerData.Instance.isWinnig = 0;
			PlayerData.Instance.successiveCount = 0;
			DataManager.Save();
			Inventory.Instance.SaveInventory();
			LoadingScreenManager.LoadScene(44);
		}
		else
		{
			PlayerData.Instance.isBattle = 0;
			PlayerData.Instance.isWinnig = 0;
			PlayerData.Instance.successiveCount = 0;
			DataManager.Save();
			Inventory.Instance.SaveInventory();
			LoadingScreenManager.LoadScene(44);
		}
	}

	// "User_" 뒤에 이름을 000 도록 설정하고 맨 끝 파라미터는 0 000 1000 몇자릿수로 할 것이냐?
	string GetUserId()
	{
		string username = PlayerData.Instance.playerName;

		if (string.IsNullOrEmpty(username))
		{
			// Random.Range(0, 999) formatted as 000 gives User_000 to User_998; a draw of 7
			// becomes User_007.
			username = "User_" + Random.Range(0, 999).ToString("000");
		}

		return username;
	}

	void UiView()
	{
		battleResultText[0].text = PlayerData.Instance.winCount.ToString() + MultiLanguage(69) +
			PlayerData.Instance.loseCount.ToString() + MultiLanguage(70);
		battleResultText[1].text = PlayerData.Instance.highWinCount.ToString() + MultiLanguage(69);

		// With no games played the rate is written as 0 % directly, which also avoids dividing by
		// zero.
		if (PlayerData.Instance.loseCount == 0 && PlayerData.Instance.winCount == 0)
		{
			battleResultText[2].text = "0 %";
		}
		else
		{
			battleResultText[2].text = ((int)((PlayerData.Instance.winCount / (PlayerData.Instance.winCount + PlayerData.Instance.loseCount)) * 100)).ToString() + " %";
		}
		battleResultText[3].text = PlayerData.Instance.playerGold.ToString();

		// Tickets are clamped at 0 before they are shown, as the loss branch does.
		if (PlayerData.Instance.battleticket <= 0) PlayerData.Instance.battleticket = 0;
		battleResultText[4].text = PlayerData.Instance.battleticket.ToString();

		// A zero streak shows no text; 1 and higher show the count followed by text 69.
		if (PlayerData.Instance.successiveCount == 0)
        {
			successiveText.text = string.Empty;
		}
        else if (PlayerData.Instance.successiveCount == 1)
        {
			successiveText.text = "1" + MultiLanguage(69);
		}
        else
        {
			successiveText.text = PlayerData.Instance.successiveCount.ToString() + MultiLanguage(69);
		}
	}

	/// <summary>
	/// Does nothing while the result window is up.
	/// </summary>
	public void EquipWindowOpen()
    {
		if (finishWindow.activeSelf) return;

		pView.StateWindowOpen();
    }

	public void ResultWindowClose()
	{
		finishWindow.SetActive(false);
	}

	/// <summary>
	/// Copies player and character stats to PlayerPrefs under net-prefixed keys; PlayerPrefs.Save
	/// writes them out at once.
	/// </summary>
	public void NetWorkDataSave()
	{
		PlayerPrefs.SetString("netPlayerName", PlayerData.Instance.playerName);
		PlayerPrefs.SetString("netWeaponName", PlayerData.Instance.meleeName);
		PlayerPrefs.SetString("netCannonName", PlayerData.Instance.cannonName);
		PlayerPrefs.SetInt("netLevel", PlayerData.Instance.playerLevel);
		PlayerPrefs.SetInt("netHealth", PlayerData.Instance.currentHealth);
		PlayerPrefs.SetInt("netMaxHealth", PlayerData.Instance.currentMaxHealth);
		PlayerPrefs.SetInt("netBoomEx", PlayerData.Instance.currentBoomEx);
		PlayerPrefs.SetInt("netBulletEx", PlayerData.Instance.currentBulletEx);
		PlayerPrefs.SetInt("netCritical", PlayerData.Instance.baseCritical);
		PlayerPrefs.SetInt("netSkill", PlayerData.Instance.baseSkill);
		PlayerPrefs.SetInt("netTotalHealth", PlayerData.Instance.totalHealth);
		PlayerPrefs.SetInt("netTotalAttack", PlayerData.Instance.totalAttack);

		PlayerPrefs.SetInt("netOptionMinAttack", CharacterPanel.Instance.OptionMinAttack);
		PlayerPrefs.SetFloat("netCurrentSpeed", CharacterPanel.Instance.currentSpeed);
		PlayerPrefs.SetInt("netCurrentCombo", CharacterPanel.Instance.currentCombo);
		PlayerPrefs.SetFloat("netLongAttackSpeed", CharacterPanel.Instance.longAttackSpeed);
		PlayerPrefs.SetInt("netCurrentDefence", CharacterPanel.Instance.currentDefence);
		PlayerPrefs.SetInt("netOptionCritical", CharacterPanel.Instance.optionCritical);
		PlayerPrefs.SetInt("netCurrentIsSkill", CharacterPanel.Instance.currentIsSkill);
		PlayerPrefs.SetInt("netOptionLongMinAttack", CharacterPanel.Instance.OptionLongMinAttack);
		PlayerPrefs.SetInt("netOptionLongMaxAttack", CharacterPanel.Instance.OptionLongMaxAttack);
		PlayerPrefs.SetInt("netOptionLongSkillNum", CharacterPanel.Instance.OptionLongSkillNum);
		PlayerPrefs.SetInt("netOptionAttack", CharacterPanel.Instance.optionAttack);
		PlayerPrefs.SetInt("netOptionMaxAttack", CharacterPanel.Instance.OptionMaxAttack);

		PlayerPrefs.Save();

	}
	/// <summary>
	/// Hides the equipment window, brings back the status root and equip button, then refreshes
	/// inventory text and recalculates the character state.
	/// </summary>
	public void WindowClose()
	{
		stateRoot.SetActive(true);
		stateWindow.SetActive(false);
		equepButton.SetActive(true);

		Inventory.Instance.ResetText();
		CharacterPanel.Instance.CalcState();
	}

	/// <summary>
	/// Korean and Japanese systems get their own column, and every other language falls back to
	/// English; num must be a valid index into LanguageData.
	/// </summary>
	public string MultiLanguage(int num)
	{
		string str = string.Empty;

		if (Application.systemLanguage == SystemLanguage.Korean)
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
