/*
 * Drives the guide and quest panel from PlayerData. On its first frame, Update picks between the
 * guide-quest chain (guideQuestCount 0 to 9) and the regular quest chain. The button handlers pay
 * rewards from DataManager's GuideData or QuestData rows, advance the counters, refresh the UI and
 * then call CheckQuest to decide which window and buttons show. GuideView and QuestView write into
 * the same uiText slots and guideItemImage, so whichever ran last owns the panel. Every text comes
 * from the MultiLanguage helpers, which choose the Korean, Japanese or English column by
 * Application.systemLanguage; every other language gets English.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideWindowProcess : MonoBehaviour
{

    /// <summary>
    /// Two request-window texts, both filled by MultiLanguageQuestbefor: index 0 gets a fixed
    /// language entry and index 1 the quest giver line.
    /// </summary>
    public Text[] requesText;
    /// <summary>
    /// Supplies the quest window objects, questMaxLevel, the quest-mark manager and the status
    /// refresh calls used after rewards are paid.
    /// </summary>
    public ButtonManager bManager;
    /// <summary>
    /// Shown after a guide reward is claimed; nothing in this class hides it again.
    /// </summary>
    public GameObject questResultCanvas;

    /// <summary>
    /// Claim button for a guide quest, shown when guideCount is 1 and hidden once the guide is
    /// claimed or the panel moves to regular quests.
    /// </summary>
    public GameObject guideButton;
    /// <summary>
    /// Claim button for a regular quest; CheckQuest shows it only when questCount equals the row's
    /// required count.
    /// </summary>
    public GameObject questButton;
    /// <summary>
    /// Status text that takes the claim button's place while the current guide or quest cannot be
    /// claimed yet.
    /// </summary>
    public GameObject questStateText;
    /// <summary>
    /// Panel that GuideView and QuestView draw into; CheckQuest swaps it with requestWindow.
    /// </summary>
    public GameObject guideWindow;
    /// <summary>
    /// Shown instead of guideWindow when the guide chain is finished and no regular quest is
    /// accepted (questWay 0).
    /// </summary>
    public GameObject requestWindow;
    
    /// <summary>
    /// Icon for the single extra reward whose amount is shown in uiText[5].
    /// </summary>
    public Image guideItemImage;
    /// <summary>
    /// Progress bar; fillAmount runs from 0 to 1 as done over required.
    /// </summary>
    public Image questBar;

    /// <summary>
    /// Icons indexed by reward type in the order the views check them: 0 gem, 1 ticket, 2 hillKit,
    /// 3 boom, 4 oil, 5 key, 6 point.
    /// </summary>
    public Sprite[] guideItemImages;
    /// <summary>
    /// Panel texts shared by both views: 0 title, 1 description, 2 area, 3 gold, 4 exp, 5 extra
    /// reward amount, 6 target item, 7 progress, 8 to 11 fixed language entries.
    /// </summary>
    public Text[] uiText;
    /// <summary>
    /// Set at the end of the first Update pass, so the setup in Update runs only once; setting it
    /// back to false reruns it on the next frame.
    /// </summary>
    public bool isTemp=false;

    // Use this for initialization
	void Start () {
	
	}
	
	
	/// <summary>
	/// Rebuilds the panel from saved PlayerData once, after loading, rather than every frame.
	/// </summary>
	void Update () {
        if (isTemp==false)
        {
            // Past quest level 199 both windows are hidden. A later step in this same pass can
            // still show one again: CheckQuest may reopen the request or guide window.
            if(PlayerData.Instance.questLevel >199)
            {
                guideWindow.SetActive(false);
                requestWindow.SetActive(false);
            }


            // Matches the claim button to the saved guideCount; any value other than 0 or 1 leaves
            // both objects as they are.
            if(PlayerData.Instance.guideCount==1)
            {
                guideButton.SetActive(true);
                questStateText.SetActive(false);
            }else if(PlayerData.Instance.guideCount==0)
            {
                guideButton.SetActive(false);
                questStateText.SetActive(true);
            }
            // Counts 0 to 9 are the ten guide quests, so the guide entry is drawn and the request
            // window stays closed.
            if(PlayerData.Instance.guideQuestCount<=9)
            {
                GuideView(PlayerData.Instance.guideQuestCount);
                requestWindow.SetActive(false);
                Debug.Log("Guide");

            }
            else if(PlayerData.Instance.guideQuestCount >9)
            {
                // From count 10 on the guide chain is over, so its claim flag is cleared and
                // CheckQuest decides between the request window and the active quest.
                PlayerData.Instance.guideCount = 0;
                guideButton.SetActive(false);
                CheckQuest();

                Debug.Log("checkQuest");
            }
            isTemp = true;
        }	
	}

    // 특정 NPC구간에 진입시 가이드 체크를 통해서 버튼 활성화 유무 체크.
    public void GuideQuestCheck(int num)
    {
       
        //guideCount는 0일땐 비활성화 1이면 활성화.
        if(num==PlayerData.Instance.guideQuestCount)
        {
            // Acts only when the entered NPC zone matches the current guide quest and the guide is
            // not already claimable. It marks the guide claimable, saves and redraws, so the
            // progress reads 1 / 1 with a full bar. A second call for the same zone changes
            // nothing.
            if(PlayerData.Instance.guideCount<=0)
            {
                guideButton.SetActive(true);
                questStateText.SetActive(false);
                PlayerData.Instance.guideCount = 1;
                DataManager.Save();
                GuideView(PlayerData.Instance.guideQuestCount);
            }
        }

    }


    //가이드 버튼 눌렀을 때 가이드 퀘스트 레벨 올라가야되고 가이드 버튼 비활성화되어야됨.
    public void GuideButtonEvent()
    {

        //퀘스트에 따른 보상 변경.
        PlayerData.Instance.currentExp += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideExp;
        // All nine rewards are read from the GuideData row at the current guideQuestCount, so they
        // must be added before the counter is incremented below; swapping the order would pay the
        // next guide's rewards instead.
        PlayerData.Instance.playerGold += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideGold;
        PlayerData.Instance.gemTopas += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideGem;
        PlayerData.Instance.ticket += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideTicket;
        PlayerData.Instance.hillKit += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideHillKit;
        PlayerData.Instance.boom += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideBoom;
        PlayerData.Instance.oil += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideOil;
        PlayerData.Instance.playerPoint += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guidePoint;
        PlayerData.Instance.questKey += DataManager.Instance.eData.GuideData[PlayerData.Instance.guideQuestCount].guideKey;
        //퀘스터 클리어 했으니까 다음 퀘스트 정보로 변경.
        PlayerData.Instance.guideQuestCount++;
        // With guideCount cleared, the next guide cannot be claimed until GuideQuestCheck is
        // called with its zone number.
        PlayerData.Instance.guideCount = 0;
        //ui 정비.
          questResultCanvas.SetActive(true);
        guideButton.SetActive(false);
        questStateText.SetActive(true);
        // Redraws with the new index; when the count has just become 10, CheckQuest below then
        // takes over the panel.
        GuideView(PlayerData.Instance.guideQuestCount);
        bManager.pView.StatusUiView();
        bManager.CurrentItemView();
        // Saves after the counters change, so a reload does not pay the same guide twice.
        DataManager.Save();

        if(PlayerData.Instance.guideQuestCount>9)
        {
            CheckQuest();
        }

    }
    
    
    //퀘스트 완료시 버튼을 누르면 퀘스트 단계 상승.
    public void QuestButtonEvent()
    {

        // Claims the current quest while questLevel is at most 199. It pays the QuestData rewards,
        // resets progress and questWay, closes the quest windows and advances the level. Once the
        // level passes questMaxLevel, it is clamped to 199, questKey is set to 30 in place of the
        // earned keys, and questAllFinish is flagged.
        if(PlayerData.Instance.questLevel<=199)
        {

            bManager.questResultWindow.SetActive(true);



            //true일 경우에는 현재 퀘스 완료상태임으로 정보를 갱신.
            PlayerData.Instance.questCount = 0;

            // questWay 0 means no quest is accepted, so the CheckQuest call at the end opens the
            // request window for the next giver.
            PlayerData.Instance.questWay = 0;
            //퀘스트에 따른 보상 변경.
            PlayerData.Instance.currentExp += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questExp;
            PlayerData.Instance.playerGold += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGold;
            PlayerData.Instance.gemTopas += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGem;
            PlayerData.Instance.ticket += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTicket;
            PlayerData.Instance.hillKit += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questHillKit;
            PlayerData.Instance.boom += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questBoom;
            PlayerData.Instance.oil += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questOil;
            PlayerData.Instance.playerPoint += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questPoint;
            PlayerData.Instance.questKey += DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questKey;

            //퀘스터 클리어 했으니까 다음 퀘스트 정보로 변경.

            bManager.questRoot.SetActive(false);
            bManager.questCompleteBtutton.SetActive(false);
            bManager.questWindow.SetActive(false);
            // The increment comes after the rewards because they read QuestData at the old level.
            // Example: if questMaxLevel were 50, claiming level 50 makes it 51, which the check
            // below turns into 199.
            PlayerData.Instance.questLevel++;
            //ui clean.
            if (PlayerData.Instance.questLevel > bManager.questMaxLevel)
            {
                PlayerData.Instance.questLevel = 199;
                PlayerData.Instance.questKey = 30;
                PlayerData.Instance.questAllFinish = 1;
            }

            bManager.qManager.QuestMarksAllHide();
            bManager.qManager.QuestCheck();
            bManager.pView.StatusUiView();
            bManager.CurrentItemView();
            bManager.XButtonEvent();
        }

        // Runs even when the level check above was skipped, so quest marks stay hidden once
        // everything is finished.
        if(PlayerData.Instance.questAllFinish==1)
        {
            bManager.qManager.QuestMarksAllHide();
        }

        // Always re-evaluates the panel. With questWay just reset to 0 and the guide chain past 9,
        // this opens the request window.
        CheckQuest();

        }
    //퀘스트 상태 체크.
    public void CheckQuest()
    {
        //가이드 퀘스트 활성화 상태.
        if(PlayerData.Instance.questWay==0)
        {
            // questWay 0 with guideQuestCount 9 or less means the guide chain still owns the
            // panel, so nothing changes here.
            if (PlayerData.Instance.guideQuestCount<=9)
            {
                return;
            }
            else
            {


                // Guide chain finished and no quest accepted: fills the request texts for the
                // giver at questLevel, then shows requestWindow in place of guideWindow with both
                // claim buttons hidden.
                MultiLanguageQuestbefor();
                requestWindow.SetActive(true);
                guideWindow.SetActive(false);
                questButton.SetActive(false);
                guideButton.SetActive(false);


                Debug.Log("퀘스트가 없는 상태");
            }
        }else if(PlayerData.Instance.questWay==1)
        {
            // questWay 1 is an accepted quest, and questCount is compared with the row's required
            // count. Equal shows the claim button, and less shows the status text. A count above
            // the requirement matches neither branch and leaves the buttons as they were. Any
            // questWay other than 0 or 1 changes nothing.
            if(PlayerData.Instance.questCount==DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {
                requestWindow.SetActive(false);
                guideWindow.SetActive(true);
                questStateText.SetActive(false);
                questButton.SetActive(true);
                guideButton.SetActive(false);

                Debug.Log("퀘스트 완료상태");
            }
            else if(PlayerData.Instance.questCount<DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {

                requestWindow.SetActive(false);
                guideWindow.SetActive(true);
                questStateText.SetActive(true);
                questButton.SetActive(false);
                guideButton.SetActive(false);
                

                Debug.Log("퀘스트 진행상태");
            }

            // Redraws the quest panel in every questWay 1 case, including the unmatched one.
            QuestView();
        }
    }



    //가이드 설명창.
    void GuideView(int count)
    {
        // Fills the panel from GuideData[count]. uiText[5] and the icon show only one extra
        // reward: the checks run in icon order, and each positive one overwrites the last. So a
        // row with gem 5 and ticket 2 shows the ticket. If none is positive, both keep the
        // previous view's values.
        uiText[0].text = MultiLanguageGuideTitle(count);
        uiText[1].text = MultiLanguageGuideDescription(count);
        uiText[2].text = MultiLanguageGuideArea(count);
        uiText[3].text = DataManager.Instance.eData.GuideData[count].guideGold.ToString();
        uiText[4].text = DataManager.Instance.eData.GuideData[count].guideExp.ToString();
        if(DataManager.Instance.eData.GuideData[count].guideGem>0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guideGem.ToString();
            guideItemImage.sprite = guideItemImages[0];

        }
        if (DataManager.Instance.eData.GuideData[count].guideTicket > 0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guideTicket.ToString();
            guideItemImage.sprite = guideItemImages[1];
        }
        if (DataManager.Instance.eData.GuideData[count].guideHillKit > 0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guideHillKit.ToString();
            guideItemImage.sprite = guideItemImages[2];
        }
        if (DataManager.Instance.eData.GuideData[count].guideBoom > 0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guideBoom.ToString();
            guideItemImage.sprite = guideItemImages[3];
        }
        if (DataManager.Instance.eData.GuideData[count].guideOil > 0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guideOil.ToString();
            guideItemImage.sprite = guideItemImages[4];
        }
        if (DataManager.Instance.eData.GuideData[count].guideKey > 0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guideKey.ToString();
            guideItemImage.sprite = guideItemImages[5];
        }
        if (DataManager.Instance.eData.GuideData[count].guidePoint > 0)
        {
            uiText[5].text = DataManager.Instance.eData.GuideData[count].guidePoint.ToString();
            guideItemImage.sprite = guideItemImages[6];
        }
        // The target item is looked up by guideQuestCount rather than count; every call in this
        // class passes guideQuestCount, so the two agree.
        uiText[6].text = MultiLanguageGuideTargetItem(PlayerData.Instance.guideQuestCount);
        // A guide quest has a single step, so progress is guideCount over 1: a claimable guide
        // reads 1 / 1 with a full bar, otherwise 0 / 1 with an empty bar.
        uiText[7].text = PlayerData.Instance.guideCount.ToString() + " / " +1.ToString();
        uiText[8].text = MultiLanguage(432);
        uiText[9].text = MultiLanguage(433);
        uiText[10].text = MultiLanguage(222);
        uiText[11].text = MultiLanguage(223);
        questBar.fillAmount = PlayerData.Instance.guideCount / 1.0f;
    }



    // quest 정보 설명.
    public void QuestView()
    {
        // Same layout as GuideView, filled from the QuestData row at questLevel; the last positive
        // reward again wins uiText[5] and the icon.
        uiText[0].text = MultiLanguageTitle();
        uiText[1].text = MultiLanguageDialog();
        uiText[2].text = MultiLanguageArea();
        uiText[3].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGold.ToString();
        uiText[4].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questExp.ToString();
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGem > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questGem.ToString();
            guideItemImage.sprite = guideItemImages[0];

        }
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTicket > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTicket.ToString();
            guideItemImage.sprite = guideItemImages[1];
        }
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questHillKit > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questHillKit.ToString();
            guideItemImage.sprite = guideItemImages[2];
        }
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questBoom > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questBoom.ToString();
            guideItemImage.sprite = guideItemImages[3];
        }
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questOil > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questOil.ToString();
            guideItemImage.sprite = guideItemImages[4];
        }
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questKey > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questKey.ToString();
            guideItemImage.sprite = guideItemImages[5];
        }
        if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questPoint > 0)
        {
            uiText[5].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questPoint.ToString();
            guideItemImage.sprite = guideItemImages[6];
        }
        uiText[6].text = MultiLanguageTargetItem();
        uiText[7].text = PlayerData.Instance.questCount.ToString() + " / " + DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount.ToString();
        uiText[8].text = MultiLanguage(432);
        uiText[9].text = MultiLanguage(433);
        uiText[10].text = MultiLanguage(222);
        uiText[11].text = MultiLanguage(223);

        // Cast to float so the fraction is not truncated: 3 of 10 gives 0.3, where integer
        // division would give 0.
        questBar.fillAmount = PlayerData.Instance.questCount / (float)DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount;

    }

    /// <summary>
    /// Returns LanguageData[num] in the system language column: Korean, Japanese, or English for
    /// any other language. The helpers below repeat the same three-way choice, for guide rows by
    /// index and for quest rows at questLevel.
    /// </summary>
    string MultiLanguage(int num)
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            tempMulti = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return tempMulti;
    }


    string MultiLanguageGuideTitle(int num)
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideTitle.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideTitleJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideTitleEng.ToString();
        }

        return tempMulti;
    }


    string MultiLanguageGuideDescription(int num)
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideDialog.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideDialogJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideDialogEng.ToString();
        }

        return tempMulti;
    }

    string MultiLanguageGuideTargetItem(int num)
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideItemName.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideItemJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideItemEng.ToString();
        }

        return tempMulti;
    }


    string MultiLanguageGuideArea(int num)
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideArea.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideAreaJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.GuideData[num].guideAreaEng.ToString();
        }

        return tempMulti;
    }






    /// <summary>
    /// The quest helpers always read the row at the current questLevel, so once the level has been
    /// advanced they show the new quest.
    /// </summary>
    public string MultiLanguageTitle()
    {
        string tempMulti = string.Empty;
        
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTitle.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTitleJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questTitleEng.ToString();
        }

        return tempMulti;
    }

    public  string MultiLanguageDialog()
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questDialog.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questDialogJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questDialogEng.ToString();
        }

        return tempMulti;
    }

    public string MultiLanguageTargetItem()
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questItemName.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questItemJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questItemEng.ToString();
        }

        return tempMulti;
    }

    public string MultiLanguageArea()
    {
        string tempMulti = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questArea.ToString();
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questAreaJar.ToString();
        }
        else
        {
            tempMulti = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questAreaEng.ToString();
        }

        return tempMulti;
    }




    /// <summary>
    /// Fills the request window. requesText[1] is the quest giver followed by entry 525. Korean
    /// shows questManager as stored. Japanese and all other languages map questManager, matched
    /// against a fixed set of Korean names, to a language-table entry. Only the non-Japanese branch
    /// puts a space between the two parts.
    /// </summary>
    public void MultiLanguageQuestbefor()
    {
        requesText[0].text = MultiLanguage(220);

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            requesText[1].text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() + MultiLanguage(525);
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // If questManager matches none of the names, requesText[1] keeps whatever text it had
            // before.
            if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "제임스")
            {
                requesText[1].text = MultiLanguage(212) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "토마스")
            {
                requesText[1].text = MultiLanguage(108) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "존스")
            {
                requesText[1].text = MultiLanguage(111) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "찰스")
            {
                requesText[1].text = MultiLanguage(113) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "마이클")
            {
                requesText[1].text = MultiLanguage(215) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "조셉")
            {
                requesText[1].text = MultiLanguage(214) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "윌리암")
            {
                requesText[1].text = MultiLanguage(217) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "엘리자베스")
            {
                requesText[1].text = MultiLanguage(110) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "멜리사")
            {
                requesText[1].text = MultiLanguage(213) + MultiLanguage(525);
            }
        }
        else
        {
            if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "제임스")
            {
                requesText[1].text = MultiLanguage(212) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "토마스")
            {
                requesText[1].text = MultiLanguage(108) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "존스")
            {
                requesText[1].text = MultiLanguage(111) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "찰스")
            {
                requesText[1].text = MultiLanguage(113) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "마이클")
            {
                requesText[1].text = MultiLanguage(215) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "조셉")
            {
                requesText[1].text = MultiLanguage(214) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "윌리암")
            {
                requesText[1].text = MultiLanguage(217) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "엘리자베스")
            {
                requesText[1].text = MultiLanguage(110) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "멜리사")
            {
                requesText[1].text = MultiLanguage(213) + " " + MultiLanguage(525);
            }
        }


    }




}
