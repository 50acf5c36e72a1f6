/*
 * Runs a sequence of boss fights. On start it draws a random order of distinct boss indices,
 * counts down five seconds and spawns the first boss at one of four random points with battle
 * music. Each ReMonsterSpawn call advances the counters, switches music, counts down ten seconds,
 * saves data and spawns the next boss. monsterPlusCount picks the next boss, and itemPlusCount
 * sets the reward tier in ResultItemProcess and the bullet damage divisor read by
 * NetEnemyBossBullet. StopSpawn cancels whichever countdown is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class NetMonsterManager : MonoBehaviour {

    public int monsterPlusCount;
    public int itemPlusCount;

    public GameObject[] bossMonsters;
    public GameObject respawnFx;
    public GameObject monsterCountWindow;
    public BattleSoundManager bSounManager;

    public Text countText;

    public Transform[] spawnPos;
    public int baseMonsterNum;
    public int monsterSelectNum;

    /// <summary>
    /// This pool of candidate indices is consumed by the draw in MonsterNumberProcess.
    /// </summary>
    private List<int> bossNumbers = new List<int>();
    /// <summary>
    /// monsterFinalNumbers holds the drawn order, and each entry is an index into bossMonsters.
    /// </summary>
    private int[] monsterFinalNumbers;

    public Transform[] itemPos;
    public GameObject[] monsterItems;
    public GameObject[] commonItems;
    public GameObject[] coinItems;
    public GameObject[] gemItems;

    private Coroutine startSpawnRoutine;
    private Coroutine spawnRoutine;

    void Start()
    {
        MonsterNumberProcess();

        startSpawnRoutine = StartCoroutine(StartMonsterSpawn());
    }

    IEnumerator StartMonsterSpawn()
    {
        monsterPlusCount = 0;
        itemPlusCount = 0;

        countText.text = "5";
        yield return new WaitForSeconds(1.0f);
        countText.text = "4";
        yield return new WaitForSeconds(1.0f);
        countText.text = "3";
        yield return new WaitForSeconds(1.0f);
        countText.text = "2";
        yield return new WaitForSeconds(1.0f);
        countText.text = "1";
        yield return new WaitForSeconds(1.0f);

        monsterCountWindow.SetActive(false);

        // Integer Random.Range excludes its upper bound, so the value is 0 to 3 and spawnPos needs
        // at least four entries.
        int posRandom = Random.Range(0, 4);
        Instantiate(respawnFx, spawnPos[posRandom].position, spawnPos[posRandom].rotation);
        // The respawn effect plays for 0.3 seconds before the battle track (aClips[2]) starts and
        // the boss appears.
        yield return new WaitForSeconds(0.3f);
        bSounManager._aSource.Stop();
        bSounManager._aSource.clip = bSounManager.aClips[2];
        bSounManager._aSource.Play();

        MonsterGeneration(monsterPlusCount, posRandom);
    }

    //몬스터 리스폰
    IEnumerator MonsterSpawn()
    {
        // Once every boss has appeared, the order starts again from the first drawn boss.
        // itemPlusCount is not wrapped and keeps growing.
        if (monsterPlusCount >= bossMonsters.Length)
        {
            monsterPlusCount = 0;
        }

        monsterCountWindow.SetActive(true);
        countText.text = "10";
        yield return new WaitForSeconds(1.0f);
        countText.text = "9";
        yield return new WaitForSeconds(1.0f);
        countText.text = "8";
        yield return new WaitForSeconds(1.0f);
        countText.text = "7";
        yield return new WaitForSeconds(1.0f);
        countText.text = "6";
        yield return new WaitForSeconds(1.0f);
        countText.text = "5";
        yield return new WaitForSeconds(1.0f);
        countText.text = "4";
        yield return new WaitForSeconds(1.0f);
        countText.text = "3";
        yield return new WaitForSeconds(1.0f);
        countText.text = "2";
        yield return new WaitForSeconds(1.0f);
        countText.text = "1";
        yield return new WaitForSeconds(1.0f);

        // Data is saved once per countdown, just before the next boss spawns.
        DataManager.Save();
        monsterCountWindow.SetActive(false);

        int posRandom = Random.Range(0, 4);
        Instantiate(respawnFx, spawnPos[posRandom].position, spawnPos[posRandom].rotation);
        
        yield return new WaitForSeconds(0.3f);
        bSounManager._aSource.Stop();
        bSounManager._aSource.clip = bSounManager.aClips[2];
        bSounManager._aSource.Play();

        MonsterGeneration(monsterPlusCount, posRandom);
    }

    //몬스터넘버 세팅
    void MonsterNumberProcess()
    {
        //1.리스트 번호 넣기
        for (int i = 0; i < baseMonsterNum; i++)
        {
            bossNumbers.Add(i);
            
        }

        //2.정수형 배열 만들기
        monsterFinalNumbers = new int[monsterSelectNum];

        //3.섞은 순서대로 미리 만들어놓은 배열에 넣기
        for (int i = 0; i < monsterFinalNumbers.Length; i++)
        {
            int ranIndex = Random.Range(0, bossNumbers.Count);
            monsterFinalNumbers[i] = bossNumbers[ranIndex];
            bossNumbers.RemoveAt(ranIndex);
        }
    }

    //몬스터 제너레이션
    void MonsterGeneration(int selectNum, int spawnPosNum)
    {
        // selectNum is a position in the drawn order and is mapped through monsterFinalNumbers to
        // the prefab index.
        GameObject monster = Instantiate(bossMonsters[monsterFinalNumbers[selectNum]], spawnPos[spawnPosNum].position, spawnPos[spawnPosNum].rotation) as GameObject;
        monster.name = "Monster";

        // Float Random.Range includes both ends, so each boss gets a pause length from 2.5 to 3.4
        // seconds.
        monster.GetComponent<NetBossProcess>().maxTime = Random.Range(2.5f, 3.4f);
    }

    public void ReMonsterSpawn()
    {
        // Both counters rise before the countdown starts, so the next boss and the reward tier
        // move up together.
        monsterPlusCount++;
        itemPlusCount++;

        //보스 몬스터 죽었을 때 bgm
        bSounManager._aSource.Stop();
        // aClips[0] plays during the break between bosses.
        bSounManager._aSource.clip = bSounManager.aClips[0];
        bSounManager._aSource.Play();

        spawnRoutine = StartCoroutine(MonsterSpawn());
    }

    public void StopSpawn()
    {
        // The null checks cover a countdown that was never started.
        if (startSpawnRoutine != null)
        {
            StopCoroutine(startSpawnRoutine);
        }
        if (spawnRoutine != null)
        {
            StopCoroutine(spawnRoutine);
        }
    }

    /// <summary>
    /// Each tier gives (item count, highest monster item index, highest gem index). For example, a
    /// count of 6 gives 11 items, monster items 0 to 5 and gems 0 to 2. A count of 0 creates
    /// nothing, and every count from 14 up gives the same result.
    /// </summary>
    public void ResultItemProcess()
    {
        if(itemPlusCount == 1) //4
        {
            CreateItems(4, 1, 1);
        }

        else if(itemPlusCount == 2) //6
        {
            CreateItems(6, 1, 1);
        }

        else if(itemPlusCount == 3) //7
        {
            CreateItems(7, 2, 1);
        }

        else if (itemPlusCount == 4) //8
        {
            CreateItems(8, 3, 1);
        }

        else if (itemPlusCount == 5) //10
        {
            CreateItems(10, 4, 1);
        }

        else if (itemPlusCount == 6) //11
        {
            CreateItems(11, 5, 2);
        }

        else if (itemPlusCount == 7) //12
        {
            CreateItems(12, 6, 2);
        }

        else if (itemPlusCount == 8) //14
        {
            CreateItems(14, 7, 2);
        }

        else if (itemPlusCount == 9) //15
        {
            CreateItems(15, 8, 2);
        }

        else if (itemPlusCount == 10) //16
        {
            CreateItems(16, 9, 2);
        }

        else if (itemPlusCount == 11) //18
        {
            CreateItems(18, 10, 3);
        }

        else if (itemPlusCount == 12) //20
        {
            CreateItems(20, 11, 3);
        }

        else if (itemPlusCount == 13) //20
        {
            CreateItems(20, 12, 3);
        }

        else if (itemPlusCount == 14) //20
        {
            CreateItems(20, 13, 3);
        }

        else if(itemPlusCount >= 15) //20
        {
            CreateItems(20, 13, 3);
        }
    }

    int RandomNumber(int maxNum)
    {
        // Adding one makes maxNum inclusive, so RandomNumber(2) returns 0, 1 or 2.
        return Random.Range(0, maxNum + 1);
    }

    void CreateItems(int itemCount, int monRange, int gemRange)
    {
        // Item i is placed at itemPos[i], so itemPos needs as many entries as the largest count
        // (20). monsterItems needs monRange+1 entries and gemItems needs gemRange+1.
        for (int i = 0; i < itemCount; i++)
        {
            // Each of the four categories is equally likely.
            int itemCategory = Random.Range(0, 4);

             if (itemCategory == 0)
            {
                int num = RandomNumber(monRange);
                Instantiate(monsterItems[num], itemPos[i].position, Quaternion.identity);
            }

            else if (itemCategory == 1)
            {
                int num = Random.Range(0, commonItems.Length);
                Instantiate(commonItems[num], itemPos[i].position, Quaternion.identity);
            }

            else if (itemCategory == 2)
            {
                int num = Random.Range(0, coinItems.Length);
                Instantiate(coinItems[num], itemPos[i].position, Quaternion.identity);
            }

            else if (itemCategory == 3)
            {
                int num = RandomNumber(gemRange);
                Instantiate(gemItems[num], itemPos[i].position, Quaternion.identity);
            }
        }
    }
}
