using UnityEngine;

/// <summary>
/// On monsters, traps, resource nodes and quest NPCs: counts a kill or pickup toward the
/// player's current quest.
/// </summary>
public class ResultItemProcess : MonoBehaviour
{
    // The questId of the quest rows that count this kind of kill or pickup.
    public string questId;

    /// <summary>Raises questCount while an accepted quest of this kind is below its target.</summary>
    public void QuestCheckProcess()
    {
        EquipmentData.QuestList quest = DataManager.Instance.eData.QuestData[PlayerData.Instance.questLevel];
        if (PlayerData.Instance.questWay == 1 && quest.questId == questId && PlayerData.Instance.questCount < quest.questCount)
            PlayerData.Instance.questCount++;
    }
}
