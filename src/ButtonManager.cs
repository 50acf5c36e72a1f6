/*
 * Runs the town hub's interface from a single MonoBehaviour whose public event methods open and
 * close windows and change scenes. Start loads saved data and refills the equipped stamina, bombs,
 * bullets and hillKit from their reserve pools. It then sets the localized labels and, on a first
 * launch, opens a welcome dialog. DialogButtonEvent reads the is-flags to choose the portrait,
 * text and buttons, and sets stageNum, which EnterButtonEvent later reads; XButtonEvent returns
 * everything to the joystick state. Scene changes save through DataManager and Inventory first,
 * and all text comes from LanguageData through MultiLanguage, chosen by system language.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour {
	public GuideWindowProcess Gprocess;
	/// <summary>
	/// ScoreObject, ScoreColl and ScoreFx are switched together in Start: hidden for the three
	/// Chinese system language values and shown for any other.
	/// </summary>
	public GameObject ScoreObject;
	public GameObject ScoreColl;
	public GameObject ScoreFx;

	[Header("--------Audio Section--------")]
	AudioSource _aSource;
	/// <summary>
	/// Played once through the AudioSource fetched in Awake when a quest is accepted.
	/// </summary>
	public AudioClip aClip;
	[Header("--------Text Section--------")]
	public Text inventoryGoldText;
	public Text enterText;
	[Header("--------UI Button Section--------")]
	public GameObject[] robotSelectButton;
	[Header("--------UI Image Section--------")]
	public GameObject[] robotLockImage;
	/// <summary>
	/// robotStempImage is indexed by PlayerData.robotSelect, 0 to 3. robotLockImage and
	/// robotSelectButton use 0 to 2 for the speed, heavy and bomber robots, one lower than their
	/// select values, and the proto robot has no lock entry.
	/// </summary>
	public GameObject[] robotStempImage;
	[Header("--------Field Section--------")]
	public GameObject[] fieldButton;
	[Header("--------UI Text Section--------")]
	public Text[] currentItemText;
	[Header("--------UI Window Section--------")]
	public GameObject questResultWindow;
	[Header("--------Player Section--------")]
	[HideInInspector] public GameObject playerObject;
	public GameObject telePortFx;
	public GameObject joystick;
	[Header("--------Quest Section--------")]
	public int questMaxLevel;
	public QuestUIView qView;
	public QuestManager qManager;
	public PlayerStatusUIView pView;
	public ItemBar iBar;
	// Status
	[Header("--------Scene Section--------")]
	public int stageNum;
	// dialog text;
	[Header("--------Character Section--------")]
	public Sprite[] charImages;
	/// <summary>
	/// Portrait slot filled from charImages. LinkCharacterImage uses indices 0 to 10 and the
	/// first-launch dialog uses 8, so charImages needs at least 11 sprites.
	/// </summary>
	public Image linkCharImage;
	public Text charName;
	public Text dialogText;
	/// <summary>
	/// Activated only by the first-launch path in Start and hidden again by XButtonEvent.
	/// </summary>
	public GameObject firstDialogText;
	[Header("--------ButtonInterface Section--------")]
	public GameObject dialogButton;
	public GameObject charImage;
	/// <summary>
	/// Opened together with each crafting window and closed by XButtonEvent.
	/// </summary>
	public GameObject itemMakeBar;
	[Header("--------Window Section--------")]
	public GameObject dialogWindow;
	public GameObject smithyWindow;
	public GameObject makeKitWindow;
	public GameObject makeGemWindow;
	public GameObject makeItemWindow;
	public GameObject merchantWindow;
	public GameObject rulletWindow;
	public GameObject questWindow;
	public GameObject questRoot;
	[Header("--------DialogButton Section--------")]
	public GameObject enterButton;
	public GameObject smithyButton;
	public GameObject makeKitButton;
	public GameObject makeGemButton;
	public GameObject makeItemButton;
	public GameObject battleButton;
	public GameObject rulletButton;
	public GameObject chipItemShopButton;
	public GameObject couponButton;
	public GameObject questAcceptButton;
	public GameObject questCompleteBtutton;
	public GameObject questButton;
	public GameObject merchantButton;

	[Header("--------MenuButton Section--------")]
	public GameObject statusResultwindow;
	public GameObject equipWindow;
	public GameObject saleWindow;
	public GameObject robotSelectWindow;
	/// <summary>
	/// Opened by QuestAcceptEvent when the player's level is below the quest's required level.
	/// </summary>
	public GameObject cuationWindow;
	public GameObject stateRoot;
	public GameObject fieldRoot;
	public GameObject RankingWindowRoot;
	// quest
	public GameObject questViewWindow;
	public GameObject questviewWindowRoot;
	public GameObject chipItemShopWindowRoot;
	public GameObject couponWindowRoot;
	[Header("--------Interface Bool Section--------")]
	// characterBool;
	public bool isWilliam;
	public bool isElizabeth;
	public bool isMelisa;
	public bool isTomas;
	public bool isCharles;
	public bool isJames;
	public bool isJohn;
	public bool isPatricia;
	public bool isMicle;
	public bool isJoseph;
	public bool isMerchant;
	// stageEnterBool;
	public bool isCard;
	/// <summary>
	/// isCard, isGem, isSlot and isDungeon also choose the entry branch in EnterButtonEvent.
	/// </summary>
	public bool isGem;
	public bool isSlot;
	public bool isField;
	public bool isDungeon;
	public bool isRanking;
	public bool isCollider;
	/// <summary>
	/// uiText needs at least 31 entries: LanguageChange fills 0 to 28 and 30, and Start fills 29 on
	/// a first launch.
	/// </summary>
	public Text[] uiText;
	public Text[] chaShopText;
	public Text[] rankingText;

	/// <summary>
	/// Both lookups need their targets in place. An AudioSource must sit on this GameObject for
	/// PlayOneShot in QuestAcceptEvent. An object tagged Player must exist in the scene, because
	/// FindGameObjectWithTag returns null otherwise and the .gameObject access then throws.
	/// </summary>
	void Awake () {
		_aSource = GetComponent<AudioSource>();
		playerObject = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	/// <summary>
	/// The coupon button is shown only for a Korean system language and hidden for every other. It
	/// is hidden again at the end of Start once getPoint, getChip and getKit are all 1.
	/// </summary>
	void Start () {
		// ios,android coupon button active
		if(Application.systemLanguage == SystemLanguage.Korean) {
			couponButton.SetActive(true);
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese) {
			couponButton.SetActive(false);
		}
		else {
			couponButton.SetActive(false);
		}

		// All three Chinese language values hide the score objects; any other language shows them.
		if(Application.systemLanguage == SystemLanguage.Chinese) {
			ScoreObject.SetActive(false);
			ScoreColl.SetActive(false);
			ScoreFx.SetActive(false);
		}
		else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			ScoreObject.SetActive(false);
			ScoreColl.SetActive(false);
			ScoreFx.SetActive(false);
		}
		else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			ScoreObject.SetActive(false);
			ScoreColl.SetActive(false);
			ScoreFx.SetActive(false);
		}
		else {
			ScoreObject.SetActive(true);
			ScoreColl.SetActive(true);
			ScoreFx.SetActive(true);
		}
		// SaveData Load
		DataManager.Load();
		// SceneIniProcess reads CharacterPanel option values and PlayerData totals, so it runs
		// only after the load calls here.
		CharacterPanel.Instance.SetStateProcess();
		Inventory.Instance.LoadInventory();
		SceneIniProcess();
		// The per-scene counters and maximums for monsters, prab, gem boxes and traps start at
		// zero each time this scene starts.
		PlayerData.Instance.monsterCountMax = 0;
		PlayerData.Instance.prabCountMax = 0;
		PlayerData.Instance.gemBoxCountMax = 0;
		PlayerData.Instance.trapCountMax = 0;
		PlayerData.Instance.monsterCountNum = 0;
		PlayerData.Instance.prabCountNum = 0;
		PlayerData.Instance.gemBoxCountNum = 0;
		PlayerData.Instance.trapCountNum = 0;
		// PlayerAppear runs as a coroutine, so Start carries on without waiting for the player to
		// reappear.
		StartCoroutine(PlayerAppear());
		dialogWindow.SetActive(false);
		CurrentItemView();
		RobotImageCheck();
		equipWindow.SetActive(false);
		pView.StatusUiView();
		// LanguageChange skips uiText[29], so the welcome text written below on a first launch
		// stays in place.
		LanguageChange();
		// firstStart stays 0 until XButtonEvent sets it to 1, so this welcome dialog opens on
		// every start until a window is closed through XButtonEvent. Only the Korean branch also
		// hides questViewWindow.
		if (PlayerData.Instance.firstStart == 0) {
			if(Application.systemLanguage == SystemLanguage.Korean){
				dialogButton.SetActive(false);
				joystick.SetActive(false);
				firstDialogText.SetActive(true);
				questViewWindow.SetActive(false);
				// Sprite 8 and name entry 110 are the same pair the isElizabeth branch of
				// LinkCharacterImage uses.
				linkCharImage.sprite = charImages[8];
				charName.text = MultiLanguage(110);
				dialogText.text = string.Empty;
				// uiText
				uiText[29].text = "마을에 온걸 환영합니다.\n지금부터 당신은 고블린의 위협으로부터 마을을 지켜내야 합니다.\n주민들과 대화를 통하여 진행에 필요한 정보를 습득하세요.\n먼저, 퀘스트창의 의뢰를 진행해주세요.";
			}
			else if(Application.systemLanguage == SystemLanguage.Japanese) {
				dialogButton.SetActive(false);
				joystick.SetActive(false);
				firstDialogText.SetActive(true);
				linkCharImage.sprite = charImages[8];
				charName.text = MultiLanguage(110);
				dialogText.text = string.Empty;
				// uiText
				uiText[29].text = "村に来たことを歓迎します.\n今からあなたは、ゴブリンの脅威から村を守らなければします.\n住民との対話を通じて進行に必要な情報を得るてください.";
			}
			else {
				dialogButton.SetActive(false);
				joystick.SetActive(false);
				firstDialogText.SetActive(true);
				linkCharImage.sprite = charImages[8];
				charName.text = MultiLanguage(110);
				dialogText.text = string.Empty;
				// uiText
				uiText[29].text = "Welcome to come to town.\n you must protect the village from the threat of the goblins.\nDialogue with the residents and get information.";
			}
			dialogWindow.SetActive (true);
		}
		// Item Sold Out
		if(PlayerData.Instance.getPoint == 1 && PlayerData.Instance.getChip == 1 && PlayerData.Instance.getKit == 1) {
			// Runs after the language choice above, so it can hide a Korean coupon button once all
			// three flags are 1.
			couponButton.SetActive(false);
		}
	}

	/// <summary>
	/// Unlocks field buttons cumulatively by quest level. At questLevel 50, buttons 0 and 1 are
	/// active; at 160 or above, all four are. It only activates, so it never hides a button already
	/// shown, and any questLevel of 0 or more opens button 0.
	/// </summary>
	public void FieldButtonOpen() {
		if(PlayerData.Instance.questLevel >= 0) {
			fieldButton[0].SetActive(true);
		}
		if(PlayerData.Instance.questLevel >= 43) {
			fieldButton[1].SetActive(true);
		}
		if(PlayerData.Instance.questLevel >= 94) {
			fieldButton[2].SetActive(true);
		}
		if(PlayerData.Instance.questLevel >= 160) {
			fieldButton[3].SetActive(true);
		}
	}

	/// <summary>
	/// Clamps negative gold to 0 before display. Stamina, bullets and bombs are shown as reserve
	/// plus equipped amount, so the transfers in SceneIniProcess leave the shown totals unchanged.
	/// The stamina sum is cast to int for display.
	/// </summary>
	public void CurrentItemView() {
		if(PlayerData.Instance.playerGold <= 0) {
			PlayerData.Instance.playerGold = 0;
		}
		currentItemText[0].text = PlayerData.Instance.playerGold.ToString();
		currentItemText[1].text = PlayerData.Instance.playerChip.ToString();
		currentItemText[2].text = PlayerData.Instance.playerPoint.ToString();
		currentItemText[3].text = ((int)(PlayerData.Instance.oil + PlayerData.Instance.currentStamina)).ToString();
		currentItemText[4].text = (PlayerData.Instance.bullet + PlayerData.Instance.currentBulletEx).ToString();
		currentItemText[5].text = (PlayerData.Instance.boom + PlayerData.Instance.currentBoomEx).ToString();
		currentItemText[6].text = PlayerData.Instance.hillKit.ToString();
		currentItemText[7].text = PlayerData.Instance.respawnbook.ToString();
		currentItemText[8].text = PlayerData.Instance.battleticket.ToString();
		currentItemText[9].text = PlayerData.Instance.ticket.ToString();
	}

	/// <summary>
	/// Only build indices within the scenes in Build Settings are accepted; any other value returns
	/// without saving or changing counters. merchantCount and miniGameCount are incremented before
	/// the save so the new values are stored, and PlayerExit saves again just before loading.
	/// </summary>
	public void StageChangeButtonEvent(int stage) {
		if (stage >= 0 && stage < UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings) {
			// Job Reset Event
			PlayerData.Instance.merchantCount++;
			PlayerData.Instance.miniGameCount++;
			// SaveData Event
			DataManager.Save();
			Inventory.Instance.SaveInventory();
			StartCoroutine(PlayerExit(stage));
		}
	}

	/// <summary>
	/// Hides the player, activates the teleport effect after 0.5 seconds and shows the player 1
	/// second later, 1.5 seconds after it starts.
	/// </summary>
	IEnumerator PlayerAppear() {
		playerObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		telePortFx.SetActive (true);
		yield return new WaitForSeconds (1f);
		playerObject.SetActive (true);
	}

	/// <summary>
	/// Disables the joystick and closes windows first, so nothing can be opened during the 1.3
	/// seconds before the load. The player disappears at 0.5 seconds, then data is saved and
	/// LoadingScreenManager loads the given build index.
	/// </summary>
	IEnumerator PlayerExit(int stage) {
		joystick.SetActive(false);
		telePortFx.SetActive (true);
		dialogWindow.SetActive (false);
		robotSelectWindow.SetActive (false);
		yield return new WaitForSeconds(0.5f);
		playerObject.SetActive (false);
		yield return new WaitForSeconds (0.8f);
		// SaveData Event
		DataManager.Save();
		Inventory.Instance.SaveInventory();
		LoadingScreenManager.LoadScene(stage);
	}
	// button event
	// dialogWindow
	public void DialogButtonEvent() {
		// Refreshes the field unlocks, then LinkCharacterImage fills in the dialog before the
		// window is activated. Quest checks are skipped once questAllFinish is 1.
		FieldButtonOpen();
		stateRoot.SetActive(false);
		dialogButton.SetActive (false);
		joystick.SetActive(false);
		LinkCharacterImage();
		dialogWindow.SetActive (true);
		if(PlayerData.Instance.questAllFinish == 0) {
			qManager.QuestCheck();
		}
		CurrentItemView();
	}
	// stateRoot
	public void CouponButtonEvent() {
		joystick.SetActive (false);
		stateRoot.SetActive (false);
		couponWindowRoot.SetActive (true);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	/// <summary>
	/// Loads build index 42 directly through SceneManager after saving. It skips the teleport
	/// coroutine and the LoadingScreenManager used by the other scene changes.
	/// </summary>
	public void ShopButtonEvent() {
		// SaveData Event
		DataManager.Save();
		Inventory.Instance.SaveInventory();
		UnityEngine.SceneManagement.SceneManager.LoadScene (42);
	}
	/// <summary>
	/// CalcState runs before the gold text is set and the equipment window opens.
	/// </summary>
	public void EquipButtonEvent() {
		CharacterPanel.Instance.CalcState();
		// Current Inventory Gold Text
		inventoryGoldText.text = PlayerData.Instance.playerGold.ToString();
		joystick.SetActive (false);
		stateRoot.SetActive (false);
		equipWindow.SetActive (true);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void SaleButtonEvent() {
		joystick.SetActive (false);
		stateRoot.SetActive (false);
		saleWindow.SetActive (true);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	/// <summary>
	/// The four crafting handlers share one pattern: they open itemMakeBar and their own window,
	/// close the dialog and quest view, and refresh the counts. XButtonEvent closes all of them
	/// again.
	/// </summary>
	public void SmithyButtonEvent() {
		itemMakeBar.SetActive (true);
		smithyWindow.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void MakeKitButtonEvent() {
		itemMakeBar.SetActive (true);
		makeKitWindow.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void MakeGemButtonEvent() {
		itemMakeBar.SetActive (true);
		makeGemWindow.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void MakeItemButtonEvent() {
		itemMakeBar.SetActive (true);
		makeItemWindow.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void MerchantButtonEvent() {
		merchantWindow.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void RulletButtonEvent() {
		rulletWindow.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	public void ChipItemShopButtonEvent() {
		chipItemShopWindowRoot.SetActive(true);
		dialogWindow.SetActive (false);
		questViewWindow.SetActive (false);
		CurrentItemView();
	}
	/// <summary>
	/// With no battle tickets, the dialog text shows entry 536 and nothing else changes. Otherwise
	/// isBattle, isWinnig and successiveCount are reset to 0 and saved before build index 39 loads;
	/// the ticket count is not changed here.
	/// </summary>
	public void BattleButtonEvent() {
		// SaveData and Set Win or Loss.
		// PVP Tournament don't get result.
		if(PlayerData.Instance.battleticket <= 0) {
			dialogText.text = MultiLanguage(536);
			return;
		}
		PlayerData.Instance.isBattle = 0;
		PlayerData.Instance.isWinnig = 0;
		PlayerData.Instance.successiveCount = 0;
		DataManager.Save();
		Inventory.Instance.SaveInventory();
		LoadingScreenManager.LoadScene(39);
	}
	/// <summary>
	/// The quest button state follows questWay. At 0 the accept button shows; at 1 the complete
	/// button shows only when questCount equals the quest's required count, e.g. 5 of 5. With
	/// questWay 1 and 3 of 5, neither button is changed here. QuestData is indexed by questLevel,
	/// so that entry must exist.
	/// </summary>
	public void QuestButtonEvent() {
		robotSelectWindow.SetActive(false);
		dialogWindow.SetActive (false);
		questWindow.SetActive(true);
		questViewWindow.SetActive (false);
		qManager.QuestUI();
		CurrentItemView();
		if(PlayerData.Instance.questWay == 0) {
			questAcceptButton.SetActive(true);
			questCompleteBtutton.SetActive(false);
		}
		if(PlayerData.Instance.questWay == 1) {
			if(PlayerData.Instance.questCount == DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount) {
				questCompleteBtutton.SetActive(true);
				questAcceptButton.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Accepting requires playerLevel to be at least the quest's required level; e.g. level 12
	/// against a requirement of 15 opens cuationWindow instead. On success the count resets,
	/// questWay becomes 1, a sound plays, the quest tracker opens and XButtonEvent closes the
	/// windows.
	/// </summary>
	public void QuestAcceptEvent() {
		if(PlayerData.Instance.playerLevel >= DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questLevel) {
			PlayerData.Instance.questCount = 0;
			PlayerData.Instance.questWay = 1;
			qManager.QuestUI();
			if(PlayerData.Instance.questAllFinish == 0) {
				qManager.QuestCheck();
			}
			questAcceptButton.SetActive(false);
			_aSource.PlayOneShot(aClip);
			questWindow.SetActive(false);
			questRoot.SetActive(true);
			qView.QuestStatusView();
			CurrentItemView();
			// guideQuest
			if(PlayerData.Instance.guideQuestCount > 9) {
				// Guide quest progress is rechecked here only once guideQuestCount is past 9.
				Gprocess.CheckQuest();
			}
			XButtonEvent();
		}
		if(PlayerData.Instance.playerLevel < DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questLevel) {
			cuationWindow.SetActive(true);
		}
	}
	/// <summary>
	/// Completes the current quest only while questLevel is at most questMaxLevel. It grants the
	/// rewards, closes the quest windows, advances questLevel, refreshes quest marks and status,
	/// saves, and then returns to the joystick state through XButtonEvent.
	/// </summary>
	public void QuestCompleteEvent() {
		// Rewards are read from QuestData at the current questLevel, so they must be added before
		// the questLevel increment below.
		if(PlayerData.Instance.questLevel <= questMaxLevel) {
			questResultWindow.SetActive(true);
			PlayerData.Instance.questCount = 0;
			PlayerData.Instance.questWay = 0;
			PlayerData.Instance.currentExp += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questExp;
			PlayerData.Instance.playerGold += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGold;
			PlayerData.Instance.gemTopas += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGem;
			PlayerData.Instance.ticket += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTicket;
			PlayerData.Instance.hillKit += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questHillKit;
			PlayerData.Instance.boom += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questBoom;
			PlayerData.Instance.oil += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questOil;
			PlayerData.Instance.playerPoint += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questPoint;
			PlayerData.Instance.questKey += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questKey;
			questRoot.SetActive (false);
			questCompleteBtutton.SetActive(false);
			questWindow.SetActive(false);
			// Client Done.
			PlayerData.Instance.questLevel++;
			// Example: with questMaxLevel 150, completing level 150 makes it 151. That exceeds the
			// maximum, so questLevel becomes 199, questKey is overwritten with 30 whatever key
			// reward was just added, and questAllFinish becomes 1.
			if(PlayerData.Instance.questLevel > questMaxLevel) {
				PlayerData.Instance.questLevel = 199;
				PlayerData.Instance.questKey = 30;
				PlayerData.Instance.questAllFinish = 1;
			}
			// Quest Marks Event
			qManager.QuestMarksAllHide();
			qManager.QuestCheck();
			// QuestUIViewList Change
			pView.StatusUiView();
			Gprocess.CheckQuest();
			// Only DataManager is saved here; the inventory save happens inside XButtonEvent on
			// the next line, when its window conditions let it run.
			DataManager.Save();
			XButtonEvent();
		}
		// This check runs even when the block above is skipped, so once everything is finished,
		// each call hides the quest marks again.
		if(PlayerData.Instance.questAllFinish == 1) {
			qManager.QuestMarksAllHide();
		}
	}
	/// <summary>
	/// Does nothing while statusResultwindow is open or the item bar is playing. Otherwise it turns
	/// the joystick, stateRoot and quest view on and every window and dialog button off. It sets
	/// firstStart to 1 from any value of 0 or below. Only the inventory is saved here.
	/// </summary>
	public void XButtonEvent() {
		if(statusResultwindow.activeSelf == false && iBar.isPlayBar == false) {
			joystick.SetActive (true);
			stateRoot.SetActive (true);
			equipWindow.SetActive (false);
			dialogWindow.SetActive (false);
			saleWindow.SetActive (false);
			robotSelectWindow.SetActive (false);
			smithyWindow.SetActive (false);
			makeKitWindow.SetActive (false);
			makeGemWindow.SetActive (false);
			makeItemWindow.SetActive (false);
			questWindow.SetActive (false);
			merchantWindow.SetActive (false);
			rulletWindow.SetActive (false);
			chipItemShopWindowRoot.SetActive(false);
			couponWindowRoot.SetActive(false);
			RankingWindowRoot.SetActive (false);
			itemMakeBar.SetActive (false);
			dialogButton.SetActive (false);
			smithyButton.SetActive (false);
			makeKitButton.SetActive (false);
			makeGemButton.SetActive (false);
			makeItemButton.SetActive (false);
			battleButton.SetActive (false);
			rulletButton.SetActive(false);
			enterButton.SetActive (false);
			merchantButton.SetActive(false);
			chipItemShopButton.SetActive(false);
			fieldRoot.SetActive (false);
			CurrentItemView();
			questButton.SetActive(false);
			cuationWindow.SetActive(false);
			firstDialogText.SetActive (false);
			questViewWindow.SetActive (true);
			pView.StatusUiView();
			if(PlayerData.Instance.firstStart <= 0) {
				PlayerData.Instance.firstStart = 1;
			}
			// SaveData Event
			Inventory.Instance.SaveInventory();
		}
	}
	/// <summary>
	/// stageNum comes from LinkCharacterImage, so DialogButtonEvent must run first. Branches are
	/// tried in the order gem, slot, card, dungeon. Gem, slot and card each need a ticket, spent
	/// only on success; slot and card also need 50 chips, checked but not spent. A flag with 0
	/// tickets falls through, so isGem alone reaches the final else and shows entry 425.
	/// </summary>
	public void EnterButtonEvent() {
		if(isGem == true && PlayerData.Instance.ticket > 0) {
			PlayerData.Instance.ticket--;
			DataManager.Save();
			Inventory.Instance.SaveInventory();
			Gprocess.GuideQuestCheck(6);
			LoadingScreenManager.LoadScene(stageNum);
		}
		else if(isSlot == true && PlayerData.Instance.ticket > 0) {
			// e.g. 49 chips shows entry 424 and keeps the ticket.
			if(PlayerData.Instance.playerChip >= 50) {
				PlayerData.Instance.ticket--;
				DataManager.Save();
				Inventory.Instance.SaveInventory();
				Gprocess.GuideQuestCheck(7);
				LoadingScreenManager.LoadScene(stageNum);
			}
			else {
				dialogText.text = MultiLanguage(424);
			}
		}
		else if(isCard == true && PlayerData.Instance.ticket > 0) {
			if(PlayerData.Instance.playerChip >= 50) {
				PlayerData.Instance.ticket--;
				DataManager.Save();
				Inventory.Instance.SaveInventory();
				Gprocess.GuideQuestCheck(8);
				LoadingScreenManager.LoadScene(stageNum);
			}
			else {
				dialogText.text = MultiLanguage(424);
			}
		}
		else if(isDungeon == true) {
			DataManager.Save();
			Inventory.Instance.SaveInventory();
			LoadingScreenManager.LoadScene(stageNum);
		}
		else {
			dialogText.text = MultiLanguage(425);
		}
	}

	/// <summary>
	/// Each resident branch sets a portrait index, a name entry and a random line from an inclusive
	/// range, and may add a service button. The quest button appears only if an active object with
	/// that resident's QuestMark name exists, since GameObject.Find ignores inactive objects. Place
	/// branches hide the portrait, set stageNum (card 1, gem 2, slot 3, dungeon 4) and show the
	/// enter button.
	/// </summary>
	void LinkCharacterImage() {
		if(isMicle == true) {
			makeItemButton.SetActive (true);
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [0];
			charName.text = MultiLanguage(215);
			dialogText.text = RandomMultiLanguage(403,407);
			if(GameObject.Find("MicleQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isCharles == true) {
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [1];
			charName.text = MultiLanguage(113);
			dialogText.text = RandomMultiLanguage(398,402);
			if(GameObject.Find("CharlesQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isMelisa == true) {
			makeGemButton.SetActive (true);
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [2];
			charName.text = MultiLanguage(213);
			dialogText.text = RandomMultiLanguage(374,377);
			if(GameObject.Find("MelisaQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isJames == true) {
			smithyButton.SetActive (true);
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [3];
			charName.text = MultiLanguage(212);
			dialogText.text = RandomMultiLanguage(360,367);
			if(GameObject.Find("JamesQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isTomas == true) {
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [4];
			charName.text = MultiLanguage(108);
			dialogText.text =  RandomMultiLanguage(352,359);
			if(GameObject.Find("TomasQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isJoseph == true) {
			robotSelectWindow.SetActive (true);
			battleButton.SetActive (true);
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [5];
			charName.text = MultiLanguage(214);
			dialogText.text = RandomMultiLanguage(368,373);
			if(GameObject.Find("JosephQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isJohn == true) {
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [6];
			charName.text = MultiLanguage(111);
			dialogText.text = RandomMultiLanguage(393,397);
			if(GameObject.Find("JohnQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isWilliam == true) {
			makeKitButton.SetActive (true);
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [7];
			charName.text = MultiLanguage(217);
			dialogText.text = RandomMultiLanguage(383,387);
			if(GameObject.Find("WilliamQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isElizabeth == true) {
			rulletButton.SetActive(true);
			charImage.SetActive (true);
			linkCharImage.sprite = charImages [8];
			charName.text = MultiLanguage(110);
			dialogText.text = RandomMultiLanguage(388,392);
			if(GameObject.Find("ElizabethQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		if(isPatricia == true) {
			charImage.SetActive (true);
			chipItemShopButton.SetActive(true);
			linkCharImage.sprite = charImages [9];
			charName.text = MultiLanguage(116);
			dialogText.text = RandomMultiLanguage(378,382);
			if(GameObject.Find("PatriciaQuestMark") != null) {
				questButton.SetActive(true);
			}
		}
		// The merchant uses the fixed line entry 531 and has no quest button check.
		if(isMerchant == true) {
			charImage.SetActive (true);
			merchantButton.SetActive (true);
			linkCharImage.sprite = charImages [10];
			charName.text = MultiLanguage(216);
			dialogText.text = MultiLanguage(531);
		}
		if (isCard == true) {
			stageNum = 1;
			charImage.SetActive (false);
			enterButton.SetActive (true);
			enterText.text = MultiLanguage(119);
			dialogText.text = MultiLanguage(426);
		}
		if(isSlot == true) {
			stageNum = 3;
			charImage.SetActive(false);
			enterButton.SetActive (true);
			enterText.text = MultiLanguage(119);
			dialogText.text = MultiLanguage(427);
		}
		if(isGem == true) {
			stageNum = 2;
			charImage.SetActive (false);
			enterButton.SetActive (true);
			enterText.text = MultiLanguage(119);
			dialogText.text = MultiLanguage(428);
		}
		// The field branch sets no stageNum, so stageNum keeps whatever value it already had.
		if (isField == true) {
			fieldRoot.SetActive (true);
			charImage.SetActive (false);
			dialogText.text = string.Empty;
			robotSelectWindow.SetActive (true);
		}
		if(isDungeon == true) {
			stageNum = 4;
			charImage.SetActive (false);
			enterButton.SetActive (true);
			enterText.text = MultiLanguage(119);
			dialogText.text = RandomMultiLanguage(408,414);
			robotSelectWindow.SetActive (true);
		}
		// DialogButtonEvent activates dialogWindow after this method returns, so closing it right
		// here would be undone. The Invoke with 0.01 seconds closes it after that activation.
		if(isRanking == true) {
			Invoke("DelayCloseDialogWindow",0.01f);
			RankingWindowRoot.SetActive(true);
			questViewWindow.SetActive (false);
		}
	}

	void DelayCloseDialogWindow() {
		dialogWindow.SetActive(false);
	}

	/// <summary>
	/// A purchase flag of 0 locks the matching robot and 1 unlocks it; any other value leaves the
	/// state the scene had. The stamp shown is robotSelect, which must be a valid robotStempImage
	/// index.
	/// </summary>
	void RobotImageCheck() {
		if(PlayerData.Instance.buySpeedRobot == 0) {
			robotLockImage[0].SetActive(true);
			robotSelectButton[0].SetActive(false);
		}
		if(PlayerData.Instance.buyHeavyRobot == 0) {
			robotLockImage[1].SetActive(true);
			robotSelectButton[1].SetActive(false);
		}
		if(PlayerData.Instance.buyBomberRobot == 0) {
			robotLockImage[2].SetActive(true);
			robotSelectButton[2].SetActive(false);
		}

		if(PlayerData.Instance.buySpeedRobot == 1) {
			robotLockImage[0].SetActive(false);
			robotSelectButton[0].SetActive(true);
		}
		if(PlayerData.Instance.buyHeavyRobot == 1) {
			robotLockImage[1].SetActive(false);
			robotSelectButton[1].SetActive(true);
		}
		if(PlayerData.Instance.buyBomberRobot == 1) {
			robotLockImage[2].SetActive(false);
			robotSelectButton[2].SetActive(true);
		}
		StempImageHide();
		robotStempImage[PlayerData.Instance.robotSelect].SetActive(true);
	}
	/// <summary>
	/// Hides every stamp, so after each select handler shows its own, only the new one stays
	/// visible.
	/// </summary>
	void StempImageHide() {
		for (int i = 0; i < robotStempImage.Length; i++) {
			robotStempImage[i].SetActive(false);
		}
	}
	/// <summary>
	/// The four select handlers store 0 to 3 in robotSelect and show the matching stamp. They do
	/// not read the purchase flags; RobotImageCheck hides the select buttons of unbought robots
	/// instead.
	/// </summary>
	public void ProtoSelectButton() {
		StempImageHide();
		PlayerData.Instance.robotSelect = 0;
		robotStempImage[0].SetActive(true);
	}
	public void SpeedSelectButton() {
		StempImageHide();
		PlayerData.Instance.robotSelect = 1;
		robotStempImage[1].SetActive(true);
	}
	public void HeavySelectButton() {
		StempImageHide();
		PlayerData.Instance.robotSelect = 2;
		robotStempImage[2].SetActive(true);
	}
	public void BomberSelectButton() {
		StempImageHide();
		PlayerData.Instance.robotSelect = 3;
		robotStempImage[3].SetActive(true);
	}
	/// <summary>
	/// Recomputes each cap as its total plus a percentage bonus, with the bonus truncated. For
	/// example, totalHealth 200 with optionHealth 15 gives 200 + 30 = 230, and health is refilled
	/// to that cap. Stamina, bombs and bullets are clamped to their caps and topped up from oil,
	/// boom and bullet; the hillKit cap is fixed at 2.
	/// </summary>
	public void SceneIniProcess() {
		// Player Setting
		PlayerData.Instance.currentMaxHealth = PlayerData.Instance.totalHealth + (int)(PlayerData.Instance.totalHealth * CharacterPanel.Instance.optionHealth * 0.01f);
		PlayerData.Instance.currentHealth = PlayerData.Instance.currentMaxHealth;
		// stamina Setting
		PlayerData.Instance.currentMaxStamina = PlayerData.Instance.totalStamina + (int)(PlayerData.Instance.totalStamina * CharacterPanel.Instance.optionStamina * 0.01f);
		if (PlayerData.Instance.currentStamina >= PlayerData.Instance.currentMaxStamina) {
			PlayerData.Instance.currentStamina = PlayerData.Instance.currentMaxStamina;
		}
		if (PlayerData.Instance.currentStamina < PlayerData.Instance.currentMaxStamina) {
			int staminaNeeded = 0;
			staminaNeeded = (int)(PlayerData.Instance.currentMaxStamina - PlayerData.Instance.currentStamina);
			// Example: a cap of 120 with current stamina 90 needs 30. With oil 50, stamina becomes
			// 120 and oil 20. With oil 10, the second branch runs instead, making stamina 100 and
			// oil 0. After the first branch runs, staminaNeeded is 0, so the second branch only runs
			// when the first did not.
			if (staminaNeeded <= PlayerData.Instance.oil) {
				PlayerData.Instance.currentStamina += staminaNeeded;
				PlayerData.Instance.oil -= staminaNeeded;
				staminaNeeded = 0;
			}
			if (staminaNeeded > PlayerData.Instance.oil) {
				PlayerData.Instance.currentStamina += PlayerData.Instance.oil;
				PlayerData.Instance.oil = 0;
				staminaNeeded = 0;
			}
		}
		// boom Setting
		PlayerData.Instance.currentLimitBoomEx = PlayerData.Instance.totalMaxBoom + (int)(PlayerData.Instance.totalMaxBoom * CharacterPanel.Instance.optionMaxboom * 0.01f);
		if (PlayerData.Instance.currentBoomEx >= PlayerData.Instance.currentLimitBoomEx) {
			PlayerData.Instance.currentBoomEx = PlayerData.Instance.currentLimitBoomEx;
		}
		if (PlayerData.Instance.currentBoomEx < PlayerData.Instance.currentLimitBoomEx) {
			int boomNeeded = 0;
			// Same pattern as stamina. A limit of 10 with 4 equipped needs 6; with a boom reserve
			// of 3, equipped becomes 7 and the reserve 0.
			boomNeeded = PlayerData.Instance.currentLimitBoomEx - PlayerData.Instance.currentBoomEx;
			if (boomNeeded <= PlayerData.Instance.boom) {
				PlayerData.Instance.currentBoomEx += boomNeeded;
				PlayerData.Instance.boom -= boomNeeded;
				boomNeeded = 0;
			}
			if (boomNeeded > PlayerData.Instance.boom) {
				PlayerData.Instance.currentBoomEx += PlayerData.Instance.boom;
				PlayerData.Instance.boom = 0;
				boomNeeded = 0;
			}
		}
		// bullet Setting
		PlayerData.Instance.currentLimitBulletEx = PlayerData.Instance.totalMaxBullet + (int)(PlayerData.Instance.totalMaxBullet * CharacterPanel.Instance.optionMaxbullet * 0.01f);
		if (PlayerData.Instance.currentBulletEx >= PlayerData.Instance.currentLimitBulletEx) {
			PlayerData.Instance.currentBulletEx = PlayerData.Instance.currentLimitBulletEx;
		}
		if (PlayerData.Instance.currentBulletEx < PlayerData.Instance.currentLimitBulletEx) {
			int bulletNeeded = 0;
			bulletNeeded = PlayerData.Instance.currentLimitBulletEx - PlayerData.Instance.currentBulletEx;
			if (bulletNeeded <= PlayerData.Instance.bullet) {
				PlayerData.Instance.currentBulletEx += bulletNeeded;
				PlayerData.Instance.bullet -= bulletNeeded;
				bulletNeeded = 0;
			}
			if (bulletNeeded > PlayerData.Instance.bullet) {
				PlayerData.Instance.currentBulletEx += PlayerData.Instance.bullet;
				PlayerData.Instance.bullet = 0;
				bulletNeeded = 0;
			}
		}
		// hillKit
		if(PlayerData.Instance.currentHillKitEx >= 2) {
			PlayerData.Instance.currentHillKitEx = 2;
		}
		// Example: 0 equipped and a reserve of 1 needs 2, which exceeds 1, so equipped becomes 1
		// and the reserve 0.
		if(PlayerData.Instance.currentHillKitEx < 2) {
			int hillKitNeeded = 0;
			hillKitNeeded = 2 - PlayerData.Instance.currentHillKitEx;
			if(hillKitNeeded <= PlayerData.Instance.hillKit) {
				PlayerData.Instance.currentHillKitEx += hillKitNeeded;
				PlayerData.Instance.hillKit -= hillKitNeeded;
				hillKitNeeded = 0;
			}
			if(hillKitNeeded > PlayerData.Instance.hillKit) {
				PlayerData.Instance.currentHillKitEx += PlayerData.Instance.hillKit;
				PlayerData.Instance.hillKit = 0;
				hillKitNeeded = 0;
			}
		}
		pView.levelUpFx.SetActive(false);
	}
	/// <summary>
	/// Fills fixed labels from LanguageData. uiText needs indices 0 to 30, with 29 skipped here.
	/// chaShopText needs 0 to 17, and entries 9 to 16 all use entry 156. rankingText needs 0 to 10,
	/// taken from the consecutive entries 311 to 321.
	/// </summary>
	public void LanguageChange() {
		uiText[0].text = MultiLanguage(106);
		uiText[1].text = MultiLanguage(115);
		uiText[2].text = MultiLanguage(108);
		uiText[3].text = MultiLanguage(556);
		uiText[4].text = MultiLanguage(107);
		uiText[5].text = MultiLanguage(110);
		uiText[6].text = MultiLanguage(109);
		uiText[7].text = MultiLanguage(113);
		uiText[8].text = MultiLanguage(111);
		uiText[9].text = MultiLanguage(112);
		uiText[10].text = MultiLanguage(114);
		uiText[11].text = MultiLanguage(197);
		uiText[12].text = MultiLanguage(194);
		uiText[13].text = MultiLanguage(195);
		uiText[14].text = MultiLanguage(196);
		uiText[15].text = MultiLanguage(193);
		uiText[16].text = MultiLanguage(155);
		uiText[17].text = MultiLanguage(211);
		uiText[18].text = MultiLanguage(120);
		uiText[19].text = MultiLanguage(205);
		uiText[20].text = MultiLanguage(218);
		uiText[21].text = MultiLanguage(137);
		uiText[22].text = MultiLanguage(154);
		uiText[23].text = MultiLanguage(206);
		uiText[24].text = MultiLanguage(207);
		uiText[25].text = MultiLanguage(208);
		uiText[26].text = MultiLanguage(209);
		uiText[27].text = MultiLanguage(210);
		uiText[28].text = MultiLanguage(415);
		uiText[30].text = MultiLanguage(553);
		chaShopText[0].text = MultiLanguage(310);
		chaShopText[1].text = MultiLanguage(190);
		chaShopText[2].text = MultiLanguage(191);
		chaShopText[3].text = MultiLanguage(47);
		chaShopText[4].text = MultiLanguage(192);
		chaShopText[5].text = MultiLanguage(13);
		chaShopText[6].text = MultiLanguage(38);
		chaShopText[7].text = MultiLanguage(147);
		chaShopText[8].text = MultiLanguage(148);
		chaShopText[9].text = MultiLanguage(156);
		chaShopText[10].text = MultiLanguage(156);
		chaShopText[11].text = MultiLanguage(156);
		chaShopText[12].text = MultiLanguage(156);
		chaShopText[13].text = MultiLanguage(156);
		chaShopText[14].text = MultiLanguage(156);
		chaShopText[15].text = MultiLanguage(156);
		chaShopText[16].text = MultiLanguage(156);
		chaShopText[17].text = MultiLanguage(532);
		// Ranking Text
		rankingText[0].text = MultiLanguage(311);
		rankingText[1].text = MultiLanguage(312);
		rankingText[2].text = MultiLanguage(313);
		rankingText[3].text = MultiLanguage(314);
		rankingText[4].text = MultiLanguage(315);
		rankingText[5].text = MultiLanguage(316);
		rankingText[6].text = MultiLanguage(317);
		rankingText[7].text = MultiLanguage(318);
		rankingText[8].text = MultiLanguage(319);
		rankingText[9].text = MultiLanguage(320);
		rankingText[10].text = MultiLanguage(321);
	}

	/// <summary>
	/// Korean and Japanese system languages read their own columns; every other language falls back
	/// to English. num must be a valid LanguageData index.
	/// </summary>
	public string MultiLanguage(int num) {
		string text = string.Empty;
		if (Application.systemLanguage == SystemLanguage.Korean) {
			text = DataManager.Instance.eData.LanguageData [num].korLanguage;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			text = DataManager.Instance.eData.LanguageData [num].jarLanguage;
		} else {
			text = DataManager.Instance.eData.LanguageData [num].engLanguage;
		}
		return text;
	}

	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so max+1 makes the range
	/// inclusive: (403, 407) picks one of five entries.
	/// </summary>
	public string RandomMultiLanguage(int min,int max) {
		string text = string.Empty;
		int i = Random.Range(min,max+1);
		if (Application.systemLanguage == SystemLanguage.Korean) {
			text = DataManager.Instance.eData.LanguageData [i].korLanguage;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			text = DataManager.Instance.eData.LanguageData [i].jarLanguage;
		} else {
			text = DataManager.Instance.eData.LanguageData [i].engLanguage;
		}
		return text;
	}

	// questviewWindowRoot Button
	public void GuideButtonEvent() {
		// Toggles questviewWindowRoot on each call.
		if(questviewWindowRoot.activeSelf == true) {
			questviewWindowRoot.SetActive(false);
		}
		else if(questviewWindowRoot.activeSelf == false) {
			questviewWindowRoot.SetActive(true);
		}
	}
}
