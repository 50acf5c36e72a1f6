/*
 * Turns trigger volumes into interaction points. When the player enters, the door shows the dialog
 * button with localized text and raises the ButtonManager flag that matches its ID string. Leaving
 * clears every flag a door could have set. MultiLanguage supplies the text: it indexes the
 * language table by entry number and picks the column from the device language.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorId : MonoBehaviour
{
    /// <summary>
    /// Must exactly equal "Field", "Dungoen", "Card", "Gem", "Slot" or "Ranking"; with any other
    /// value, entering does nothing at all.
    /// </summary>
    public string ID = string.Empty;
    public GameObject betFx;

    ButtonManager bManager;

    public GameObject dialogButton;
    public Text talkTest;

    public bool isColl;

    void Start()
    {
        bManager = GameObject.FindGameObjectWithTag("ButtonManager").GetComponent<ButtonManager>();
    }

    void TalkProcess(string txt)
    {
        isColl = true;
        dialogButton.SetActive(true);
        talkTest.text = txt;
    }
    void OnTriggerEnter(Collider other)
    {
        // The Field door responds only once firstStart is at least 1; with 0 the player passes
        // through with no button or flag.
        if (other.gameObject.tag == "Player" && ID == "Field" && PlayerData.Instance.firstStart >= 1)
        {
            TalkProcess(MultiLanguage(118));
            bManager.isField = true;
            bManager.isCollider = true;
        }

        if (other.gameObject.tag == "Player" && ID == "Dungoen")
        {
            TalkProcess(MultiLanguage(118));
            bManager.isDungeon = true;
            bManager.isCollider = true;
            // Only the Dungoen door shows betFx on entry, but exit hides it for every ID, so each
            // door needs betFx assigned.
            betFx.SetActive(true);
        }

        if (other.gameObject.tag == "Player" && ID == "Card")
        {
            TalkProcess(MultiLanguage(119));
            bManager.isCard = true;
            bManager.isCollider = true;
        }

        if (other.gameObject.tag == "Player" && ID == "Gem")
        {
            TalkProcess(MultiLanguage(119));
            bManager.isGem = true;
            bManager.isCollider = true;
        }

        if (other.gameObject.tag == "Player" && ID == "Slot")
        {
            TalkProcess(MultiLanguage(119));
            bManager.isSlot = true;
            bManager.isCollider = true;
        }

        if (other.gameObject.tag == "Player" && ID == "Ranking")
        {
            TalkProcess(MultiLanguage(309));
            bManager.isRanking = true;
            bManager.isCollider = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Exit does not check ID, so it resets all six door flags and isCollider whichever one
        // this door raised.
        if (other.gameObject.tag == "Player")
        {
            isColl = false;
            bManager.isCard = false;
            bManager.isGem = false;
            bManager.isSlot = false;
            bManager.isField = false;
            bManager.isDungeon = false;
            bManager.isRanking = false;
            bManager.isCollider = false;
            betFx.SetActive(false);
            dialogButton.SetActive(false);
            talkTest.text = string.Empty;
        }
    }

    public string MultiLanguage(int num)
    {
        string txtValue = string.Empty;

        // For example, a Korean device reads korLanguage, a Japanese one reads jarLanguage, and
        // French or any other language falls back to engLanguage. num must be a valid index into
        // LanguageData.
        if (Application.systemLanguage == SystemLanguage.Korean) //Korean
        {
            txtValue = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)  //Japanese
        {
            txtValue = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else //else English
        {
            txtValue = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }
        return txtValue;
    }
}
