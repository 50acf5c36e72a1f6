/******************************************************************
 * MakeKit.cs
 * 키트 제작에 필요한 재료확인 하여 제작한다
 *******************************************************************/
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Crafting panel for the four kit tiers. Each tier costs gold plus one of each listed material,
/// and every tier above normal also consumes one kit of the tier below, so a higher kit can only be
/// made from a lower one. Success deducts everything, adds one kit and sets
/// ItemBar.Instance.isPlayBar, which makes every button here return early while it stays set.
/// </summary>
public class MakeKit : MonoBehaviour {

    public GuideWindowProcess Gprocess;
    //사운드 파일을 받아온다
    public AudioClip aClip;
    //오디오소스
    private AudioSource _aSource;
    //골드 수치
    public int normalGold = 100;
    /// <summary>
    /// All four prices start at 100 and can be changed in the inspector; unlike MakeItem, nothing
    /// here scales them by player level.
    /// </summary>
    public int rareGold = 100;
    public int epicGold = 100;
    public int regendGold = 100;
    //재료가 부족할 수도 있다는 경고창을 연다
    public GameObject cautionWindow;
    /// <summary>
    /// Set only while the half-second warning is up; the buttons return early while it is true.
    /// </summary>
    public bool isCaution = false;
    //언어 텍스트 받아오기
    public Text[] uiText;

    /// <summary>
    /// Fills the labels once; the language is not read again after this, so the labels keep the
    /// language chosen at startup.
    /// </summary>
    void Start ()
    {
        //UI언어를 변환시켜준다
        LanguageChange();
	}

    /// <summary>
    /// Requires an AudioSource on this object; ItemSound plays through it.
    /// </summary>
    void Awake()
    {
        _aSource = GetComponent<AudioSource>();
    }
    //팩창이 활성화 될 때 실행되는 함수
    void OnEnable()
    {
        //시작할 때 캡션 윈도우를 비활성화 한다
        cautionWindow.SetActive(false);
        // A warning coroutine interrupted by deactivation never reaches its reset lines, so the
        // window and the flag are cleared again here.
        this.isCaution = false;
    }
    //재료창이 비활성화될 때 실행되는 함수
    void OnDisable()
    {

    }
    //------------------------------
    // 노말키트를 제작하는 버튼이 눌리면
    //------------------------------
    public void NormalKitMakeButton()
    {
        // Ignores clicks during a warning or while the item bar flag is set.
        if(!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // The normal kit needs only raw materials: wood, stone, ruby, bone and head, one each,
            // plus the gold price.
            if (this.normalGold <= PlayerData.Instance.playerGold && PlayerData.Instance.oreWood >= 1 && PlayerData.Instance.oreStone >= 1
            && PlayerData.Instance.gemRubby >= 1 && PlayerData.Instance.stuffBone >= 1 && PlayerData.Instance.stuffHead >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.normalGold;
                PlayerData.Instance.oreWood -= 1;
                PlayerData.Instance.oreStone -= 1;
                PlayerData.Instance.gemRubby -= 1;
                PlayerData.Instance.stuffBone -= 1;
                PlayerData.Instance.stuffHead -= 1;
                PlayerData.Instance.normalKit += 1;
                // Only the normal tier reports progress to the guide process.
                Gprocess.GuideQuestCheck(2);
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
    // 고급키트를 제작하는 버튼이 눌리면
    //------------------------------
    public void RareKitMakeButton()
    {
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // The rare kit needs six materials and one normal kit. With two normal kits in stock
            // and enough materials, one press leaves one normal kit and one rare kit.
            if (this.rareGold <= PlayerData.Instance.playerGold && PlayerData.Instance.oreCrystal >= 1 && PlayerData.Instance.oreAmethyst >= 1 
              && PlayerData.Instance.gemEmerald >= 1 && PlayerData.Instance.stuffRope >= 1 && PlayerData.Instance.stuffKettle >= 1 && PlayerData.Instance.stuffBag >= 1 && PlayerData.Instance.normalKit >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.rareGold;
                PlayerData.Instance.oreAmethyst -= 1;
                PlayerData.Instance.oreCrystal -= 1;
                PlayerData.Instance.gemEmerald -= 1;
                PlayerData.Instance.stuffRope -= 1;
                PlayerData.Instance.stuffKettle -= 1;
                PlayerData.Instance.stuffBag -= 1;
                // Consuming the lower-tier kit is what links the tiers: without a normal kit the
                // condition above fails and the warning shows instead.
                PlayerData.Instance.normalKit -= 1;
                PlayerData.Instance.rareKit += 1;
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
    // 에픽키트를 제작하는 버튼이 눌리면
    //------------------------------
    public void EpicKitMakeButton()
    {
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // The epic tier needs seven materials and one rare kit, which it consumes.
            if (this.epicGold <= PlayerData.Instance.playerGold && PlayerData.Instance.oreSilver >= 1 && PlayerData.Instance.oreGold >= 1 
                && PlayerData.Instance.gemSapair >= 1 && PlayerData.Instance.stuffBoard >= 1 && PlayerData.Instance.stuffBook >= 1 
                && PlayerData.Instance.stuffBox >= 1 && PlayerData.Instance.stuffLeather >= 1 && PlayerData.Instance.rareKit >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.epicGold;
                PlayerData.Instance.oreSilver -= 1;
                PlayerData.Instance.oreGold -= 1;
                PlayerData.Instance.gemSapair -= 1;
                PlayerData.Instance.stuffBoard -= 1;
                PlayerData.Instance.stuffBook -= 1;
                PlayerData.Instance.stuffBox -= 1;
                PlayerData.Instance.stuffLeather -= 1;
                PlayerData.Instance.rareKit -= 1;
                PlayerData.Instance.epicKit += 1;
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
    // 리젠키트를 제작하는 버튼이 눌리면
    //------------------------------
    public void RegendKitMakeButton()
    {
        if (!this.isCaution && !ItemBar.Instance.isPlayBar)
        {
            // The top tier needs eight materials and one epic kit. Making one from nothing
            // therefore takes a full pass through the normal, rare and epic crafts first.
            if (this.regendGold <= PlayerData.Instance.playerGold && PlayerData.Instance.oreMisril >= 1 && PlayerData.Instance.oreOri >= 1
                && PlayerData.Instance.gemDiamond >= 1 && PlayerData.Instance.stuffCanine >= 1 && PlayerData.Instance.stuffBlood >= 1
                && PlayerData.Instance.stuffEye >= 1 && PlayerData.Instance.stuffHand >= 1 && PlayerData.Instance.stuffHorn >= 1 && PlayerData.Instance.epicKit >= 1)
            {
                StartCoroutine(ItemSound());
                ItemBar.Instance.isPlayBar = true;
                PlayerData.Instance.playerGold -= this.regendGold;
                PlayerData.Instance.oreMisril -= 1;
                PlayerData.Instance.oreOri -= 1;
                PlayerData.Instance.gemDiamond -= 1;
                PlayerData.Instance.stuffCanine -= 1;
                PlayerData.Instance.stuffBlood -= 1;
                PlayerData.Instance.stuffEye -= 1;
                PlayerData.Instance.stuffHand -= 1;
                PlayerData.Instance.stuffHorn -= 1;
                PlayerData.Instance.epicKit -= 1;
                PlayerData.Instance.regendKit += 1;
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
        // Shows the warning for half a second; the flag blocks button clicks for that span.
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
        // Waits one second before playing the craft sound. The sound is lost if the panel closes
        // first, because Unity stops the coroutine.
        yield return new WaitForSeconds(1.0f);
        _aSource.PlayOneShot(this.aClip);
    }
    //--------------------------------
    // 다중언어 전환
    //--------------------------------
    public void LanguageChange()
    {
        // Labels are filled by fixed index, so uiText needs at least 42 entries in this order; the
        // same row can back several labels.
        this.uiText[0].text = MultiLanguage(132);   // enhance

        this.uiText[1].text = MultiLanguage(149);
        this.uiText[2].text = MultiLanguage(149);
        this.uiText[3].text = MultiLanguage(149);

        this.uiText[4].text = MultiLanguage(149);
        this.uiText[5].text = MultiLanguage(133);   // wood
        this.uiText[6].text = MultiLanguage(134);   // stone
        this.uiText[7].text = MultiLanguage(135);   // rubby
        this.uiText[8].text = MultiLanguage(136);   // bone

        this.uiText[9].text = MultiLanguage(133);   // wood
        this.uiText[10].text = MultiLanguage(134);   // stone
        this.uiText[11].text = MultiLanguage(135);   // rubby
        this.uiText[12].text = MultiLanguage(136);   // bone

        this.uiText[13].text = MultiLanguage(157);   // crystal
        this.uiText[14].text = MultiLanguage(158);   // amerit
        this.uiText[15].text = MultiLanguage(142);   // emerald
        this.uiText[16].text = MultiLanguage(159);   // rope
        this.uiText[17].text = MultiLanguage(160);  // kettle

        this.uiText[18].text = MultiLanguage(161);   // silver
        this.uiText[19].text = MultiLanguage(162);   // gold
        this.uiText[20].text = MultiLanguage(143);   // sapair
        this.uiText[21].text = MultiLanguage(163);   // board
        this.uiText[22].text = MultiLanguage(164);   // book
        this.uiText[23].text = MultiLanguage(165);  // box

        this.uiText[24].text = MultiLanguage(133);   // wood
        this.uiText[25].text = MultiLanguage(166);   // misril
        this.uiText[26].text = MultiLanguage(167);   // ori
        this.uiText[27].text = MultiLanguage(144);   // diamond
        this.uiText[28].text = MultiLanguage(168);   // canine
        this.uiText[29].text = MultiLanguage(169);   // blood
        this.uiText[30].text = MultiLanguage(170);   // eye
        this.uiText[31].text = MultiLanguage(171);   // hand

        this.uiText[32].text = MultiLanguage(134);   // stone
        this.uiText[33].text = MultiLanguage(172);   // horn
        this.uiText[34].text = MultiLanguage(173);   // filleting
        this.uiText[35].text = MultiLanguage(145);   // epic

        this.uiText[36].text = MultiLanguage(174);   // Advanced Service Kit
        this.uiText[37].text = MultiLanguage(175);   // Mate Kit
        this.uiText[38].text = MultiLanguage(176);   // Plate Kit
        this.uiText[39].text = MultiLanguage(177);   // Steel Kit
        this.uiText[40].text = MultiLanguage(178);   // Strongh Kit
        this.uiText[41].text = MultiLanguage(135);   // rubby
    }

    public string MultiLanguage(int num)
    {
        string lanStr = string.Empty;
        // Only Korean and Japanese get their own column; every other system language reads the
        // English one.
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
