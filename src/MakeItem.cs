/******************************************************************
 * MakeItem.cs
 * 아이템 제작시에 필요한 재료가 충분한지 체크
 * 그리고 아이템을 제작한다
 *******************************************************************/
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Crafting panel for heal kits, bombs, bullets and oil, and a sale of monster oil for gold. Each
/// button checks gold and materials on the PlayerData singleton, deducts them, adds the product and
/// sets ItemBar.Instance.isPlayBar. Prices are scaled by player level each time the panel is
/// enabled and restored when it is disabled. Disabling the panel also refills the equipped slots
/// from the stockpiles.
/// </summary>
public class MakeItem : MonoBehaviour {

    /// <summary>
    /// Receives a guide-quest progress report after a bomb, bullet or oil is crafted.
    /// </summary>
    public GuideWindowProcess Gprocess;
    //사운드 파일을 받아온다
    public AudioClip aClip;
    //오디오소스
    private AudioSource _aSource;
    //골드 수치
    public int hillKitGold = 100;
    /// <summary>
    /// OnEnable scales these base prices by player level, and OnDisable writes the same literals
    /// back, so the scaling does not compound from one opening to the next as long as each enable
    /// is matched by a disable.
    /// </summary>
    public int boomGold = 4;
    public int bulletGold = 4;
    public int OilGold = 14;
    //재료가 부족할 수도 있다는 경고창을 연다
    public GameObject cautionWindow;
    /// <summary>
    /// Four price labels in the order heal kit, bomb, bullet, oil, filled by OnEnable, so the array
    /// needs at least four entries.
    /// </summary>
    public Text[] goldTexts;
    private PlayerStatusUIView _pView;
    /// <summary>
    /// True only while CautionView is showing the warning; every button returns early while it is
    /// set, so rapid clicks during the half-second warning are ignored.
    /// </summary>
    public bool isCaution = false;
    //언어 텍스트 받아오기
    public Text[] uiText;

    /// <summary>
    /// Needs an AudioSource on this same object and a PlayerStatusUIView on an object tagged
    /// Canvas; OnDisable and ItemSound use both references directly.
    /// </summary>
    void Awake()
    {
        _aSource = GetComponent<AudioSource>();
        _pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
    }

    void Start () {
        //UI언어를 변환시켜준다
        LanguageChange();
	}
	
    /// <summary>
    /// Unity stops running coroutines when the object is deactivated, so a warning cut short would
    /// leave the window up and isCaution stuck; resetting both here undoes that.
    /// </summary>
    void OnEnable()
    {
        //시작할 때 캡션 윈도우를 비활성화 한다
        cautionWindow.SetActive(false);
        this.isCaution = false;
        //이번 레벨의 제작 가격을 표시해준다
        hillKitGold *= PlayerData.Instance.playerLevel;
        // The heal kit price is multiplied by level, while the other three get the level added: at
        // level 3 the heal kit costs 300, the bomb and bullet 7 each, and oil 17.
        boomGold += PlayerData.Instance.playerLevel;
        bulletGold += PlayerData.Instance.playerLevel;
        OilGold += PlayerData.Instance.playerLevel;
        goldTexts[0].text = hillKitGold.ToString();
        goldTexts[1].text = boomGold.ToString();
        goldTexts[2].text = bulletGold.ToString();
        goldTexts[3].text = OilGold.ToString();
    }
    /// <summary>
    /// Runs when the panel closes and restores the base prices. Then, for each of stamina, bombs,
    /// bullets and heal kits, it recomputes the equipped cap, clamps the current amount down to it
    /// and tops it up from the matching stockpile. It redraws the status UI at the end.
    /// </summary>
    void OnDisable()
    {
        //제작 액수를 초기화 한다
        hillKitGold = 100;
        boomGold = 4;
        bulletGold = 4;
        OilGold = 14;
        //기름제작 창을 닫을 시에 스테미너 최대치가 등록되고
        //현재 기름이 최대치로 차 있지않으면 빠지기 전에 현재 기름을 최대치로 만들어 준다
        PlayerData.Instance.currentMaxStamina = PlayerData.Instance.totalStamina + (int)(PlayerData.Instance.totalStamina * CharacterPanel.Instance.optionStamina * 0.01f);

        // The cap is the base total plus an option percent, truncated: totalStamina 100 with
        // optionStamina 20 gives 100 + (int)(100 * 20 * 0.01f) = 120. Anything above the cap is
        // cut down to it.
        if (PlayerData.Instance.currentStamina >= PlayerData.Instance.currentMaxStamina)
        {
            PlayerData.Instance.currentStamina = PlayerData.Instance.currentMaxStamina;
        }
        if (PlayerData.Instance.currentStamina < PlayerData.Instance.currentMaxStamina)
        {
            int staminaNeeded = 0;
            // The (int) cast drops any fraction of the gap before it is compared with the oil
            // stockpile.
            staminaNeeded = (int)(PlayerData.Instance.currentMaxStamina - PlayerData.Instance.currentStamina);
            // If the stockpile covers the shortfall the gap is filled exactly. Otherwise all
            // remaining oil is poured in. Setting staminaNeeded to 0 keeps the second branch from
            // running after the first.
            if (staminaNeeded <= PlayerData.Instance.oil)
            {
                // With a cap of 120, current stamina 100 and oil 50, the gap is 20: stamina
                // becomes 120 and oil 30.
                PlayerData.Instance.currentStamina += staminaNeeded;
                PlayerData.Instance.oil -= staminaNeeded;
                staminaNeeded = 0;
            }
            if (staminaNeeded > PlayerData.Instance.oil)
            {
                // With the same gap of 20 but only 5 oil, this branch runs instead: stamina ends
                // at 105 and oil at 0.
                PlayerData.Instance.currentStamina += PlayerData.Instance.oil;
                PlayerData.Instance.oil = 0;
                staminaNeeded = 0;
            }
        }
        // The equipped bomb count uses the same cap rule with optionMaxboom, and the
        // clamp-then-refill steps below mirror the stamina block, drawing from the boom stockpile.
        PlayerData.Instance.currentLimitBoomEx = PlayerData.Instance.totalMaxBoom + (int)(PlayerData.Instance.totalMaxBoom * CharacterPanel.Instance.optionMaxboom * 0.01f);
        
        if (PlayerData.Instance.currentBoomEx >= PlayerData.Instance.currentLimitBoomEx)
        {
            PlayerData.Instance.currentBoomEx = PlayerData.Instance.currentLimitBoomEx;
        }
        if (PlayerData.Instance.currentBoomEx < PlayerData.Instance.currentLimitBoomEx)
        {
            int boomNeeded = 0;
            boomNeeded =  PlayerData.Instance.currentLimitBoomEx - PlayerData.Instance.currentBoomEx;
            // Example: with a limit of 10, 4 equipped and 3 in stock, the gap is 6. This branch is
            // skipped and the next one moves all 3, leaving 7 equipped and 0 in stock.
            if (boomNeeded <= PlayerData.Instance.boom)
            {
                PlayerData.Instance.currentBoomEx += boomNeeded;
                PlayerData.Instance.boom -= boomNeeded;
                boomNeeded = 0;
            }
            if (boomNeeded > PlayerData.Instance.boom)
            {
                PlayerData.Instance.currentBoomEx += PlayerData.Instance.boom;
                PlayerData.Instance.boom = 0;
                boomNeeded = 0;
            }
        }

        // The bullet cap uses optionMaxbullet and refills from the bullet stockpile in the same
        // way.
        PlayerData.Instance.currentLimitBulletEx = PlayerData.Instance.totalMaxBullet + (int)(PlayerData.Instance.totalMaxBullet * CharacterPanel.Instance.optionMaxbullet * 0.01f);
        if (PlayerData.Instance.currentBulletEx >= PlayerData.Instance.currentLimitBulletEx)
        {
            PlayerData.Instance.currentBulletEx = PlayerData.Instance.currentLimitBulletEx;
        }
        if (PlayerData.Instance.currentBulletEx < PlayerData.Instance.currentLimitBulletEx)
        {
            int bulletNeeded = 0;
            bulletNeeded = PlayerData.Instance.currentLimitBulletEx - PlayerData.Instance.currentBulletEx;
            if (bulletNeeded <= PlayerData.Instance.bullet)
            {
                PlayerData.Instance.currentBulletEx += bulletNeeded;
                PlayerData.Instance.bullet -= bulletNeeded;
                bulletNeeded = 0;
            }
            if (bulletNeeded > PlayerData.Instance.bullet)
            {
                PlayerData.Instance.currentBulletEx += PlayerData.Instance.bullet;
                PlayerData.Instance.bullet = 0;
                bulletNeeded = 0;
            }
        }

        // The equipped heal kit slot has a fixed cap of 2 with no option bonus. With 0 equipped
        // and 1 kit in stock, it ends at 1 equipped and 0 in stock.
        if (PlayerData.Instance.currentHillKitEx >= 2)
        {
            PlayerData.Instance.currentHillKitEx = 2;
        }
        if (PlayerData.Instance.currentHillKitEx < 2)
        {
            int hillKitNeeded = 0;
            hillKitNeeded = 2 - PlayerData.Instance.currentHillKitEx;
            if (hillKitNeeded <= PlayerData.Instance.hillKit)
            {
                PlayerData.Instance.currentHillKitEx += hillKitNeeded;
                PlayerData.Instance.hillKit -= hillKitNeeded;
                hillKitNeeded = 0;
            }
            if (hillKitNeeded > PlayerData.Instance.hillKit)
            {
                PlayerData.Instance.currentHillKitEx += PlayerData.Instance.hillKit;
                PlayerData.Instance.hillKit = 0;
                hillKitNeeded = 0;
            }
        }
        // Hides the level-up effect and redraws the status panel so the refilled values show at
        // once.
        _pView.levelUpFx.SetActive(false);
        _pView.StatusUiView();
    }
    //------------------------------
    // 회복 키트를 제작하는 버튼이 눌리면
    //------------------------------
    public void HillKitMakeButton()
    {
        // Clicks are ignored during a warning or while ItemBar.Instance.isPlayBar is set. Nothing
        // in this class sets that flag back to false.
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // Gold is compared against the level-scaled price from OnEnable. All five materials
            // need at least one unit, and a shortage of any one opens the warning instead.
            if (this.hillKitGold <= PlayerData.Instance.playerGold && PlayerData.Instance.stuffMushroom >= 1 && PlayerData.Instance.stuffBlue >= 1 && PlayerData.Instance.stuffWhite >= 1 && PlayerData.Instance.stuffGreen >= 1 && PlayerData.Instance.stuffVine >= 1)
            {
                // The sound coroutine waits one second before playing, while the deductions below
                // happen at once in this same call.
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.hillKitGold;
                PlayerData.Instance.stuffMushroom -= 1;
                PlayerData.Instance.stuffBlue -= 1;
                PlayerData.Instance.stuffWhite -= 1;
                PlayerData.Instance.stuffGreen -= 1;
                PlayerData.Instance.stuffVine -= 1;
                // Unlike the other three crafts, the heal kit adds one unit and sends no
                // guide-quest report.
                PlayerData.Instance.hillKit += 1;
            }
            else
            {
                StartCoroutine(CautionView());
            }
        }
        else
        {
            return;
        }
    }
    //------------------------------
    // 폭탄을 제작하는 버튼이 눌리면
    //------------------------------
    public void BomMakeButton()
    {
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // Needs one power box and one power bag plus the scaled bomb price. Success adds five
            // bombs to the stockpile, which OnDisable later draws from to refill the equipped
            // count.
            if (this.boomGold <= PlayerData.Instance.playerGold && PlayerData.Instance.stuffpowerBox >= 1 && PlayerData.Instance.stuffpowerBag >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.boomGold;
                PlayerData.Instance.stuffpowerBox -= 1;
                PlayerData.Instance.stuffpowerBag -= 1;
                PlayerData.Instance.boom += 5;
                Gprocess.GuideQuestCheck(1);
            }
            else
            {
                StartCoroutine(CautionView());
            }
        }
        else
        {
            return;
        }
    }
    //------------------------------
    // 포탄을 제작하는 버튼이 눌리면
    //------------------------------
    public void BulletMakeButton()
    {
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // One coal and one brim plus the scaled price yield five bullets for the stockpile
            // that OnDisable uses for the equipped bullet count.
            if (this.bulletGold <= PlayerData.Instance.playerGold && PlayerData.Instance.stuffCoal >= 1 && PlayerData.Instance.stuffBrim >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.bulletGold;
                PlayerData.Instance.stuffCoal -= 1;
                PlayerData.Instance.stuffBrim -= 1;
                PlayerData.Instance.bullet += 5;
                Gprocess.GuideQuestCheck(9);
            }
            else
            {
                StartCoroutine(CautionView());
            }
        }
        else
        {
            return;
        }
    }
    //------------------------------
    // 기름을 제작하는 버튼이 눌리면
    //------------------------------
    public void OilMakeButton()
    {
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // One monster oil plus the scaled price yields five oil, the stockpile OnDisable uses
            // to top up stamina.
            if (OilGold <= PlayerData.Instance.playerGold && PlayerData.Instance.stuffMonsterOil >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= OilGold;
                PlayerData.Instance.stuffMonsterOil -= 1;
                PlayerData.Instance.oil += 5;
                Gprocess.GuideQuestCheck(5);
            }
            else
            {
                StartCoroutine(CautionView());
            }
        }
        else
        {
            return;
        }
    }
    //몬스터 기름 팔기
    public void MonsterOilSaleButton()
    {
        // Sells in a fixed batch of 10 monster oil for 100 gold, not scaled by level. With fewer
        // than 10, the click returns without showing the warning window.
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            if (PlayerData.Instance.stuffMonsterOil >= 10)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.stuffMonsterOil -= 10;
                PlayerData.Instance.playerGold += 100;
            }
            else if (PlayerData.Instance.stuffMonsterOil < 10)
            {
                return;
            }
        }
        else
        {
            return;
        }
    }
    
    //--------------------------
    // 경고창 코루틴
    //--------------------------
    IEnumerator CautionView()
    {
        // Shows the warning for half a second; isCaution stays true for that span so the buttons
        // ignore clicks.
        this.isCaution = true;
        cautionWindow.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        this.isCaution = false;
        cautionWindow.SetActive(false);
    }
    //--------------------------
    // 사운드효과 코루틴
    //--------------------------
    IEnumerator ItemSound()
    {
        // Delays the craft sound by one second. If the panel is deactivated first, Unity stops the
        // coroutine and the sound never plays.
        yield return new WaitForSeconds(1.0f);
        _aSource.PlayOneShot(this.aClip);
    }
    //--------------------------------
    // 다중언어 전환
    //--------------------------------
    public void LanguageChange()
    {
        // Fills uiText by fixed index from rows of the language table, so the array needs at least
        // 24 entries in the order below. It runs once from Start, so the text follows the system
        // language at that moment.
        this.uiText[0].text = MultiLanguage(146);   //snakeTail
        this.uiText[1].text = MultiLanguage(147);   //goblinBicuspid
        this.uiText[2].text = MultiLanguage(148);   //thiefAcantholysis
        this.uiText[3].text = MultiLanguage(38);    //oil

        this.uiText[4].text = MultiLanguage(149);   //x4
        this.uiText[5].text = MultiLanguage(149);    //x4
        this.uiText[6].text = MultiLanguage(149);    //x4
        this.uiText[7].text = MultiLanguage(149);    //x4

        this.uiText[8].text = MultiLanguage(179);   //mushroom
        this.uiText[9].text = MultiLanguage(180);   //blue
        this.uiText[10].text = MultiLanguage(181);   //white
        this.uiText[11].text = MultiLanguage(182);   //green
        this.uiText[12].text = MultiLanguage(183);   //vine
        this.uiText[13].text = MultiLanguage(184);   //powerBox
        this.uiText[14].text = MultiLanguage(185);   //powerBag
        this.uiText[15].text = MultiLanguage(186);   //coal
        this.uiText[16].text = MultiLanguage(187);   //brim
        this.uiText[17].text = MultiLanguage(188);   //monsterOil

        this.uiText[18].text = MultiLanguage(150);  // Heeling
        this.uiText[19].text = MultiLanguage(151);  // Bomb
        this.uiText[20].text = MultiLanguage(152);  // Bullet
        this.uiText[21].text = MultiLanguage(153);   //oil
        this.uiText[22].text = MultiLanguage(154);  // sell
        this.uiText[23].text = MultiLanguage(199);  // insufficient ingredients
    }

    /// <summary>
    /// Picks the Korean or Japanese column by system language and falls back to English for every
    /// other language; num must be a valid index into LanguageData.
    /// </summary>
    public string MultiLanguage(int num)
    {
        string lanStr = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            lanStr = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            lanStr = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            lanStr = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }
        return lanStr;
    }
}
