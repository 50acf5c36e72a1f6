using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the town NPCs' quest marks and fills the quest window with the current quest.
/// </summary>
public class QuestManager : MonoBehaviour
{
    // questMarks[i] is the mark over the NPC that managerNames[i] names in the quest data:
    // "MicleQuestMark", "CharlesQuestMark", "MelisaQuestMark", "JamesQuestMark", "TomasQuestMark",
    // "JosephQuestMark", "JohnQuestMark", "WilliamQuestMark", "ElizabethQuestMark", "PatriciaQuestMark".
    public GameObject[] questMarks;
    static readonly string[] managerNames = { "마이클", "찰스", "멜리사", "제임스", "토마스", "조셉", "존스", "윌리암", "엘리자베스", "패트리샤" };

    public GuideWindowProcess gProcess;
    // title, dialog, target item, count, area, exp, gold
    public Text[] questText;

    void Start()
    {
        if (PlayerData.Instance.questAllFinish == 0)
        {
            QuestCheck();
        }
    }

    /// <summary>Shows the mark of the NPC who gives the current quest and takes it back.</summary>
    public void QuestCheck()
    {
        string manager = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questManager;
        for (int i = 0; i < questMarks.Length; i++)
        {
            if (managerNames[i] == manager)
            {
                questMarks[i].SetActive(true);
            }
        }
    }

    public void QuestUI()
    {
        EquipmentData.QuestList quest = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel];
        questText[0].text = gProcess.MultiLanguageTitle();
        questText[1].text = gProcess.MultiLanguageDialog();
        questText[2].text = gProcess.MultiLanguageTargetItem();
        questText[3].text = PlayerData.Instance.questCount + " / " + quest.questCount;
        questText[4].text = gProcess.MultiLanguageArea();
        questText[5].text = quest.questExp.ToString();
        questText[6].text = quest.questGold.ToString();
    }

    public void QuestMarksAllHide()
    {
        for (int i = 0; i < questMarks.Length; i++)
        {
            questMarks[i].SetActive(false);
        }
    }
}
