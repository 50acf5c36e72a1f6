/*
 * Runs a timed defence encounter around this object. Entering its trigger opens a dialog with a
 * defence button, and once QuestAdjudge reports isDefenceStart, DefenceStart clears the field,
 * closes the dialog, shows the door and turns spawning on. Update then starts a MonsterSpawn
 * coroutine each time coolTime runs out, and PlayerDamage lowers this object's health and shows
 * floating damage text. Update compares the public monsterCount against finishMonsterCount to end
 * the quest with a win, or opens the failure panel once health reaches zero.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Wave defence quest. It spawns monsters on a timer until finishMonsterCount is reached (a win) or
/// health runs out (the failure panel).
/// </summary>
public class QuestLongDefence : MonoBehaviour
{
    /// <summary>
    /// Passed to every spawned monster through AttackSelect.
    /// </summary>
    public int attackDivi;
    /// <summary>
    /// Passed to every spawned monster through HealthSelect.
    /// </summary>
    public int healthMulti;
    /// <summary>
    /// Health of the defended object. PlayerDamage subtracts from it, and at zero or below spawning
    /// stops and the failure panel opens.
    /// </summary>
    public int health;
    public int maxHealth;
    public string question;
    public string answer;

    UnityEngine.UI.Image healthBar;

    public GameObject monsterTypeA;
    public GameObject monsterTypeB;

    public Transform[] spawnPoint;
    public GameObject door;

    public GameObject pickItemFxPrefab;

    public GameObject cbtPrefab;
    /// <summary>
    /// Hidden when the defence starts.
    /// </summary>
    public GameObject searchPointPrap;

    /// <summary>
    /// Overwritten every frame by Update from monsterCount, so a value set in the Inspector does
    /// not last.
    /// </summary>
    public float maxTime;
    public int monsterCount;
    public int finishMonsterCount;
    /// <summary>
    /// With its default of zero, the first spawn starts on the first frame after isSpawn becomes
    /// true.
    /// </summary>
    public float coolTime;

    Transform bossCamRotate;
    QuestAdjudge qAdjudge;
    PlayerStatusUIView pView;
    PlayerBase pBase;

    /// <summary>
    /// Holds only the latest clone. Each coroutine overwrites it.
    /// </summary>
    GameObject spawnedMonster;

    /// <summary>
    /// Latches so DefenceStart runs once, even though isDefenceStart stays true.
    /// </summary>
    bool isDefenceStarted;
    public bool isSpawn;
    /// <summary>
    /// Once true, Update skips all quest logic except the interval selection above.
    /// </summary>
    bool isFinish;

    /// <summary>
    /// Needs objects tagged "Player" and "Canvas", an object named "BossCamRotate" and an
    /// EnemyCanvas/HealthBG/Health child chain, or these lookups throw.
    /// </summary>
    void Start()
    {
        bossCamRotate = GameObject.Find("BossCamRotate").transform;
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        qAdjudge = GameObject.FindGameObjectWithTag("Canvas").GetComponent<QuestAdjudge>();
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<UnityEngine.UI.Image>();
    }

    void Update()
    {
        // The spawn interval shrinks as more monsters are counted: 2 s up to 10, 1.5 s up to 20,
        // then 1 s.
        if (monsterCount <= 10)
        {
            maxTime = 2f;
        }
        if (monsterCount > 10 && monsterCount <= 20)
        {
            maxTime = 1.5f;
        }
        if (monsterCount > 20)
        {
            maxTime = 1f;
        }

        if (isFinish == false)
        {
            if (qAdjudge.isDefenceStart == true && isDefenceStarted == false)
            {
                DefenceStart();
            }

            if (isSpawn == true)
            {
                if (coolTime <= 0)
                {
                    coolTime = maxTime;
                    // With no health left the cooldown still resets but nothing spawns.
                    if (health > 0)
                    {
                        // Each expiry starts a separate coroutine. Its 0.1 s wait is shorter than
                        // the shortest interval of 1 s, so two spawns never wait at the same time.
                        StartCoroutine(MonsterSpawn());
                    }
                }
                // The countdown starts in the same frame as the reset. At an interval of 2 s, for
                // example, the next spawn comes about 2 s later.
                coolTime -= Time.deltaTime;
            }
            // The failure panel is requested every frame while health is zero or below and the
            // quest is unfinished.
            if (health <= 0)
            {
                pView.QuestFailureOpen();
            }
            // The win path runs once, because isFinish stops further Update work. Remaining
            // monsters are hidden with a pickup effect, then the closing dialog opens and the door
            // is removed.
            if (monsterCount >= finishMonsterCount)
            {
                GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
                foreach (GameObject monster in monsters)
                {
                    if (monster.tag == "Monster")
                    {
                        monster.SetActive(false);
                        Instantiate(pickItemFxPrefab, monster.transform.position, monster.transform.rotation);
                    }
                }
                // Requires a ResultItemProcess component on this same object.
                transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
                isSpawn = false;
                qAdjudge.joystick.SetActive(false);
                pBase._isDialog = true;
                pBase._ani.Play("Idle");
                qAdjudge.dialogWindow.SetActive(true);
                qAdjudge.characterImage.sprite = qAdjudge.characterImages[4];
                qAdjudge.characterName.text = MultiLanguage(108);
                qAdjudge.questDialog.text = MultiLanguage(510);
                qAdjudge.normalFinishButton.SetActive(true);
                door.SetActive(false);
                isFinish = true;
            }
        }
    }
    /// <summary>
    /// For example, spawnIndex 2 spawns monsterTypeB at spawnPoint[2], and spawnIndex 0 spawns
    /// monsterTypeA at spawnPoint[0].
    /// </summary>
    IEnumerator MonsterSpawn()
    {
        // 0 or 1 spawns type A at that spawn point, and 2 spawns type B at point 2, so spawnPoint
        // needs three entries.
        int spawnIndex = Random.Range(0, 3);

        yield return new WaitForSeconds(0.1f);

        if (spawnIndex < 2)
        {
            spawnedMonster = Instantiate(monsterTypeA, spawnPoint[spawnIndex].transform.position, spawnPoint[spawnIndex].transform.rotation) as GameObject;
            spawnedMonster.transform.parent = transform;
            // Sent immediately after Instantiate, before the clone's Start runs, so level and
            // stats are set before its own setup.
            spawnedMonster.SendMessage("LevelSelect", PlayerData.Instance.playerLevel);
            spawnedMonster.SendMessage("AttackSelect", attackDivi);
            spawnedMonster.SendMessage("HealthSelect", healthMulti);
            // GetComponent returns null if the clone's root has no EnemyAIProcess, and these field
            // writes would then throw.
            spawnedMonster.GetComponent<EnemyAIProcess>().isNpc = true;
            spawnedMonster.GetComponent<EnemyAIProcess>().isDefence = true;
            spawnedMonster.GetComponent<EnemyAIProcess>().maxTime = 2f;
        }

        if (spawnIndex >= 2)
        {
            spawnedMonster = Instantiate(monsterTypeB, spawnPoint[spawnIndex].transform.position, spawnPoint[spawnIndex].transform.rotation) as GameObject;
            spawnedMonster.transform.parent = transform;
            spawnedMonster.SendMessage("LevelSelect", PlayerData.Instance.playerLevel);
            spawnedMonster.SendMessage("AttackSelect", attackDivi);
            spawnedMonster.SendMessage("HealthSelect", healthMulti);
            spawnedMonster.GetComponent<EnemyAIProcess>().isNpc = true;
            spawnedMonster.GetComponent<EnemyAIProcess>().isDefence = true;
            spawnedMonster.GetComponent<EnemyAIProcess>().maxTime = 2f;
        }
    }

    /// <summary>
    /// Hides every active "Monster"-tagged object that was present before the wave, so the fight
    /// starts from an empty field.
    /// </summary>
    void DefenceStart()
    {
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject monster in monsters)
        {
            if (monster.tag == "Monster")
            {
                monster.SetActive(false);
            }
        }

        // Disabling the trigger keeps the start dialog from reopening while the player stays
        // inside.
        transform.GetComponent<SphereCollider>().enabled = false;
        searchPointPrap.SetActive(false);
        pBase._isDialog = false;
        qAdjudge.defenceButton.SetActive(false);
        qAdjudge.dialogWindow.SetActive(false);
        qAdjudge.joystick.SetActive(true);
        // Tilts the camera rig slightly upward for the encounter. Nothing in this class restores
        // it afterwards.
        bossCamRotate.transform.localRotation = Quaternion.Euler(-5, 0, 0);
        door.SetActive(true);
        isSpawn = true;
        isDefenceStarted = true;
    }
    /// <summary>
    /// Health is not clamped. For example, health 300 with maxHealth 1000 and a hit of 100 leaves
    /// 200, and the bar shows 0.2.
    /// </summary>
    public void PlayerDamage(int damage)
    {
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);
    }
	
	/// <summary>
	/// Sets the bar again to the same fraction PlayerDamage just set. Unlike the centipede's
	/// version, the text style depends only on the size of the hit.
	/// </summary>
	void EnemyHudView(int damage)
    {
        healthBar.fillAmount = (float)health / (float)maxHealth;

        // Hits of 80 or more use the critical text style.
        if (damage < 80)
        {
            InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
        }

        if (damage >= 80)
        {
            InitCBT("Criti" + damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
        }
    }

    /// <summary>
    /// SetParent keeps world position by default, so the prefab's local position, scale and
    /// rotation are copied afterwards. The clone is destroyed after 0.8 s.
    /// </summary>
    GameObject InitCBT(string text)
    {
        GameObject cloneObject = Instantiate(cbtPrefab);
        RectTransform cloneRect = cloneObject.GetComponent<RectTransform>();
        cloneObject.transform.SetParent(transform.FindChild("EnemyCanvas"));
        cloneRect.transform.localPosition = cbtPrefab.transform.localPosition;
        cloneRect.transform.localScale = cbtPrefab.transform.localScale;
        cloneRect.transform.localRotation = cbtPrefab.transform.localRotation;

        cloneObject.GetComponent<UnityEngine.UI.Text>().text = text;
        Destroy(cloneObject.gameObject, 0.8f);

        return cloneObject;
    }

    /// <summary>
    /// Fires for any collider tagged "Player" and shows text 509 with the defence button. The wave
    /// itself only begins when Update sees isDefenceStart.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            qAdjudge.joystick.SetActive(false);
            pBase._isDialog = true;
            pBase._ani.Play("Idle");
            qAdjudge.dialogWindow.SetActive(true);
            qAdjudge.characterImage.sprite = qAdjudge.characterImages[4];
            qAdjudge.characterName.text = MultiLanguage(108);
            qAdjudge.questDialog.text = MultiLanguage(509);
            qAdjudge.defenceButton.SetActive(true);
        }
    }

    /// <summary>
    /// num must be a valid index into LanguageData. Every language other than Korean and Japanese
    /// gets the English text.
    /// </summary>
    public string MultiLanguage(int num)
    {
        string tempText = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            tempText = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            tempText = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            tempText = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return tempText;
    }
}
