/*
 * Runs a repeating speech-bubble cycle: Update advances tempTime each frame, shows the bubble
 * through TalkBox while the timer is at or below 4 seconds, hides it and clears the per-cycle
 * flags above 4, and restarts the timer at 6. TalkBox uses talkCount to rotate through four kinds
 * of line: quest state, low bomb, bullet or oil supply warnings, a random hint, and a random
 * closing line. QuestStateTalk and the MultiLanguage helpers build the text from PlayerData and
 * DataManager tables. Text is picked by the device's system language, with Korean and Japanese
 * handled and any other language falling back to English.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkBoxProcess : MonoBehaviour
{
    /// <summary>
    /// While this window or the level-up window is active, Update keeps the bubble hidden and holds
    /// the timer.
    /// </summary>
    public GameObject questresultWindow;
    public GameObject levelupWindow;
    public GameObject talkBoxWindow;
    public Text talkText;
    /// <summary>
    /// Seconds into the current bubble cycle. At 4 or below the bubble is active, above 4 it is
    /// hidden, and at 6 or more it goes back to 0.
    /// </summary>
    public float tempTime;
    /// <summary>
    /// Selects which kind of line TalkBox shows next, from 0 to 3. TalkBox advances it once per
    /// cycle, and both TalkBox and Update wrap it from 3 back to 0.
    /// </summary>
    public int talkCount;

    ButtonManager bManager;
    /// <summary>
    /// Set to true whenever TalkBox runs and false during the hidden phase. QuestStateTalk only
    /// writes text while it is true.
    /// </summary>
    public bool isShow;
    /// <summary>
    /// Latch so QuestStateTalk rolls its random completed-quest line only once per visible phase.
    /// Without it the line would be re-rolled every frame.
    /// </summary>
    bool isRandom;
    /// <summary>
    /// Latch so TalkBox picks a line and advances talkCount only on the first frame of a visible
    /// phase, even though it is called every frame until tempTime passes 4.
    /// </summary>
    bool isCount;


    void Awake()
    {
        // Needs an object tagged ButtonManager in the scene when Awake runs. If
        // FindGameObjectWithTag finds nothing, it returns null and the GetComponent call throws.
        bManager = GameObject.FindGameObjectWithTag("ButtonManager").GetComponent<ButtonManager>();
    }

    // Update is called once per frame
    void Update()
    {


        // A blocking condition pins tempTime at 5, in the hidden band. Once the block clears, the
        // bubble stays hidden for about one more second, until the timer reaches 6 and restarts.
        if (bManager.isCollider || questresultWindow.activeSelf|| levelupWindow.activeSelf)
        {
            talkBoxWindow.SetActive(false);
            tempTime = 5;
        }
        else
        {         
            // The comparisons use the timer value from before this frame's increment, so the phase
            // seen here lags deltaTime by one frame.
            if (tempTime <= 4)
            {
                TalkBox();
            }

            // Clearing isCount and isRandom here is what lets the next visible phase pick a fresh
            // line. Example: tempTime 4.01 hides the bubble and resets the latches, and 6.0
            // restarts the cycle.
            if (tempTime > 4)
            {
                talkBoxWindow.SetActive(false);
                isShow = false;
                isRandom = false;
                isCount = false;
            }

            if (tempTime >= 6)
            {
                tempTime = 0;
            
                // If the talkCount 3 branch in TalkBox did not fire because the quest count was
                // already met, talkCount would stay at 3. This wraps it to 0 so the rotation can
                // continue.
                if(talkCount == 3)
                {
                    talkCount = 0;
                }
            }


            tempTime += Time.deltaTime;
        }

    }

    /// <summary>
    /// Called every frame of the visible phase, but only the first call per phase changes anything.
    /// After that, isCount stays true and the window stays as it was set.
    /// </summary>
    void TalkBox()
    {

        isShow = true;

        if (talkCount == 0 && !isCount)
        {
            QuestStateTalk();
            talkCount = talkCount + 1;
            isCount = true;
        }
        else if(talkCount ==1 && !isCount)
        {
            // In questWay 1, warnings are checked in a fixed order: bombs, then bullets, then oil.
            // Each is checked empty before low. Totals are the base value plus its current extra.
            // Example: boom 5 plus currentBoomEx 10 gives 15, which is within 1 to 20 and selects
            // row 515.
            if (PlayerData.Instance.boom + PlayerData.Instance.currentBoomEx <= 0 && PlayerData.Instance.questWay == 1)
            {
                talkText.text = MultiLanguage(514);
                talkBoxWindow.SetActive(true);
            }
            else if (PlayerData.Instance.boom + PlayerData.Instance.currentBoomEx <=20 && PlayerData.Instance.boom + PlayerData.Instance.currentBoomEx > 0 && PlayerData.Instance.questWay == 1)
            {
                talkText.text = MultiLanguage(515);
                talkBoxWindow.SetActive(true);
            }
            else if (PlayerData.Instance.bullet + PlayerData.Instance.currentBulletEx <= 0 && PlayerData.Instance.questWay == 1)
            {
                talkText.text = MultiLanguage(516);
                talkBoxWindow.SetActive(true);
            }
            else if (PlayerData.Instance.bullet + PlayerData.Instance.currentBulletEx <= 20 && PlayerData.Instance.bullet + PlayerData.Instance.currentBulletEx > 0 && PlayerData.Instance.questWay == 1)
            {
                talkText.text = MultiLanguage(517);
                talkBoxWindow.SetActive(true);
            }
            else if (PlayerData.Instance.oil + PlayerData.Instance.currentStamina <= 0 && PlayerData.Instance.questWay == 1)
            {
                talkText.text = MultiLanguage(518);
                talkBoxWindow.SetActive(true);
            }
            else if (PlayerData.Instance.oil + PlayerData.Instance.currentStamina <= 50 && PlayerData.Instance.oil + PlayerData.Instance.currentStamina > 0 && PlayerData.Instance.questWay == 1)
            {
                talkText.text = MultiLanguage(519);
                talkBoxWindow.SetActive(true);
            }
            else
            {
                // Reached when no supply warning applies, or when questWay is not 1. The bubble
                // then shows the quest-state line.
                QuestStateTalk();
            }

            talkCount = talkCount + 1;
            isCount = true;
        }
        else if (talkCount == 2 && !isCount)
        {
            // A hint is only given in questWay 1 when questKey is positive and the quest's
            // required count differs from PlayerData.questCount. Otherwise the quest-state line is
            // shown.
            if(PlayerData.Instance.questKey > 0 && PlayerData.Instance.questWay ==1 && DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount != PlayerData.Instance.questCount)
            {
                // The integer overload of Random.Range excludes the upper bound, so hint is 0, 1 or
                // 2.
                int hint = Random.Range(0, 3);
                if (hint == 0)
                {
                    talkText.text = MultiLanguage(520);
                    talkBoxWindow.SetActive(true);
                }
                else if (hint == 1)
                {
                    talkText.text = MultiLanguage(521);
                    talkBoxWindow.SetActive(true);
                }
                else if (hint == 2)
                {
                    talkText.text = MultiLanguage(522);
                    talkBoxWindow.SetActive(true);
                }
            }
            else
            {
                QuestStateTalk();
            }

            talkCount = talkCount + 1;
            isCount = true;
        }
        else if (talkCount ==3 && !isCount && DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount != PlayerData.Instance.questCount)
        {
            if (PlayerData.Instance.questWay == 1)
            {
                // Integer Random.Range excludes its upper bound, so line is 0 or 1.
                int line = Random.Range(0, 2);
                if (line == 0)
                {
                    talkText.text = MultiLanguage(523);
                    talkBoxWindow.SetActive(true);
                }
                else if (line == 1)
                {
                    talkText.text = MultiLanguage(524);
                    talkBoxWindow.SetActive(true);
                }
            }
            else
            {
                QuestStateTalk();
            }

            // Sets talkCount straight to 0 instead of incrementing it, which closes the four-step
            // rotation.
            talkCount = 0;
            isCount = true;
        }
    }

    /// <summary>
    /// The three checks are exclusive by questWay and quest count, so at most one sets the text.
    /// With questWay 0 the before-quest line is shown. With questWay 1 and the count not yet met,
    /// the go-to-area line is shown. With questWay 1 and the count met, a random completion line is
    /// shown. Any other questWay leaves the previous text unchanged.
    /// </summary>
    void QuestStateTalk()
    {

        if (isShow && PlayerData.Instance.questWay ==0)
        {
            MultiLanguageQuestbefor();
        }

        if (isShow && PlayerData.Instance.questWay == 1 && DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount != PlayerData.Instance.questCount)
        {
            MultiLanguageQuestGo();
        }
      
        // If isRandom is already true, the text is not rewritten. The window is still activated
        // and shows whatever text it last held.
        if (isShow && PlayerData.Instance.questWay == 1 && DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount == PlayerData.Instance.questCount && !isRandom)
        {
            // Random.Range(0, 2) yields 0 or 1, giving an even choice between
            // MultiLanguageQuestAfter and row 527.
            int random = Random.Range(0, 2);
            isRandom = true;
            if (random == 0)
            {
                MultiLanguageQuestAfter();
            }
            else if (random ==1)
            {
                talkText.text = MultiLanguage(527);
            }
        }


        // Activated even when no branch above changed the text.
        talkBoxWindow.SetActive(true);
    }

    /// <summary>
    /// Returns the LanguageData row num in the column for the system language: Korean, Japanese, or
    /// English for every other language. num must be a valid index into LanguageData.
    /// </summary>
    public string MultiLanguage(int num)
    {
        string talk = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            talk = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            talk = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            talk = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }


            return talk;
    }

    public void MultiLanguageQuestbefor()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            // Korean prepends the stored questManager value as it is. The other languages instead
            // compare it with nine literal names and use a matching LanguageData row.
            talkText.text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() + MultiLanguage(525);
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // Each literal name maps to one LanguageData row, which MultiLanguage resolves in the
            // current language. If the stored name matches none of the nine, talkText is left
            // unchanged.
            if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "제임스")
            {
                // Japanese joins the name and the phrase with no separator.
                talkText.text = MultiLanguage(212) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "토마스")
            {
                talkText.text = MultiLanguage(108) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "존스")
            {
                talkText.text = MultiLanguage(111) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "찰스")
            {
                talkText.text = MultiLanguage(113) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "마이클")
            {
                talkText.text = MultiLanguage(215) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "조셉")
            {
                talkText.text = MultiLanguage(214) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "윌리암")
            {
                talkText.text = MultiLanguage(217) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "엘리자베스")
            {
                talkText.text = MultiLanguage(110) + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "멜리사")
            {
                talkText.text = MultiLanguage(213) + MultiLanguage(525);
            }
        }
        else
        {
            if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "제임스")
            {
                // English and other languages put a single space between the name row and the
                // phrase row.
                talkText.text = MultiLanguage(212) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "토마스")
            {
                talkText.text = MultiLanguage(108) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "존스")
            {
                talkText.text = MultiLanguage(111) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "찰스")
            {
                talkText.text = MultiLanguage(113) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "마이클")
            {
                talkText.text = MultiLanguage(215) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "조셉")
            {
                talkText.text = MultiLanguage(214) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "윌리암")
            {
                talkText.text = MultiLanguage(217) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "엘리자베스")
            {
                talkText.text = MultiLanguage(110) + " " + MultiLanguage(525);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "멜리사")
            {
                talkText.text = MultiLanguage(213) + " " + MultiLanguage(525);
            }
        }
    }

    public void MultiLanguageQuestAfter()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            // Same name lookup as MultiLanguageQuestbefor, but with row 526 as the phrase.
            talkText.text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() + MultiLanguage(526);
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "제임스")
            {
                talkText.text = MultiLanguage(212) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "토마스")
            {
                talkText.text = MultiLanguage(108) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "존스")
            {
                talkText.text = MultiLanguage(111) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "찰스")
            {
                talkText.text = MultiLanguage(113) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "마이클")
            {
                talkText.text = MultiLanguage(215) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "조셉")
            {
                talkText.text = MultiLanguage(214) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "윌리암")
            {
                talkText.text = MultiLanguage(217) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "엘리자베스")
            {
                talkText.text = MultiLanguage(110) + MultiLanguage(526);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "멜리사")
            {
                talkText.text = MultiLanguage(213) + MultiLanguage(526);
            }
        }
        else
        {
            if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "제임스")
            {
                // For non-Korean, non-Japanese languages the order is reversed, with the phrase
                // first, then a space, then the name.
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(212);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "토마스")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(108);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "존스")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(111);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "찰스")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(113);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "마이클")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(215);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "조셉")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(214);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "윌리암")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(217);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "엘리자베스")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(110);
            }
            else if (DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager.ToString() == "멜리사")
            {
                talkText.text = MultiLanguage(526) + " " + MultiLanguage(213);
            }
        }
    }

    public void MultiLanguageQuestGo()
    {


        // Each language reads its own area field from the current quest entry and adds a fixed
        // literal. Korean and Japanese append it after the area, and English places it before the
        // area.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            talkText.text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questArea.ToString() + "으로 출발!!!";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            talkText.text = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questAreaJar.ToString() + "に行こう!!!";
        }
        else
        {
            // The literal already ends with a space, so no separator is added before questAreaEng.
            talkText.text = "Let's go!!! " + DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questAreaEng.ToString();
        }




    }



}
