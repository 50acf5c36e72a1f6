/*
 * Spawns the current quest's prefab when the scene's region matches the player's quest level:
 * forest covers levels 0 to 42, winter 43 to 93, desert 94 to 159 and volcano 160 to 199. A quest
 * is placed only while questCount differs from the count the quest data requires and questWay is
 * 1. A generator whose region matches removes itself 0.1 seconds later; one outside its range
 * returns early and stays.
 */
using UnityEngine;

public class QuestGenerator : MonoBehaviour
{
    public bool isForest;
    public bool isDesert;
    public bool isWinter;
    public bool isVolcano;

    public GameObject[] questPrefabs;

    public Transform[] questPos;

    void Start()
    {
        if (isForest == true)
        {
            if (PlayerData.Instance.questLevel > 42)
            {
                return;
            }
            if (PlayerData.Instance.questCount != DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {
                QuestPrefabGenerator(PlayerData.Instance.questLevel);
            }

            Destroy(gameObject, 0.1f);
        }

        if (isWinter == true)
        {
            if (PlayerData.Instance.questLevel < 43 || PlayerData.Instance.questLevel > 93)
            {
                return;
            }
            if (PlayerData.Instance.questCount != DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {
                QuestPrefabGenerator(PlayerData.Instance.questLevel);
            }

            Destroy(gameObject, 0.1f);
        }

        if (isDesert == true)
        {
            if (PlayerData.Instance.questLevel < 94 || PlayerData.Instance.questLevel > 159)
            {
                return;
            }
            if (PlayerData.Instance.questCount != DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {
                QuestPrefabGenerator(PlayerData.Instance.questLevel);
            }

            Destroy(gameObject, 0.1f);
        }

        if (isVolcano == true)
        {
            if (PlayerData.Instance.questLevel < 160 || PlayerData.Instance.questLevel > 199)
            {
                return;
            }
            if (PlayerData.Instance.questCount != DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questCount)
            {
                QuestPrefabGenerator(PlayerData.Instance.questLevel);
            }

            Destroy(gameObject, 0.1f);
        }

    }

    /// <summary>
    /// questPrefabs is indexed by quest level, and the spawn point is chosen by the quest's
    /// questPosition entry in questPos, so both arrays must cover those indices.
    /// </summary>
    public void QuestPrefabGenerator(int questLevel)
    {
        if (PlayerData.Instance.questLevel == questLevel)
        {
            if (PlayerData.Instance.questWay == 1)
            {
                Instantiate(questPrefabs[questLevel], questPos[DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questPosition].position, questPos[DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel].questPosition].rotation);
            }
        }
    }
}
