/******************************************************************
 * SaleItem.cs
 * 아이템을 판매한다
 *******************************************************************/
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sell screen. Each button removes one unit and adds its set price. The healing kit price also
/// scales with level.
/// </summary>
public class SaleItem : MonoBehaviour {

    //사운드 파일을 받아온다
    public AudioClip aClip;
    //오디오소스
    private AudioSource _aSource;
    //골드 수치
    public int saleNornalGold = 100;
    /// <summary>
    /// Each sale price is read by one sell button only: this one by SaleRareButton, the next two by
    /// SaleEpicButton and SaleRegendButton.
    /// </summary>
    public int saleRareGold = 100;
    public int saleEpicGold = 100;
    public int saleRegendGold = 100;
    /// <summary>
    /// This is only the base price. Both the OnEnable label and SaleHiiKitButton add 20 per player
    /// level to it, so changing the formula in one place means changing it in the other too.
    /// </summary>
    public int saleHillkitGold = 100;
    public int saleBattletickteGold = 100;
    /// <summary>
    /// The gem prices are flat values paid by their own gem buttons, with no level scaling.
    /// </summary>
    public int saleTopasGold = 100;
    public int saleRubbyGold = 100;
    public int saleEmeraldGold = 100;
    public int saleSapairGold = 100;
    public int saleDiamondGold = 100;
    /// <summary>
    /// Every sell price defaults to 100 until it is set in the inspector.
    /// </summary>
    public int saleRespawnGold = 100;
    //캡션 윈도우
    public GameObject cautionWindow;
    /// <summary>
    /// CautionView holds this true for 0.5 seconds. Every sell button returns at once while it is
    /// true, so taps during the popup neither sell anything nor start a second popup.
    /// </summary>
    public bool isCaution = false;
    //아이템 바 활성화 보류
    public GameObject barObject;
    /// <summary>
    /// UIView writes the owned counts of the twelve sellable items to indexes 0 to 11, in button
    /// order, and current gold to index 12. The array needs at least 13 entries.
    /// </summary>
    public Text[] linkItems;
    /// <summary>
    /// Only OnEnable writes this price label; UIView does not refresh it.
    /// </summary>
    public Text hillkitText;
    //언어 텍스트 받아오기
    public Text[] uiText;

    /// <summary>
    /// The sell buttons play their sound through this cached AudioSource, so the object needs one.
    /// </summary>
    void Awake()
    {
        _aSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Disabling a GameObject stops its coroutines, so a caution popup cut short by closing the
    /// panel could leave isCaution true. Resetting it here unlocks the buttons on every open.
    /// </summary>
    void OnEnable()
    {
        //시작할 때 캡션 윈도우를 비활성화 한다
        cautionWindow.SetActive(false);
        this.isCaution = false;
        //상점 활성화시에 아이템바 비활성화
        barObject.SetActive(false);
        // Must match the formula in SaleHiiKitButton. At level 3 with a base of 100 the label
        // shows 160.
        hillkitText.text = (20 * PlayerData.Instance.playerLevel + this.saleHillkitGold).ToString();

        // Refreshes the counts on open, because stock may have changed elsewhere, such as by
        // crafting, while the panel was closed.
        UIView();
    }
    void OnDisable()
    {

    }
    //------------------------------
    // 노말키트 판매 버튼이 눌리면
    //------------------------------
    public void SaleNormalButton()
    {
        // Selling does not check ItemBar.isPlayBar, unlike crafting. Only the caution popup blocks
        // it.
        if (!this.isCaution)
        {
            // With zero owned, nothing changes and the popup shows instead, so this button never
            // drives the count below zero.
            if (PlayerData.Instance.normalKit > 0)
            {
                // The sound plays at once here, unlike the one-second delay used by the crafting
                // panels.
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.normalKit -= 1;
                PlayerData.Instance.playerGold += this.saleNornalGold;
                // Refreshes the labels after each sale so the count and gold match PlayerData.
                UIView();
            }
            else
            {
                // Blocks every sell button on this panel for 0.5 seconds, not only this one.
                StartCoroutine(CautionView());
            }
        }
        else
        {
            return;
        }
    }
    //------------------------------
    // 고급키트 판매 버튼이 눌리면
    //------------------------------
    public void SaleRareButton()
    {
        if (!this.isCaution)
        {
            // Example with default prices: rareKit 2 and gold 500 become 1 and 600 after one tap.
            if (PlayerData.Instance.rareKit > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.rareKit -= 1;
                PlayerData.Instance.playerGold += this.saleRareGold;
                UIView();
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
    // 에픽키트 판매 버튼이 눌리면
    //------------------------------
    public void SaleEpicButton()
    {
        if (!this.isCaution)
        {
            if (PlayerData.Instance.epicKit > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.epicKit -= 1;
                PlayerData.Instance.playerGold += this.saleEpicGold;
                UIView();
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
    // 리젠키트 판매 버튼이 눌리면
    //------------------------------
    public void SaleRegendButton()
    {
        if (!this.isCaution)
        {
            if (PlayerData.Instance.regendKit > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.regendKit -= 1;
                PlayerData.Instance.playerGold += this.saleRegendGold;
                UIView();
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
    // 회복키트 판매 버튼이 눌리면
    //------------------------------
    public void SaleHiiKitButton()
    {
        if (!this.isCaution)
        {
            // Only the stockpiled hillKit count is sold. The equipped currentHillKitEx, which
            // MakeItem refills on close, is left alone.
            if (PlayerData.Instance.hillKit > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.hillKit -= 1;
                // The healing kit pays 20 gold per player level on top of its base, matching the
                // OnEnable label.
                PlayerData.Instance.playerGold += (20 * PlayerData.Instance.playerLevel) + this.saleHillkitGold;
                UIView();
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
    // 대령기사의 옷 판매버튼이 눌리면
    //------------------------------
    public void SaleBattleticketButton()
    {
        if (!this.isCaution)
        {
            // Same pattern as the kits: one unit out, the flat saleBattletickteGold in.
            if (PlayerData.Instance.battleticket > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.battleticket -= 1;
                PlayerData.Instance.playerGold += this.saleBattletickteGold;
                UIView();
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
    // 토파즈 판매버튼이 눌리면
    //------------------------------
    public void SaleTopasButton()
    {
        if (!this.isCaution)
        {
            if (PlayerData.Instance.gemTopas > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.gemTopas -= 1;
                PlayerData.Instance.playerGold += this.saleTopasGold;
                UIView();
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
    // 루비 판매버튼이 눌리면
    //------------------------------
    public void SaleRubbyButton()
    {
        if (!this.isCaution)
        {
            // gemRubby is also a normal kit material in MakeKit, so selling rubies here can leave
            // that craft without materials.
            if (PlayerData.Instance.gemRubby > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.gemRubby -= 1;
                PlayerData.Instance.playerGold += this.saleRubbyGold;
                UIView();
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
    // 에머랄드 판매버튼이 눌리면
    //------------------------------
    public void SaleEmeraldButton()
    {
        if (!this.isCaution)
        {
            // gemEmerald is also spent by the rare kit craft in MakeKit.
            if (PlayerData.Instance.gemEmerald > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.gemEmerald -= 1;
                PlayerData.Instance.playerGold += this.saleEmeraldGold;
                UIView();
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
    // 사파이어 판매버튼이 눌리면
    //------------------------------
    public void SaleSapairButton()
    {
        if (!this.isCaution)
        {
            // gemSapair is also spent by the epic kit craft in MakeKit.
            if (PlayerData.Instance.gemSapair > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.gemSapair -= 1;
                PlayerData.Instance.playerGold += this.saleSapairGold;
                UIView();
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
    // 다이아몬드 판매버튼이 눌리면
    //------------------------------
    public void SaleDiamondButton()
    {
        if (!this.isCaution)
        {
            // gemDiamond is also spent by the regend kit craft in MakeKit.
            if (PlayerData.Instance.gemDiamond > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.gemDiamond -= 1;
                PlayerData.Instance.playerGold += this.saleDiamondGold;
                UIView();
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
    // 부활책 판매버튼이 눌리면
    //------------------------------
    public void SaleRespawnBookButton()
    {
        if (!this.isCaution)
        {
            if (PlayerData.Instance.respawnbook > 0)
            {
                _aSource.PlayOneShot(aClip);
                PlayerData.Instance.respawnbook -= 1;
                PlayerData.Instance.playerGold += this.saleRespawnGold;
                UIView();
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
    //--------------------------
    // 경고창 코루틴
    //--------------------------
    IEnumerator CautionView()
    {
        // The flag is raised before the window shows, so a tap on the same frame is already
        // blocked.
        this.isCaution = true;
        cautionWindow.SetActive(true);
        // WaitForSeconds runs on scaled time, so the popup stays up for as long as Time.timeScale
        // is 0.
        yield return new WaitForSeconds(0.5f);
        this.isCaution = false;
        cautionWindow.SetActive(false);
    }
    //--------------------------
    // 정보view
    //--------------------------
    private void UIView()
    {
        // The index order follows the order of the sell buttons and must match the layout of the
        // Text objects in the inspector.
        linkItems[0].text = PlayerData.Instance.normalKit.ToString();
        linkItems[1].text = PlayerData.Instance.rareKit.ToString();
        linkItems[2].text = PlayerData.Instance.epicKit.ToString();
        linkItems[3].text = PlayerData.Instance.regendKit.ToString();
        linkItems[4].text = PlayerData.Instance.hillKit.ToString();
        linkItems[5].text = PlayerData.Instance.battleticket.ToString();
        linkItems[6].text = PlayerData.Instance.gemTopas.ToString();
        linkItems[7].text = PlayerData.Instance.gemRubby.ToString();
        linkItems[8].text = PlayerData.Instance.gemEmerald.ToString();
        linkItems[9].text = PlayerData.Instance.gemSapair.ToString();
        linkItems[10].text = PlayerData.Instance.gemDiamond.ToString();
        linkItems[11].text = PlayerData.Instance.respawnbook.ToString();
        // Gold is redrawn here because every successful sale changes it.
        linkItems[12].text = PlayerData.Instance.playerGold.ToString();

        //재료 부족
        uiText[0].text = MultiLanguage(199);   // Insufficient ingredients 
        // Indexes 0 to 11 all get entry 199, the same entry MakeItem uses for its caution label,
        // one for each sellable item.
        uiText[1].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[2].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[3].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[4].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[5].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[6].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[7].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[8].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[9].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[10].text = MultiLanguage(199);   // Insufficient ingredients 
        uiText[11].text = MultiLanguage(199);   // Insufficient ingredients 

        // sell원
        uiText[12].text = MultiLanguage(200);
        // Entries 200 to 202 repeat as a group of three across indexes 12 to 14 and 15 to 17.
        uiText[13].text = MultiLanguage(201);
        uiText[14].text = MultiLanguage(202);
        uiText[15].text = MultiLanguage(200);
        uiText[16].text = MultiLanguage(201);
        uiText[17].text = MultiLanguage(202);

        // The healing kit has its own entry, 203, apart from the repeated group above.
        uiText[18].text = MultiLanguage(203);   // 회복 키트     sell원

        uiText[19].text = MultiLanguage(133);   // 나무
        uiText[20].text = MultiLanguage(134);   // 돌
        uiText[21].text = MultiLanguage(135);   // 루비
        uiText[22].text = MultiLanguage(136);   // 뼈

        // The language strings are rewritten on every UIView call, including after each sale,
        // because this class has no separate language method run once at start.
        uiText[23].text = MultiLanguage(146);
        uiText[24].text = MultiLanguage(13);
        uiText[25].text = MultiLanguage(15);
        uiText[26].text = MultiLanguage(142);   // 에메랄드
        uiText[27].text = MultiLanguage(143);   // 사파이어
        uiText[28].text = MultiLanguage(144);   // 다이아몬드
        uiText[29].text = MultiLanguage(145);
        uiText[30].text = MultiLanguage(12);
    }

    /// <summary>
    /// Returns the text for entry num in the column chosen by the system language. num must be a
    /// valid index into LanguageData.
    /// </summary>
    public string MultiLanguage(int num)
    {
        string lanStr = string.Empty;
        // Only Korean and Japanese are matched; every other system language gets the English
        // column.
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
