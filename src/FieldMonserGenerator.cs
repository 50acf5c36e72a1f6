/*
 * Populates a field with randomly placed monster groups and bosses once, in Start. Two draws
 * without replacement pick 8 of 20 group position indexes and 4 of 10 boss position indexes into
 * randomNumbers and randomNumbersM; the generation methods read those arrays, so the draws must
 * run first. Each chosen group position gets a root prefab, and each Transform under it gets a
 * monster whose prefab and level depend on the player's level measured against level01 to level05.
 * Bosses appear only from level03 up. Levels reach spawned objects through
 * SendMessage("LevelSelect").
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldMonserGenerator : MonoBehaviour {

    public GameObject[] monsterPrefabs;
    public GameObject[] bossMonsterPrefabs;

    /// <summary>
    /// Because any index below baseNum or baseNumM can be drawn, groupPos needs at least 20 entries
    /// and BossMonsterPos at least 10.
    /// </summary>
    public Transform[] groupPos;
    public Transform[] BossMonsterPos;

    public GameObject monstersPosRootPrefab;

    public int level01,level02 ,level03 ,level04 ,level05;
    public int limitLevel;

    /// <summary>
    /// selectNum must not exceed baseNum (nor selectNumM baseNumM): once the pool is empty,
    /// indexing it throws.
    /// </summary>
    private int baseNum = 20;
    private int selectNum = 8;

    private int baseNumM = 10;
    private int selectNumM = 4;

    private int[] randomNumbers;
    private int[] randomNumbersM;
    private int monsterIndex;

    /// <summary>
    /// The pools keep whatever earlier calls left in them; Start runs each draw once, so each
    /// begins from an empty list.
    /// </summary>
    private List<int> numbers = new List<int>();
    private List<int> numbersM = new List<int>();
    private GameObject monsterPrefab;

    void Start()
    {
        RandomNumberProcess();
        BossRandomNumberProcess();
        GroupPosGeneration();
        BoossMonsterGeneration();
    }

    void RandomNumberProcess()
    {
        // Fills the pool with 0 to baseNum - 1, one entry per group position.
        for (int i = 0; i < baseNum; i++)
        {
            numbers.Add(i);
        }

        randomNumbers = new int[selectNum];

        for (int i = 0; i < randomNumbers.Length; i++)
        {
            // The selectNum field only sets the array size.
            int pick = Random.Range(0, numbers.Count);
            // Integer Random.Range excludes its upper bound, so pick is always a valid index: 0 to
            // 19 on the first draw, 0 to 18 on the second, and so on.
            randomNumbers[i] = numbers[pick];
            // Removing the drawn entry keeps the 8 chosen indexes distinct, so no position gets
            // two groups.
            numbers.RemoveAt(pick);
        }
    }

    void BossRandomNumberProcess()
    {
        for (int i = 0; i < baseNumM; i++)
        {
            numbersM.Add(i);
        }

        randomNumbersM = new int[selectNumM];

        for (int i = 0; i < randomNumbersM.Length; i++)
        {
            // Same draw as RandomNumberProcess, taking 4 distinct indexes from 0 to 9.
            int pick = Random.Range(0, numbersM.Count);
            randomNumbersM[i] = numbersM[pick];
            numbersM.RemoveAt(pick);
        }
    }

    void BoossMonsterGeneration()
    {
        for (int i = 0; i < randomNumbersM.Length; i++)
        {
            // The return leaves the whole method on the first slot, so no boss spawns below
            // level03.
            if (PlayerData.Instance.playerLevel < level03)
            {
                return;
            }

            // From level03 up to but not including level05, the boss is always prefab 0 with level
            // level03 + 1 + 0 to 2; e.g. level03 = 10 gives 11, 12 or 13.
            if (PlayerData.Instance.playerLevel >= level03 && PlayerData.Instance.playerLevel < level05)
            {
                int randomNum = Random.Range(0, 3);

                GameObject boss = Instantiate(bossMonsterPrefabs[0], BossMonsterPos[randomNumbersM[i]].transform.position, BossMonsterPos[randomNumbersM[i]].rotation) as GameObject;
                boss.SendMessage("LevelSelect", level03 + 1 + randomNum);
            }

            if (PlayerData.Instance.playerLevel >= level05)
            {
                // At level05 and above, randomNum picks prefab 0 or 1 and also raises the level,
                // so with level04 = 15 prefab 0 gets 16 and prefab 1 gets 17.
                int randomNum = Random.Range(0, 2);

                GameObject boss = Instantiate(bossMonsterPrefabs[randomNum], BossMonsterPos[randomNumbersM[i]].transform.position, BossMonsterPos[randomNumbersM[i]].rotation) as GameObject;
                boss.SendMessage("LevelSelect", level04 + 1 + randomNum);
            }
        }
    }

    void GroupPosGeneration()
    {
        for (int i = 0; i < randomNumbers.Length; i++)
        {
            GameObject groupRoot = Instantiate(monstersPosRootPrefab, groupPos[randomNumbers[i]].transform.position, groupPos[randomNumbers[i]].rotation) as GameObject;

            // GetComponentsInChildren<Transform>() includes the root's own Transform at index 0,
            // so the root's position also gets a monster. The array is rebuilt every pass, but
            // spawned monsters have no parent, so its length stays fixed during the loop.
            for (int j = 0; j < groupRoot.GetComponentsInChildren<Transform>().Length; j++)
            {
                // Drawing anew per spawn point lets one group mix prefabs.
                RandomMonster();               

                // monsterIndex is the prefab index from RandomMonster. Tiers 0 to 3 send a level from
                // level(N+1) to level(N+2), with slots 0 and 1 lowest, slot 2 one higher and slot
                // 3 the next threshold. Once the player passes the tier cap, every slot gets the
                // cap. Slots past 3 receive no level while under the cap.
                if (monsterIndex == 0)
                {
                    // Worked example: level01 = 1, level02 = 5, player level 4: j 0 and 1 get 1, j
                    // 2 gets 2, j 3 gets 5, later slots none; at player level 6 every slot gets 5.
                    GameObject subObj = Instantiate(monsterPrefab, groupRoot.GetComponentsInChildren<Transform>()[j].position, groupRoot.GetComponentsInChildren<Transform>()[j].rotation) as GameObject;

                    if (j <= 1 && PlayerData.Instance.playerLevel <= level02)
                    {                       
                        subObj.SendMessage("LevelSelect", level01);
                    }

                    if (j == 2 && PlayerData.Instance.playerLevel <= level02)
                    {
                        subObj.SendMessage("LevelSelect", level01 + 1);
                    }

                    if (j == 3 && PlayerData.Instance.playerLevel <= level02)
                    {
                        subObj.SendMessage("LevelSelect", level02);
                    }

                    // RandomMonster can return index 0 at any player level, so this capped branch
                    // is what high-level players see for prefab 0.
                    if (PlayerData.Instance.playerLevel > level02)
                    {
                        subObj.SendMessage("LevelSelect", level02);
                    }
                }

                if (monsterIndex == 1)
                {
                    GameObject subObj = Instantiate(monsterPrefab, groupRoot.GetComponentsInChildren<Transform>()[j].position, groupRoot.GetComponentsInChildren<Transform>()[j].rotation) as GameObject;

                    if (j <= 1 && PlayerData.Instance.playerLevel <= level03)
                    {
                        subObj.SendMessage("LevelSelect", level02);
                    }

                    if (j == 2 && PlayerData.Instance.playerLevel <= level03)
                    {
                        subObj.SendMessage("LevelSelect", level02 + 1);
                    }

                    if (j == 3 && PlayerData.Instance.playerLevel <= level03)
                    {
                        subObj.SendMessage("LevelSelect", level03);
                    }

                    if (PlayerData.Instance.playerLevel > level03)
                    {
                        subObj.SendMessage("LevelSelect", level03);
                    }
                }

                if (monsterIndex == 2)
                {
                    GameObject subObj = Instantiate(monsterPrefab, groupRoot.GetComponentsInChildren<Transform>()[j].position, groupRoot.GetComponentsInChildren<Transform>()[j].rotation) as GameObject;

                    if (j <= 1 && PlayerData.Instance.playerLevel <= level04)
                    {
                        subObj.SendMessage("LevelSelect", level03);
                    }

                    if (j == 2 && PlayerData.Instance.playerLevel <= level04)
                    {
                        subObj.SendMessage("LevelSelect", level03 + 1);
                    }

                    if (j == 3 && PlayerData.Instance.playerLevel <= level04)
                    {
                        subObj.SendMessage("LevelSelect", level04);
                    }

                    if (PlayerData.Instance.playerLevel > level04)
                    {
                        subObj.SendMessage("LevelSelect", level04);
                    }
                }

                if (monsterIndex == 3)
                {
                    GameObject subObj = Instantiate(monsterPrefab, groupRoot.GetComponentsInChildren<Transform>()[j].position, groupRoot.GetComponentsInChildren<Transform>()[j].rotation) as GameObject;

                    if (j <= 1 && PlayerData.Instance.playerLevel <= level05)
                    {
                        subObj.SendMessage("LevelSelect", level04);
                    }

                    if (j == 2 && PlayerData.Instance.playerLevel <= level05)
                    {
                        subObj.SendMessage("LevelSelect", level04 + 1);
                    }

                    if (j == 3 && PlayerData.Instance.playerLevel <= level05)
                    {
                        subObj.SendMessage("LevelSelect", level05);
                    }

                    if (PlayerData.Instance.playerLevel > level05)
                    {
                        subObj.SendMessage("LevelSelect", level05);
                    }
                }

                if (monsterIndex == 4)
                {
                    GameObject subObj = Instantiate(monsterPrefab, groupRoot.GetComponentsInChildren<Transform>()[j].position, groupRoot.GetComponentsInChildren<Transform>()[j].rotation) as GameObject;

                    // Index 4 uses level05 to level05 + 3 instead of the next threshold; e.g.
                    // level05 = 20 sends 20, 20, 21, 22 to slots 0 to 3 up to player level 23, and
                    // 23 to every slot beyond that.
                    if (j <= 1 && PlayerData.Instance.playerLevel <= level05 + 3)
                    {
                        subObj.SendMessage("LevelSelect", level05);
                    }

                    if (j == 2 && PlayerData.Instance.playerLevel <= level05 + 3)
                    {
                        subObj.SendMessage("LevelSelect", level05 + 1);
                    }

                    if (j == 3 && PlayerData.Instance.playerLevel <= level05 + 3)
                    {
                        subObj.SendMessage("LevelSelect", level05 + 2);
                    }

                    if (PlayerData.Instance.playerLevel > level05 + 3)
                    {
                        subObj.SendMessage("LevelSelect", level05 + 3);
                    }
                }
            }           
        }
    }

    /// <summary>
    /// Sets monsterIndex and monsterPrefab together; a higher player level unlocks more prefab indexes, up to
    /// 5 prefabs needed past level04.
    /// </summary>
    void RandomMonster()
    {
        // The bands cover every player level only when level01 to level04 ascend; a level that
        // matches none leaves monsterIndex and monsterPrefab from the previous call.
        if (PlayerData.Instance.playerLevel <= level01)
        {
            // Random.Range(0, 1) can only return 0, so the lowest band always uses the first
            // prefab.
            monsterIndex = Random.Range(0, 1); 
            monsterPrefab = monsterPrefabs[monsterIndex];         
        }

        if (PlayerData.Instance.playerLevel > level01 && PlayerData.Instance.playerLevel <= level02)
        {
            monsterIndex = Random.Range(0, 2);
            monsterPrefab = monsterPrefabs[monsterIndex];
        }

        if (PlayerData.Instance.playerLevel > level02 && PlayerData.Instance.playerLevel <= level03)
        {
            // Each band widens the exclusive upper bound by one; e.g. a player above level02 but
            // at most level03 draws 0, 1 or 2.
            monsterIndex = Random.Range(0, 3);
            monsterPrefab = monsterPrefabs[monsterIndex];
        }

        if (PlayerData.Instance.playerLevel > level03 && PlayerData.Instance.playerLevel <= level04)
        {
            monsterIndex = Random.Range(0, 4);
            monsterPrefab = monsterPrefabs[monsterIndex];
        }

        if (PlayerData.Instance.playerLevel > level04)
        {
            monsterIndex = Random.Range(0, 5);
            monsterPrefab = monsterPrefabs[monsterIndex];
        }
    }
}
