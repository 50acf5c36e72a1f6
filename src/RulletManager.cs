/*
 * Runs a three-press roulette that spends 5 points, picks a reward type, then picks an amount, and
 * credits the result to the shared PlayerData. stateNumber drives it: 0 is idle, 1 makes Update
 * redraw the item every frame, and 2 makes Update redraw the amount every frame within a range set
 * by the item. Each RulletButton press moves one state forward, so the value drawn on the last
 * frame before the press is the one kept. OnEnable resets to state 0 each time the object is
 * shown, and all text goes through MultiLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulletManager : MonoBehaviour {

    public GuideWindowProcess Gprocess;

    AudioSource _aSource;
    public AudioClip[] aClip;
    /// <summary>
    /// Index into itemImages; the same index picks the amount range in Update and the reward case
    /// in ResultRullet, so the sprite order must match both.
    /// </summary>
    public int selectItemNumber;                            // 랜덤으로 추출되는 아이템 번호
    /// <summary>
    /// Amount rolled in state 2 and credited by ResultRullet; reset to 0 on every enable.
    /// </summary>
    public int selectCount;                                 // 랜덤으로 추출되는 횟수
    /// <summary>
    /// 0 idle, 1 rolling the item, 2 rolling the amount; only RulletButton and OnEnable change it.
    /// </summary>
    public int stateNumber;                                 // 상태값

    /// <summary>
    /// Slots used: 0 point balance, 1 amount, 2 status message, 3 button label, 4 to 6 fixed labels
    /// set only in OnEnable.
    /// </summary>
    public Text[] uiText;                                   // 출력 문구
    public Image baseItemImage;                             // 출력 아이템
    public Sprite[] itemImages;                             // 출력 아이템의 배열
    public bool isSelItem;                                  // 아이템 스위치
    public bool isSelNumber;                                // 횟수 스위치

    void OnEnable()
    {
        // Looked up again on every enable, before any Play call in RulletButton; Stop makes each
        // opening start silent.
        _aSource = GetComponent<AudioSource>();
        _aSource.Stop();

        // 초기화
        baseItemImage.sprite = itemImages[0];
        // Resetting to state 0 means a spin cut short by disabling the panel is dropped: the 5
        // points already taken stay spent and nothing is credited.
        selectCount = 0;
        stateNumber = 0;

        // 최초 출력 문구
        uiText[0].text = "X" + PlayerData.Instance.playerPoint.ToString();
        uiText[1].text = "";
        uiText[2].text = MultiLanguage(419);
        uiText[3].text = MultiLanguage(416);
        uiText[4].text = MultiLanguage(415);                 
        uiText[5].text = MultiLanguage(417);                  
        uiText[6].text = MultiLanguage(418);             
    }

    /// <summary>
    /// Runs every frame, so in states 1 and 2 the item or amount changes each frame until the
    /// button is pressed.
    /// </summary>
    void Update()
    {
        // 상태값에 따른 변경값
        if (stateNumber == 1)
        {
            SelectItem();
        }
        else if (stateNumber == 2)
        {
            // Random.Range with ints excludes max, so gold gives 20 to 99, chips 5 to 50, item 6
            // gives 2 to 5, items 7 to 9 give 1 to 3, and items 10 and 11 give 1 or 2.
            if (selectItemNumber == 0)              // 골드
            {
                SelectCountNumber(20, 100);
            }
            else if (selectItemNumber == 1)         // 칩
            {
                SelectCountNumber(5, 51);
            }
            else if (selectItemNumber == 6)         // 마저도물질 깡통
            {
                SelectCountNumber(2, 6);
            }
            else if (selectItemNumber == 7)         // 일반 키트
            {
                SelectCountNumber(1, 4);
            }
            else if (selectItemNumber == 8)         // 루비
            {
                SelectCountNumber(1, 4);
            }
            else if (selectItemNumber == 9)         // 에메랄드
            {
                SelectCountNumber(1, 4);
            }
            else if (selectItemNumber == 10)        // 사파이어
            {
                SelectCountNumber(1, 3);
            }
            else if (selectItemNumber == 11)        // 무한키트
            {
                SelectCountNumber(1, 3);
            }
            else
            {
                // Items 2 to 5, and any other index, land here and roll 1 to 10.
                SelectCountNumber(1, 11);
            }
        }
    }

    // 룰렛 돌리기
    public void RulletButton()      // 재화 차감, 게임 돈
    {
        // Points are checked and 5 are taken only when leaving state 0; the else-if chain keeps
        // one press from advancing more than one state.
        if (stateNumber == 0 && PlayerData.Instance.playerPoint >= 5)
        {
            stateNumber = 1;
            PlayerData.Instance.playerPoint -= 5;
            uiText[0].text = "X" + PlayerData.Instance.playerPoint.ToString();      // 재화 차감 텍스트
            uiText[1].text = "";
            uiText[2].text = MultiLanguage(421);            // "상품 선정중"
            uiText[3].text = MultiLanguage(156);            // "stop"

            // 권양 사운드 출력
            _aSource.clip = aClip[0];
            _aSource.Play();
        }
        else if (stateNumber == 0 && PlayerData.Instance.playerPoint < 5)
        {
            // With too few points the state stays 0 and only the message changes.
            uiText[2].text = MultiLanguage(422);            // "응모 게임 재화가 부족합니다"
        }
        else if (stateNumber == 1)
        {
            // Freezes the item last drawn by Update and starts the amount roll; no points are
            // charged here.
            stateNumber = 2;
            uiText[0].text = "X" + PlayerData.Instance.playerPoint.ToString();      // 재화 차감 텍스트
            uiText[1].text = "";
            uiText[2].text = MultiLanguage(423);            // "갯수 두근두근"
            uiText[3].text = MultiLanguage(156);            // "stop"

            _aSource.Stop();
            _aSource.clip = aClip[1];
            _aSource.Play();
        }
        else if (stateNumber == 2)
        {
            // Back to idle before ResultRullet, which reads selectItemNumber and selectCount as
            // the last Update frame left them; for example item 0 with selectCount 57 adds 57
            // gold.
            stateNumber = 0;
            uiText[0].text = "X" + PlayerData.Instance.playerPoint.ToString();      // 재화 차감 텍스트
            uiText[1].text = selectCount.ToString();                                // 획득량 출력
            ResultRullet();                                                         // 아이템 이미지 출력
            uiText[3].text = MultiLanguage(34);                                     // "응모 돌리기"

            _aSource.Stop();
        }
    }

    // 룰렛 종류 선택
    void SelectItem()               // 룰렛 선정 함수
    {
        // The upper bound is exclusive, so every sprite index can be drawn, with equal odds.
        selectItemNumber = Random.Range(0, itemImages.Length);
        baseItemImage.sprite = itemImages[selectItemNumber];
    }

    void SelectCountNumber(int min, int max)    // 룰렛 갯수 선정 함수
    {
        selectCount = Random.Range(min, max);
        uiText[1].text = selectCount.ToString();
    }

    /// <summary>
    /// Cases 0 to 11 each credit a different PlayerData counter and report guide quest step 3; an
    /// index with no case credits nothing and leaves uiText[2] unchanged.
    /// </summary>
    void ResultRullet()                 // 룰렛 결과 메시지
    {
        switch (selectItemNumber)
        {
            case 0:
                PlayerData.Instance.playerGold += selectCount;
                uiText[2].text = MultiLanguage(190) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 1:
                PlayerData.Instance.playerChip += selectCount;
                uiText[2].text = MultiLanguage(191) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 2:
                PlayerData.Instance.oil += selectCount;
                uiText[2].text = MultiLanguage(38) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 3:
                PlayerData.Instance.boom += selectCount;
                uiText[2].text = MultiLanguage(147) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 4:
                PlayerData.Instance.bullet += selectCount;
                uiText[2].text = MultiLanguage(148) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 5:
                PlayerData.Instance.gemTopas += selectCount;
                uiText[2].text = MultiLanguage(15) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 6:
                PlayerData.Instance.stuffMonsterOil += selectCount;
                uiText[2].text = MultiLanguage(188) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 7:
                PlayerData.Instance.normalKit += selectCount;
                uiText[2].text = MultiLanguage(133) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 8:
                PlayerData.Instance.gemRubby += selectCount;
                uiText[2].text = MultiLanguage(142) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 9:
                PlayerData.Instance.gemEmerald += selectCount;
                uiText[2].text = MultiLanguage(143) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 10:
                PlayerData.Instance.gemSapair += selectCount;
                uiText[2].text = MultiLanguage(144) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
            case 11:
                PlayerData.Instance.regendKit += selectCount;
                uiText[2].text = MultiLanguage(134) + "  " + selectCount.ToString() + "  " + MultiLanguage(245);

                // 가이드 퀘스트 진행
                Gprocess.GuideQuestCheck(3);
                break;
        }
    }

    /// <summary>
    /// Korean and Japanese system languages get their own column and every other language falls
    /// back to English; num indexes LanguageData directly, so it must be a valid index.
    /// </summary>
    public string MultiLanguage(int num)
    {
        string str = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            str = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if(Application.systemLanguage == SystemLanguage.Japanese)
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
