using UnityEngine;

/// <summary>
/// On the "QuestNpc": the quest's monsters and the count of those finished.
/// </summary>
public class QuestSpawnMonster : MonoBehaviour
{
    public bool isSpawn;
    public int questFinishCount;

    public GameObject monsterPrefab;
    public Transform[] spawnPos;
    public float maxTime;

    float coolTime;

    /// <summary>
    /// While the protect or escort quest runs (QuestAdjudge sets isSpawn, QuestArrivePoint clears
    /// it), one monster every maxTime comes at a random spawn point and goes for the nearest
    /// QuestNpc; EnemyAIProcess counts each one killed in questFinishCount.
    /// </summary>
    void Update()
    {
        if (isSpawn)
        {
            if (coolTime <= 0)
            {
                coolTime = maxTime;
                Transform pos = spawnPos[Random.Range(0, spawnPos.Length)];
                GameObject monster = Instantiate(monsterPrefab, pos.position, pos.rotation) as GameObject;
                monster.SendMessage("LevelSelect", PlayerData.Instance.playerLevel);
                monster.SendMessage("IsnpcOn");
            }
            coolTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// The quest's monsters strike the NPC they go for; it has no health of its own, so a hit
    /// does nothing to it.
    /// </summary>
    void PlayerDamage(int damage)
    {
    }
}
