/*
 * Runs the robot selection screen. Start fills the localized labels through MultiLanguage, loads
 * saved data and selects the first robot. Each of the four robot buttons shows one preview model,
 * its status bars and its combo names, and records the choice in one of four bool flags.
 * RobotSaleButton reads those flags to spend playerPoint and mark a robot as bought. isShopOpen
 * blocks robot switching, buying, reopening the shop and leaving while the shop or caution window
 * is up. The purchase buttons reach IAPManager only when the device reports carrier or LAN
 * reachability.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectManager : MonoBehaviour
{
    public GameObject shopButton;
    public GameObject cautionNetworkWindow;
    public GameObject shopWindow;                           // 로봇 구매창
    public GameObject cautionWindow;
    /// <summary>
    /// Indices 0 to 3 are shown by ProtoButton, SpeedButton, HeavyButton and BomberButton in that
    /// order, so the array needs at least four entries.
    /// </summary>
    public GameObject[] robots;                             // 각각의 게임 오브젝트가 저장되어 있는 배열
    public GameObject pointImage;                           // 포인트 이미지
    public Text robotpriceText;                             // 로봇상점에 가격을 저장하는 텍스트
    public Text[] linkItemText;                             // 왼편의 재화목록 텍스트
    public Text robotNameText;                              // 로봇상점에 로봇 이름이 저장된 텍스트
    /// <summary>
    /// Only indices 0 to 2 are written; every robot writes the same text index into slot 0.
    /// </summary>
    public Text[] comboText;                                // 1=콤보, 2=차지콤보, 3=차지히트콤보
    /// <summary>
    /// Indices 0 to 4 are written; each fill is a 0 to 1 fraction of the bar, e.g. 0.55 fills just
    /// over half.
    /// </summary>
    public Image[] statusImage;                             // 0=에너지, 1=방어력, 2=공격력, 3=방어력, 4=스피드 순서
    /// <summary>
    /// RobotHide clears all four selection flags and each select button then sets its own, so at
    /// most one is true after any selection.
    /// </summary>
    public bool isProto;                                    // 로봇상점에서 선택된 로봇이 무엇인지 체크
    public bool isSpeed;                                    // 로봇상점에서 선택된 로봇이 무엇인지 체크
    public bool isHeavy;                                    // 로봇상점에서 선택된 로봇이 무엇인지 체크
    public bool isBomber;                                   // 로봇상점에서 선택된 로봇이 무엇인지 체크
    /// <summary>
    /// Set when the shop or the caution window opens and cleared by their close buttons; while
    /// true, robot buttons, buying and GotoVillage return early.
    /// </summary>
    public bool isShopOpen;
    /// <summary>
    /// Start writes indices 0 to 23, so the array needs at least 24 entries.
    /// </summary>
    public Text[] uiText;

    // Use this for initialization
    void Start ()
    {
        //네트워크 체크 부분
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Offline, the five network-dependent labels (2 to 5 and 22) all get the same text;
            // when reachable they get their own texts below.
            uiText[2].text = MultiLanguage(548);
            uiText[3].text = MultiLanguage(548);
            uiText[4].text = MultiLanguage(548);
            uiText[5].text = MultiLanguage(548);
            uiText[22].text = MultiLanguage(548);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {                        
            // The carrier and LAN branches are identical, so any online state gives the same
            // labels.
            uiText[2].text = MultiLanguage(43);
            uiText[3].text = MultiLanguage(44);
            uiText[4].text = MultiLanguage(45);
            uiText[5].text = MultiLanguage(46);
            uiText[22].text = MultiLanguage(43);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            uiText[2].text = MultiLanguage(43);
            uiText[3].text = MultiLanguage(44);
            uiText[4].text = MultiLanguage(45);
            uiText[5].text = MultiLanguage(46);
            uiText[22].text = MultiLanguage(43);
        }

        // The shop button is hidden for all three Chinese system languages and shown for every
        // other language; RobotSaleButton likewise skips the caution window for them.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            shopButton.SetActive(false);
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            shopButton.SetActive(false);
        }
        else if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            shopButton.SetActive(false);
        }

        else
        {
            shopButton.SetActive(true);
        }

        // Saved data is loaded before the first robot is shown and before Update starts reading
        // PlayerData counts.
        DataManager.Load();
        // Shows the first robot as the default; it does nothing if isProto or isShopOpen is
        // already true, e.g. when set in the inspector.
        ProtoButton();
        shopWindow.SetActive(false);
        cautionWindow.SetActive(false);

        uiText[0].text = MultiLanguage(47);
        uiText[1].text = MultiLanguage(42);
        uiText[6].text = MultiLanguage(33);
        uiText[7].text = MultiLanguage(33);
        uiText[8].text = MultiLanguage(33);
        uiText[9].text = MultiLanguage(33);
        uiText[10].text = MultiLanguage(65);
        uiText[11].text = MultiLanguage(37);
        uiText[12].text = MultiLanguage(38);
        uiText[13].text = MultiLanguage(39);
        uiText[14].text = MultiLanguage(40);
        uiText[15].text = MultiLanguage(41);
        uiText[16].text = MultiLanguage(511);
        uiText[17].text = MultiLanguage(512);
        uiText[18].text = MultiLanguage(513);
        uiText[19].text = MultiLanguage(535);
        uiText[20].text = MultiLanguage(133);
        uiText[21].text = MultiLanguage(38);
        uiText[23].text = MultiLanguage(33);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Rewritten every frame so points, kits and oil from a purchase or coupon show at once,
        // e.g. "X 1500".
        linkItemText[0].text = "X " + PlayerData.Instance.playerPoint.ToString();
        linkItemText[1].text = "X " + PlayerData.Instance.normalKit.ToString();
        linkItemText[2].text = "X " + PlayerData.Instance.oil.ToString();
	}

    /// <summary>
    /// Every select button calls this before setting its own flag, which keeps exactly one preview
    /// model visible.
    /// </summary>
    void RobotHide() // 로봇 오브젝트를 모두 숨기는 함수
    {
        for (int i = 0; i < robots.Length; i++)
        {
            robots[i].SetActive(false);
        }

        isProto = false;
        isSpeed = false;
        isHeavy = false;
        isBomber = false;
    }

    /// <summary>
    /// Marks the current robot as owned: yellow text, the owned label and no point icon.
    /// ProtoButton calls it unconditionally, so the first robot always shows as owned.
    /// </summary>
    void PunchaseComplete()
    {
        robotpriceText.color = Color.yellow;
        robotpriceText.text = MultiLanguage(48);
        pointImage.SetActive(false);
    }

    /// <summary>
    /// 메인 상점 열기 버튼
    /// </summary>
    public void ShopButton() 
    {
        // Guards against reopening while the shop or caution window already holds isShopOpen.
        if (isShopOpen)
            return;

        shopWindow.SetActive(true);
        isShopOpen = true;
    }

    /// <summary>
    /// 메인 상점 닫기 버튼
    /// </summary>
    public void ShopCloseButton() 
    {
        shopWindow.SetActive(false);
        isShopOpen = false;
    }

    /// <summary>
    /// 포인트가 부족할 시 상점으로 가는 경고창 닫기 버튼
    /// </summary>
    public void CautionCloseButton() 
    {
        // The caution window sets isShopOpen when RobotSaleButton opens it, so closing it must
        // clear the flag or the robot buttons stay blocked.
        cautionWindow.SetActive(false);
        isShopOpen = false;
    }

    /// <summary>
    /// 포인트가 부족할 시 상점으로 가는 버튼
    /// </summary>
    public void ShopOpeninCautionButton() 
    {
        // isShopOpen stays true as the caution window hands over to the shop; only ShopCloseButton
        // clears it afterwards.
        cautionWindow.SetActive(false);
        shopWindow.SetActive(true);
        isShopOpen = true;
    }

    public void GotoVillage()   // 마을 씬으로 이동하는 함수
    {
        // Leaving is blocked while a window is open; the data is saved before the scene load so
        // purchases made here persist.
        if (isShopOpen)
            return;
        isShopOpen = false;
        DataManager.Save();
        LoadingScreenManager.LoadScene(44);
    }

    /// <summary>
    /// Acts on whichever robot flag is set. Its price checks are 1500, 2000 and 2500 points, each
    /// charged only while that robot's buy flag is 0.
    /// </summary>
    public void RobotSaleButton() // 상점에서 로봇을 구입했을때 라벨을 변경해주는 함수와 가격 차감, 그리고 로봇의 고유 아이디를 저장해주는 부분
    {
        if (isShopOpen)
            return;
        
            // The first robot has no price path, so the sale button does nothing while it is
            // selected.
            if (isProto)
                return;

        // Example: with 1800 points and buySpeedRobot 0, points drop to 300, the flag becomes 1
        // and the data is saved; the insufficient-points check below then fails because the flag
        // is now 1. With 1200 points, the caution window opens instead.
        if (isSpeed) // 포인트 체크하여 1500 이상이면 구매를 완료시키는 부분
        {
            if (PlayerData.Instance.buySpeedRobot == 1)
                return;

            if (PlayerData.Instance.buySpeedRobot == 0 && PlayerData.Instance.playerPoint >= 1500)
            {
                PlayerData.Instance.playerPoint -= 1500;
                PlayerData.Instance.buySpeedRobot = 1;
                PunchaseComplete();
                DataManager.Save();
            }
            if (PlayerData.Instance.buySpeedRobot == 0 && PlayerData.Instance.playerPoint < 1500)
            {
                // For the three Chinese languages the method ends without the caution window,
                // matching the shop button that Start hides for them.
                if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    return;
                }

                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    return;
                }

                if (Application.systemLanguage == SystemLanguage.Chinese)
                {
                    return;
                }

                else
                {
                    // Opening the caution window sets isShopOpen, which blocks robot switching
                    // until CautionCloseButton or ShopCloseButton clears it.
                    cautionWindow.SetActive(true);
                    isShopOpen = true;
                }

            }
        }

        // Same flow as the speed robot, at a price of 2000 points.
        if (isHeavy) // 포인트 체크하여 2000 이상이면 구매를 완료시키는 부분
        {
            if (PlayerData.Instance.buyHeavyRobot == 1)
                return;

            if (PlayerData.Instance.buyHeavyRobot == 0 && PlayerData.Instance.playerPoint >= 2000)
            {
                PlayerData.Instance.playerPoint -= 2000;
                PlayerData.Instance.buyHeavyRobot = 1;
                DataManager.Save();
                PunchaseComplete();
            }
            if (PlayerData.Instance.buyHeavyRobot == 0 && PlayerData.Instance.playerPoint < 2000)
            {
                if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    return;
                }

                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    return;
                }

                if (Application.systemLanguage == SystemLanguage.Chinese)
                {
                    return;
                }

                else
                {
                    cautionWindow.SetActive(true);
                    isShopOpen = true;
                }
            }
        }

        // Same flow, at a price of 2500 points; a player with exactly 2500 points can buy it and
        // is left with 0.
        if (isBomber) // 포인트 체크하여 2500 이상이면 구매를 완료시키는 부분
        {
            if (PlayerData.Instance.buyBomberRobot == 1)
                return;

            if (PlayerData.Instance.buyBomberRobot == 0 && PlayerData.Instance.playerPoint >= 2500)
            {
                PlayerData.Instance.playerPoint -= 2500;
                PlayerData.Instance.buyBomberRobot = 1;
                DataManager.Save();
                PunchaseComplete();
            }
            if (PlayerData.Instance.buyBomberRobot == 0 && PlayerData.Instance.playerPoint < 2500)
            {
                if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    return;
                }

                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    return;
                }

                if (Application.systemLanguage == SystemLanguage.Chinese)
                {
                    return;
                }

                else
                {
                    cautionWindow.SetActive(true);
                    isShopOpen = true;
                }
            }
        }
    }

    /// <summary>
    /// The first robot skips the ownership check and is always shown as purchased; its preview uses
    /// robots[0] and its own fill values.
    /// </summary>
    public void ProtoButton()
    {
        if (isProto || isShopOpen)
            return;

        RobotHide();
        robots[0].SetActive(true);
        isProto = true;
        statusImage[0].fillAmount = 0.55f;
        statusImage[1].fillAmount = 0.4f;
        statusImage[2].fillAmount = 0.45f;
        statusImage[3].fillAmount = 0.45f;
        statusImage[4].fillAmount = 0.4f;

        robotNameText.text = MultiLanguage(52);
        comboText[0].text = MultiLanguage(53);
        comboText[1].text = MultiLanguage(54);
        comboText[2].text = MultiLanguage(55);
        PunchaseComplete();
    }

    public void SpeedButton()
    {
        if (isSpeed || isShopOpen)
            return;

        RobotHide();
        robots[1].SetActive(true);
        isSpeed = true;
        statusImage[0].fillAmount = 0.45f;
        statusImage[1].fillAmount = 0.55f;
        statusImage[2].fillAmount = 0.85f;
        statusImage[3].fillAmount = 0.35f;
        statusImage[4].fillAmount = 1f;

        robotNameText.text = MultiLanguage(56);
        comboText[0].text = MultiLanguage(53);
        comboText[1].text = MultiLanguage(57);
        comboText[2].text = MultiLanguage(58);

        // The owned state comes from the saved buySpeedRobot flag, so a robot bought earlier shows
        // as owned when selected again.
        if (PlayerData.Instance.buySpeedRobot == 1)
        {
            PunchaseComplete();
        }
        else
        {
            // An unowned robot shows its price label in white with the point icon, undoing the
            // yellow text that PunchaseComplete may have set.
            robotpriceText.color = Color.white;
            robotpriceText.text = MultiLanguage(49);
            pointImage.SetActive(true);
        }

    }

    public void HeavyButton()
    {
        if (isHeavy || isShopOpen)
            return;

        RobotHide();
        robots[2].SetActive(true);
        isHeavy = true;
        statusImage[0].fillAmount = 0.7f;
        statusImage[1].fillAmount = 0.9f;
        statusImage[2].fillAmount = 0.6f;
        statusImage[3].fillAmount = 0.7f;
        statusImage[4].fillAmount = 0.3f;

        robotNameText.text = MultiLanguage(59);
        comboText[0].text = MultiLanguage(53);
        comboText[1].text = MultiLanguage(60);
        comboText[2].text = MultiLanguage(61);

        // Same owned-or-price switch as SpeedButton, driven by buyHeavyRobot.
        if (PlayerData.Instance.buyHeavyRobot == 1)
        {
            PunchaseComplete();
        }
        else
        {
            robotpriceText.color = Color.white;
            robotpriceText.text = MultiLanguage(50);
            pointImage.SetActive(true);
        }
    }

    public void BomberButton()
    {
        if (isBomber || isShopOpen)
            return;

        RobotHide();
        robots[3].SetActive(true);
        isBomber = true;
        statusImage[0].fillAmount = 0.6f;
        statusImage[1].fillAmount = 0.8f;
        statusImage[2].fillAmount = 0.95f;
        statusImage[3].fillAmount = 0.6f;
        statusImage[4].fillAmount = 0.5f;

        robotNameText.text = MultiLanguage(62);
        comboText[0].text = MultiLanguage(53);
        comboText[1].text = MultiLanguage(63);
        comboText[2].text = MultiLanguage(64);

        // Same owned-or-price switch, driven by buyBomberRobot.
        if (PlayerData.Instance.buyBomberRobot == 1)
        {
            PunchaseComplete();
        }
        else
        {
            robotpriceText.color = Color.white;
            robotpriceText.text = MultiLanguage(51);
            pointImage.SetActive(true);
        }
    }

    /// <summary>
    /// Korean and Japanese read their own columns and every other system language falls back to the
    /// English column. num is used directly as an index into LanguageData, so it must lie within
    /// that list.
    /// </summary>
    public string MultiLanguage(int num) // 언어 변경 함수
    {
        string st = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            st = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }

        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            st = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }

        else
        {
            st = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return st;
    }

    public void Buy1500()
    {
        // Offline shows the network caution window. Carrier and LAN both call the same purchase;
        // no other reachability value does anything.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            cautionNetworkWindow.SetActive(true);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            IAPManager.Instance.BuyPoint1500();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            IAPManager.Instance.BuyPoint1500();
        }
    }

    /// <summary>
    /// Same reachability routing as Buy1500, calling BuyPoint6000.
    /// </summary>
    public void Buy6000()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            cautionNetworkWindow.SetActive(true);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            IAPManager.Instance.BuyPoint6000();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            IAPManager.Instance.BuyPoint6000();
        }
    }

    /// <summary>
    /// Same routing, calling BuyPoint10000.
    /// </summary>
    public void Buy10000()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            cautionNetworkWindow.SetActive(true);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            IAPManager.Instance.BuyPoint10000();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            IAPManager.Instance.BuyPoint10000();
        }
    }

    /// <summary>
    /// Same routing, calling BuyUpgradeKit150.
    /// </summary>
    public void BuyUpgradeKit()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            cautionNetworkWindow.SetActive(true);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            IAPManager.Instance.BuyUpgradeKit150();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            IAPManager.Instance.BuyUpgradeKit150();
        }
    }

    /// <summary>
    /// Same routing, calling BuyStamina5000.
    /// </summary>
    public void BuyStamina()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            cautionNetworkWindow.SetActive(true);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            IAPManager.Instance.BuyStamina5000();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            IAPManager.Instance.BuyStamina5000();
        }
    }
}
