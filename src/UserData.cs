using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class UserData : MonoBehaviour
{
	// 사운드 재생
	public AudioSource _sSource;
	// 책 구입을 재생함
	public AudioClip aClip;

	// 미니게임 획득 횟수
	public int gameCount;

	// 뷰활의서 칩가격
	public int respawnChip;
	// 도전장 칩가격 
	public int battleticketChip;
	// 입장권 칩가격
	public int ticketChip;
	// 토파즈 가격 
	public int topazChip;
	
	// 부활의 서
	public int respawnbook;
	// 도전장
	public int battleticket;
	// 입장권
	public int ticket;
	// 토파즈(보석)
	public int topaz;

	// 구입완료 창
	public GameObject cuationWindow;
	public GameObject cuationText;

	public VegasSlots bSlots;
	// Instance of the UserInfo
	public TextMesh coinText;
	public TextMesh levelText;
	public TextMesh expText;
	public SpriteRenderer expBar;

	// Instance of the Audio Clips
	public AudioInfo[] audioInfo;

	// Variables to Hold User information
	public int coins = 0;
	/// <summary>
	/// The shown coin count, which climbs toward coins for the count-up animation.
	/// </summary>
	public float fluxCoins = 0;

	[HideInInspector]
	public int level = 0;
	[HideInInspector]
	public float experience = 0;
	[HideInInspector]
	public float lastLevelExperience = 0;
	[HideInInspector]
	public float experienceToLevel = 0;

	[HideInInspector]
	public int incrementMuliplier = 0;

	// Functions that executes once when the script is loaded
	public void Awake ()
	{
		gameCount = PlayerPrefs.GetInt("miniGameCount");
		coins = PlayerPrefs.GetInt("playerChip");

		// 보유 부활의서수량
		respawnbook = PlayerPrefs.GetInt("respawnbook");
		// 보유 도전장 수량
		battleticket = PlayerPrefs.GetInt("battleticket");
		// 보유 입장권 수량
		ticket = PlayerPrefs.GetInt("ticket");
		// 보유 토파즈(젬)
		topaz = PlayerPrefs.GetInt("gemTopas");

		// A missing saved level defaults to 1, which is what Lobby compares against levelToUnlock.
		level = PlayerPrefs.GetInt("Level", 1);
		experience = PlayerPrefs.GetInt("Experience", 0);
		// The threshold always starts at 2000 and lastLevelExperience at 0 on load, so an earlier
		// level-up's doubling is not restored.
		experienceToLevel = 2000;

		fluxCoins = coins;

		float experiencePercent = experience - lastLevelExperience;
		float experienceDivision = experienceToLevel - lastLevelExperience;
		// Bar fill equals progress within the current level divided by that level's span; 500 of
		// 2000 gives a scale of 0.25.
		expBar.transform.localScale = new Vector3 (experiencePercent / experienceDivision, 1, 1);

		UpdateUserInfo ();
	}

	public void Start(){
		bSlots = GameObject.FindWithTag("CameraRoot").GetComponent<VegasSlots>();
	}

	// Here we can setup for coin animation or anything else that would require a user to know when the method is called
	public void Update ()
	{
		if (fluxCoins < coins)
		{
			// The step is speed * 10 per second; when speed is 0 the value never moves, which is
			// why AddCoins callers pass increment false with 0.
			fluxCoins = Mathf.MoveTowards(fluxCoins, coins, incrementMuliplier * Time.deltaTime);
			coinText.GetComponent<TextMesh>().text = fluxCoins.ToString();

			if (!GetComponent<AudioSource>().isPlaying)
			{
				if (audioInfo.Length > 0 && GetComponent<AudioSource>().clip != audioInfo[0].audioClip)
				{
					GetComponent<AudioSource>().clip = audioInfo[0].audioClip;
					GetComponent<AudioSource>().volume = audioInfo[0].audioVolume * 0.01f;
				}

				GetComponent<AudioSource>().Play();
			}
		}

		// Spending lowers coins under the shown value; this snaps it down with no animation.
		if (fluxCoins > coins)
			fluxCoins = coins;

		if (fluxCoins == coins && GetComponent<AudioSource>().loop)
			GetComponent<AudioSource>().loop = false;

	}

	// For when you need to add coins to the user, set speed to 0 for instant change
	public void AddCoins (float amount, bool increment, int speed)
	{
		// The fraction of amount is dropped.
		coins += (int)amount;

		incrementMuliplier = speed * 10;

		// With increment false the display jumps straight to the new total.
		if (increment == false)
			fluxCoins = coins;

		UpdateUserInfo ();
	}

	// For when you need to add experience
	public void AddExperience (float amount)
	{
		experience += amount;

		// Only one level is gained per call; a large gain leaves experience above the new
		// threshold until the next call.
		if (experience >= experienceToLevel)
		{
			level += 1;
			lastLevelExperience = experienceToLevel;
			// Each level doubles the threshold: 2000, 4000, 8000, giving a level span of 2000,
			// then 4000.
			experienceToLevel *= 2;
		}

		UpdateUserInfo ();

		float experiencePercent = experience - lastLevelExperience;
		float experienceDivision = experienceToLevel - lastLevelExperience;

		expBar.transform.localScale = new Vector3 (experiencePercent / experienceDivision, 1, 1);

	}

	// Makesure to call this whenever changing information about the User
	public void UpdateUserInfo ()
	{
		// Shows fluxCoins, not coins, so during a count-up the text matches the animation.
		coinText.GetComponent<TextMesh>().text = fluxCoins.ToString();
		levelText.GetComponent<TextMesh>().text = level.ToString();
		expText.GetComponent<TextMesh>().text = experience.ToString("n0") + " / " + experienceToLevel.ToString("n0");
	}

	// 부활의 서 판매
	public void RespawnItemSaleButton(){
		// 구입 완료 창 
		// While the message window is open, further purchase clicks do nothing until it is closed.
		if(cuationWindow.activeInHierarchy){
			return;
		}
		
		// 보유 칩이 부활의 서 가격 이상인 경우 
		if(coins >= respawnChip){
			_sSource.PlayOneShot(aClip);
			// 보유 칩에서 소모칩을 차감한다. 
			coins = coins - respawnChip;
			
			// 아이템 1개를 추가한다. 
			respawnbook++;
			
			// Chip deductions and item counts stay only in memory until SlotMachineDataSave stores
			// them.
			coinText.GetComponent<TextMesh>().text = coins.ToString();
			
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "부활의 서를 구입했습니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "復活の本を購入しました.";
			else
				cuationText.GetComponent<Text>().text = "I bought a book of R.";

			cuationWindow.SetActive(true);
		}
		// 보유 칩이 부활의 서 가격보다 적은 경우 
		else if(coins < respawnChip){
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "소지한 칩이 부족합니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "チップが不足します.";
			else
				cuationText.GetComponent<Text>().text = "There is a shortage of chips.";

			cuationWindow.SetActive(true);
			return;
		}
	}
	
	// 도전장 판매
	public void BattleTicketSaleButton(){
		// 구입 완료 창 
		if(cuationWindow.activeInHierarchy){
			return;
		}
		
		// 보유 칩이 도전장 가격 이상인 경우 
		if(coins >= battleticketChip){
			_sSource.PlayOneShot(aClip);
			// 보유 칩에서 소모칩을 차감한다.
			coins = coins - battleticketChip;
			
			// 아이템 1개를 추가한다. 
			battleticket++;
			
			coinText.GetComponent<TextMesh>().text = coins.ToString();
			
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "도전장을 구입했습니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "挑戦状を購入しました.";
			else
				cuationText.GetComponent<Text>().text = "I bought a challenge letter.";

			cuationWindow.SetActive(true);
		}
		// 보유 칩이 도전장 가격보다 적은 경우
		else if(coins < battleticketChip){
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "소지한 칩이 부족합니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "チップが不足します.";
			else
				cuationText.GetComponent<Text>().text = "There is a shortage of chips.";

			cuationWindow.SetActive(true);
			return;
		}
	}
	
	// 입장권 판매
	public void TicketSaleButton(){
		// 구입 완료 창 
		if(cuationWindow.activeInHierarchy){
			return;
		}
		
		// 보유 칩이 입장권 가격 이상인 경우		
		if(coins >= ticketChip){
			_sSource.PlayOneShot(aClip);
			// 보유 칩에서 소모칩을 차감한다.
			coins = coins - ticketChip;
			
			// 아이템 1개를 추가한다. 
			ticket++;
			
			coinText.GetComponent<TextMesh>().text = coins.ToString();
			
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "입장권을 구입했습니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "入場券を購入しました.";
			else
				cuationText.GetComponent<Text>().text = "I bought an admission ticket.";

			cuationWindow.SetActive(true);
		}
		// 보유 칩이 입장권 가격보다 적은 경우
		else if(coins < ticketChip){
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "소지한 칩이 부족합니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "チップが不足します.";
			else
				cuationText.GetComponent<Text>().text = "There is a shortage of chips.";

			cuationWindow.SetActive(true);
			return;
		}
	}
	
	// 토파즈 판매
	public void TopazSaleButton(){
		// 구입 완료 창
		if(cuationWindow.activeInHierarchy){
			return;
		}
		
		// 보유 칩이 토파즈 가격 이상인 경우 
		if(coins >= topazChip){
			_sSource.PlayOneShot(aClip);
			// 보유 칩에서 소모칩을 차감한다. 
			coins = coins - topazChip;
		
			// 아이템 1개를 추가한다. 
			topaz++;
		
			coinText.GetComponent<TextMesh>().text = coins.ToString();

			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "토파즈를 구입했습니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "トパーズを購入しました.";
			else
				cuationText.GetComponent<Text>().text = "I purchased Topaz.";

			cuationWindow.SetActive(true);
		}
		// 보유 칩이 토파즈 가격보다 적은 경우
		else if(coins < topazChip){
			if(Application.systemLanguage == SystemLanguage.Korean)
				cuationText.GetComponent<Text>().text = "소지한 칩이 부족합니다.";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				cuationText.GetComponent<Text>().text = "チップが不足します.";
			else
				cuationText.GetComponent<Text>().text = "There is a shortage of chips.";

			cuationWindow.SetActive(true);
			return;
		}
	}
	
	public void XButtonProcess () {
		bSlots.isOpenWindow = false; 

		// Closing the shop window saves chips and items.
		SlotMachineDataSave ();
	}
	
	// 슬롯머신 게임환경 저장	
	public void SlotMachineDataSave (){
		//유저 데이터 저장
		PlayerPrefs.SetInt("playerChip", coins);
		
		// 업데이트된 부활의 서를 저장
		PlayerPrefs.SetInt("respawnbook", respawnbook); 
		// 업데이트된 도전장을 저장
		PlayerPrefs.SetInt("battleticket", battleticket);
		// 업데이트된 입장권을 저장
		PlayerPrefs.SetInt("ticket", ticket);
		// 업데이트된 토파즈(보석)을 저장
		PlayerPrefs.SetInt("gemTopas", topaz);
		// 임시 저장
		PlayerPrefs.Save();
	}

	// 앱이 종료될 때 작동함
	public void OnApplicationQuit (){
		// 슬롯머신 화면에서 종료하는 경우 저장함
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SlotMachine")
			SlotMachineDataSave ();
	}
}
