using UnityEngine;

/// <summary>
/// On the "QuestNpc": the quest's monsters and the count of those finished.
/// </summary>
public class QuestSpawnMonster : MonoBehaviour
{
    public bool isSpawn;
    public int questFinishCount;

    void PlayerDamage(int damage)
    {
    }
}
