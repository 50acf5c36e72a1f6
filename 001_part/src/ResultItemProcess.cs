using UnityEngine;

/// <summary>
/// On monsters, traps, resource nodes and quest NPCs: counts a kill or pickup toward the
/// player's current quest.
/// </summary>
public class ResultItemProcess : MonoBehaviour
{
    public void QuestCheckProcess()
    {
    }
}
