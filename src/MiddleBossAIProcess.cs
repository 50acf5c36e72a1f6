/*
 * Runs a boss monster's behavior every frame from its distance to the player. Far away it walks
 * between patrol points; within chaseDist it follows the player with a NavMeshAgent; within
 * attackDist, once coolTime runs out, SelectAction picks an attack or an escape run. After an
 * attack, WaitOn starts an idle wait and WaitOff turns the boss toward the player. The damage
 * methods lower health and show floating text, Update plays Die at zero health, and EnemyDie
 * grants experience, requests drops from MonsterItemGenerator and destroys the boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiddleBossAIProcess : MonoBehaviour
{
    /// <summary>
    /// Index into LanguageData used by MultiLanguage to build the name shown in the level text.
    /// </summary>
    public int monsterNumber;

    //사운드 설정
    public AudioClip[] aClip;
    /// <summary>
    /// aClip is played through this source at index 0 for the melee hit, 1 on the first frame of
    /// death and 2 for the scream and SoundOn, so it needs at least three clips.
    /// </summary>
    private AudioSource _aSource;
    //end

    //몬스터 이름
    public string monsteName;
    /// <summary>
    /// Base experience that MonsterDieResult adds to the player, scaled by level gap; set through
    /// ExpSelect.
    /// </summary>
    public int resultExp;

    //오브젝트 변수
    public GameObject cbtPrefab;
    public GameObject coinPrefab;
    public GameObject dieFxPrefab;
    public GameObject hitDelFxPrefab;
    /// <summary>
    /// Shown by RushOn and DummyFxOn and hidden by RushOff; Update also hides it while the player
    /// is dead, teleporting or in dialog.
    /// </summary>
    public GameObject dashFx;
    public GameObject groundfx;
    public GameObject groundDamageFxPrefab;
    /// <summary>
    /// Spawned at the longAttackPos points by the PlayerSightProcessLongAttack methods, which pass
    /// it mLevel and attackPerDivi.
    /// </summary>
    public GameObject longDamageFxPrefab;

    /// <summary>
    /// Only entries 0 and 1 are used.
    /// </summary>
    public GameObject[] dummyFx;
    //end

    //어니메이션 변수
    public string attack01;
    /// <summary>
    /// Awake puts attack01 and attack02 on animation layer 2 and attack03 on layer 3; SelectAction
    /// plays one of them.
    /// </summary>
    public string attack02;
    public string attack03;
    //end

    //컴포넌트 변수
    private Animation _camAni;
    private PlayerBase pBase;
    private TeleportBase tBase;
    private NavMeshAgent nvAgent;
    private Animation _ani;
    private Transform playerPos;
    private Transform monsterPos;
    private CharacterController _cc;
    private MonsterItemGenerator mGenerator;
    private PlayerStatusUIView pView;
    //end
    private Transform attackPos;
    /// <summary>
    /// Awake detaches patrolPos[0] from the boss, so the patrol route stays fixed in the world,
    /// while PatrolPos02 and PatrolPos03 stay children of it.
    /// </summary>
    Transform[] patrolPos = new Transform[3];
    Transform[] escapePos = new Transform[4];
    /// <summary>
    /// These points stay children of the boss, so long-range effects spawn relative to its current
    /// pose.
    /// </summary>
    Transform[] longAttackPos = new Transform[5];

    /// <summary>
    /// Always 0 to 2; rerolled in Patrol each time coolTime expires, and may pick the same point
    /// again.
    /// </summary>
    private int patrolIndex;
    private float patrolDistance;
    public float distance;
    /// <summary>
    /// Picked once in Start from the four scene escape points and not rerolled afterwards.
    /// </summary>
    private int escapeNum;
    private float escapemaxTime, escapeTime;
    /// <summary>
    /// Counts down every frame while it is 0 or above, so it settles just below zero. SelectAction
    /// needs it below zero, and Patrol rerolls the point at zero or less. For example, maxTime 3
    /// allows the next action about 3 seconds after a reset.
    /// </summary>
    public float coolTime;
    public float attackDist;
    private Text levelText;
    private Image healthBar;
    private Transform bulletTarget;
    //체력 변수
    public int mLevel = 1;
    public int healthPerMulti = 5;
    public int attackPerDivi = 10;
    /// <summary>
    /// Forward speed applied by MKnockBack while isRush is set and the player is within 20 units.
    /// </summary>
    public float rushSpeed = 25f;
    /// <summary>
    /// Both are replaced in Start by EnemyHpProcess.
    /// </summary>
    public int health = 100;
    public int maxHealth = 100;

    //end
    //시간 변수
    public float maxTime = 3f;
    /// <summary>
    /// Overwritten by SelectAction with the length of the chosen attack's wait.
    /// </summary>
    public float waitTime = 1f;
    /// <summary>
    /// Changed at runtime: 20 while patrolling, 35 or 80 when the player is active, and 0 while the
    /// player is dead, teleporting or in dialog.
    /// </summary>
    public float chaseDist = 35f;
    /// <summary>
    /// Distance is never negative, so with the default 0 the quest-boss close camera can never
    /// switch on.
    /// </summary>
    public float _camChangeDistance = 0f;
    private Transform _bossCam;

    //불리언 변수
    public bool isAttack = false;
    public bool isEscape = false;
    public bool isChase = false;
    public bool isPtrol = false;
    public bool isDie = false;
    public bool isWait = false;
    public bool isTurn = false;
    public bool isCritical = false;
    public bool isRush = false;
    public bool istemp = false;
    public bool isQuestBoss = false;

    //보스상태 불리언 변수
    private bool isBigAttack = false;

    //임시 보쓰
    private bool isbossArea = false;
    /// <summary>
    /// While set, Update moves the boss backward at 22 units per second.
    /// </summary>
    private bool isBack = false;
    public bool isDummyFx = false;
    /// <summary>
    /// Set by DungoenExp; selects the second experience table in MonsterDieResult.
    /// </summary>
    public bool isExp=false;
    public bool isScream = false;
    /// <summary>
    /// Set by bullet and special damage; keeps chaseDist at 80 until the player is more than 80
    /// units away.
    /// </summary>
    public bool isFirstAttack = false;
    /// <summary>
    /// Chooses FieldBossItemGenerator instead of BossItemGenerator for the drops.
    /// </summary>
    public bool isFieldMonster = false;
    //end

    // Use this for initialization
    void Awake()
    {
        //사운드 설정
        _aSource = GetComponent<AudioSource>();
        //end

        bulletTarget = GameObject.Find("BulletTarget").transform;
        _bossCam = GameObject.Find("BossCamRotate").transform;

        mGenerator = GameObject.Find("SceneManager").GetComponent<MonsterItemGenerator>();
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        _camAni = GameObject.Find("CameraRotate").transform.GetComponent<Animation>();

        //컴포넌트 초기화
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        tBase = GameObject.Find("TelePortBaseRoot").GetComponent<TeleportBase>();

        nvAgent = transform.GetComponent<NavMeshAgent>();
        _ani = transform.GetComponent<Animation>();
        playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        monsterPos = gameObject.GetComponent<Transform>();
        _cc = transform.GetComponent<CharacterController>();

        // Needs the child path EnemyCanvas/HealthBG/Health and a Link_LevelText child under
        // EnemyCanvas.
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        levelText = transform.FindChild("EnemyCanvas").FindChild("Link_LevelText").GetComponent<Text>();

        attackPos = transform.FindChild("AttackPos").transform;

        escapePos[0] = GameObject.Find("EscapePos01").transform;
        escapePos[1] = GameObject.Find("EscapePos02").transform;
        escapePos[2] = GameObject.Find("EscapePos03").transform;
        escapePos[3] = GameObject.Find("EscapePos04").transform;

        patrolPos[0] = transform.FindChild("PatrolPos01").transform;
        patrolPos[1] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos02").transform;
        patrolPos[2] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos03").transform;

        longAttackPos[0] = transform.FindChild("LongAttackPos01").transform;
        longAttackPos[1] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos02").transform;
        longAttackPos[2] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos03").transform;
        longAttackPos[3] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos04").transform;
        longAttackPos[4] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos05").transform;

        // Detaching is done after all lookups, because PatrolPos02 and PatrolPos03 are found
        // through it.
        patrolPos[0].parent = null;



        // Starting at maxTime delays the first attack or patrol reroll by maxTime seconds.
        coolTime = maxTime;
        nvAgent.stoppingDistance = 0f;
        patrolIndex = Random.Range(0, 3);

        // In the legacy Animation component, higher layers take priority, so attacks and Die
        // override Idle and Run.
        _ani[attack01].layer = 2; // 애니메이션 레이어 지정
        _ani[attack02].layer = 2;
        _ani[attack03].layer = 3;
        _ani["Die"].layer = 3;

        _ani["Idle"].speed = 0.5f;
        _ani["Run"].speed = 0.5f;
        _ani["Die"].speed = 0.3f;
    }

    void Start()
    {
        escapeNum = Random.Range(0, 4);
        patrolIndex = Random.Range(0, 3);
        escapemaxTime = Random.Range(1f, 3f);
        // Every escape, the first too, lasts these random 1 to 3 seconds, because they are copied
        // back when each escape ends.
        escapeTime = escapemaxTime;

        // Called in Start rather than Awake, so LevelSelect and HealthSelect calls made right
        // after Instantiate are used for the health and level text.
        EnemyHpProcess();
    }

    void Update()
    {
        if (!isDie)
        {
            distance = Vector3.Distance(playerPos.position, transform.position);
            // Distance to the current patrol point; Patrol switches to Idle once it drops below
            // 0.1.
            patrolDistance = Vector3.Distance(patrolPos[patrolIndex].position, transform.position);

            // This runs every frame while waiting, so Invoke queues a new WaitOff each frame. The
            // first one to fire clears isWait and cancels the rest.
            if (isWait && !isTurn)
            {
                isChase = true;
                _ani.Play("Idle", PlayMode.StopAll); // 공격 후 기다려 웨이트 동작
                Invoke("WaitOff", waitTime);
            }
            // The turn phase starts when WaitOff sets isTurn. If the player is in range, the boss
            // rotates toward them and TurnOff ends the phase 0.1 seconds later; if the player is
            // out of range and no chase is under way, the phase ends at once.
            if (isTurn && !isWait)
            {
                if (distance > attackDist && !isChase)
                {
                    isTurn = false;
                }
                if (distance < attackDist)
                {
                    TurnAction();
                    Invoke("TurnOff", 0.1f);
                }
            }
            // isPtrol is set just before the check, so Patrol always runs in this branch.
            if (distance > chaseDist && !isWait && !isTurn)
            {
                isPtrol = true;
                isChase = false;
                if (isPtrol)
                {
                    Patrol(); // 플레이어와 거리가 멀면 배회
                }
            }
            // Chase does not set isChase, so it is called every frame while the player stays
            // between attackDist and chaseDist.
            if (distance < chaseDist && distance > attackDist && !isWait && !isTurn && !isChase && !isEscape && !isAttack)
            {
                Chase(); // 플레이어와 거리가 적당하면 추적
            }
            if (distance < attackDist && !isWait && !isTurn && coolTime < 0f)
            {
                SelectAction(); // 플레이어와 거리가 가까우면 액션 지정
            }
            // Keeps the agent stopped and blocks Chase for as long as any attack clip is playing.
            if (_ani.IsPlaying(attack01) || _ani.IsPlaying(attack02) || _ani.IsPlaying(attack03))
            {
                isChase = true;
                nvAgent.Stop();
            }
            if (isBack)
            {
                MKnockBack(-22f);
            }
        }
        // Outside the alive check, but death clears isEscape. The boss rotates toward its escape
        // point while moving forward at 8 units per second, for escapemaxTime seconds.
        if (isEscape && escapeTime >= 0f)
        {
            escapeTime -= Time.deltaTime;
            isChase = false;
            nvAgent.Stop();
            MKnockBack(8f);
            RotateToDir(monsterPos, escapePos[escapeNum]);
            _ani.Play("Run", PlayMode.StopAll);
            if (escapeTime <= 0f)
            {
                isEscape = false;
                escapeTime = escapemaxTime;
            }
        }
        if (coolTime >= 0f)
        {
            coolTime -= Time.deltaTime;
        }

        if (isQuestBoss)
        {
            // Switches the boss camera pivot to a raised, tilted pose when the player comes within
            // _camChangeDistance, and restores it when the player leaves.
            if (_camChangeDistance > distance && !isbossArea)
            {
                _bossCam.transform.localRotation = Quaternion.Euler(345, 0, 0);
                _bossCam.transform.localPosition = new Vector3(0, 1.7f, 0);
                isbossArea = true;
            }
            if (_camChangeDistance < distance && isbossArea)
            {
                _bossCam.transform.localRotation = Quaternion.Euler(0, 0, 0);
                _bossCam.transform.localPosition = new Vector3(0, 0, 0);
                isbossArea = false;
            }
        }


        // Runs every frame once health is 0 or less. The death sound plays only on the first of
        // these frames, because isDie is still false then. The backward slide continues until the
        // object is destroyed.
        if (health <= 0)
        {
            if (!isDie)
            {
                _aSource.PlayOneShot(aClip[1]);
            }

            isDie = true;
            nvAgent.Stop();
            isChase = false;
            isAttack = false;
            isEscape = false;
            isBigAttack = false;
            isRush = false;
            isWait = false;
            isTurn = false;
            _ani.Play("Die", PlayMode.StopAll); //죽은 상태 애니메이션
            MKnockBack(-5f);
        }
        // Patrol sets chaseDist to 20, so chaseDist is set to 0 after that call to stop the chase
        // branch from firing.
        if (pBase._isDie || tBase.isEnter || pBase._isDialog)
        {
            isAttack = false;
            isChase = false;
            isPtrol = true;
            Patrol();
            chaseDist = 0;
            isRush = false;
            if (dashFx != null)
            {
                dashFx.SetActive(false);
            }
            if (isDummyFx)
            {
                dummyFx[0].SetActive(false);
                dummyFx[1].SetActive(false);
            }

        }
        else
        {
            // Restores the chase range once the player is active again: 35 normally, or 80 after a
            // bullet or special hit.
            if (!isPtrol && !isFirstAttack)
            {
                chaseDist = 35;
            }
            if (isFirstAttack)
            {
                chaseDist = 80;
            }
            if (distance > 80f)
            {
                isFirstAttack = false;
            }
        }

        if (isRush && distance < 20f)
        {
            isChase = false;
            MKnockBack(rushSpeed);
        }
    }
    //배회 함수
    private void Patrol()
    {
        // While patrolling, the player must come within 20 units instead of 35 to start a chase,
        // because Update restores 35 only when isPtrol is false.
        if (!pBase._isDie)
        {
            chaseDist = 20f;
        }
        if (pBase._isDie)
        {
            chaseDist = 0;
        }

        nvAgent.Resume();
        // Patrol shares coolTime with attacks; when it expires, a new point is picked and the
        // cooldown restarts.
        if (coolTime <= 0f)
        {
            coolTime = maxTime;
            patrolIndex = Random.Range(0, 3);
            nvAgent.stoppingDistance = 0f;
        }
        if (coolTime > 0f && patrolDistance >= 0.1f)
        {
            _ani.Play("Run", PlayMode.StopAll);
            nvAgent.destination = patrolPos[patrolIndex].position;
        }
        else
        {
            _ani.Play("Idle");
        }
    }

    //추적 함수
    private void Chase()
    {
        isPtrol = false;
        // Stops 3.5 units short of the player; Patrol resets it to 0 only when it rerolls a point.
        nvAgent.stoppingDistance = 3.5f;
        nvAgent.destination = playerPos.position;
        _ani.Play("Run");
        nvAgent.Resume();
    }

    //공격 행동 선택 함수
    private void SelectAction()
    {
        // The cooldown is reset before the roll, so an escape also waits the full maxTime before
        // the next action.
        coolTime = maxTime;
        if (!isAttack && !isEscape)
        {
            // Values 0 to 24 start an escape (25%) and 25 to 99 start an attack (75%).
            int randomNum = Random.Range(0, 100);
            if (randomNum < 25)
            {
                isEscape = true;
            }
            if (randomNum >= 25)
            {
                isAttack = true;
            }
        }
        if (isAttack)
        {
            // The integer Random.Range excludes its maximum, so each attack has a 1 in 3 chance.
            // waitTime is the idle pause used after WaitOn: 0.4, 0.7 or 2.5 seconds.
            int randomNum = Random.Range(0, 3);
            if (randomNum == 0)
            {
                _ani.Play(attack01, PlayMode.StopAll);
                waitTime = 0.4f;
            }
            if (randomNum == 1)
            {
                _ani.Play(attack02, PlayMode.StopAll);
                waitTime = 0.7f;
            }
            if (randomNum == 2)
            {
                if (isScream)
                {

                    _aSource.PlayOneShot(aClip[2]);
                }
                _ani.Play(attack03, PlayMode.StopAll);
                waitTime = 2.5f;
            }
            isAttack = false;
        }
    }
    //웨이트 함수
    private void WaitOff()
    {
        // Cancels the extra WaitOff calls that Update queued on every frame of the wait.
        CancelInvoke("WaitOff");
        isWait = false;
        isTurn = true;
        isChase = false;
    }
    private void TurnOff()
    {
        isTurn = false;
    }
    private void TurnAction()
    {
        nvAgent.Stop();
        _ani.Play("Run", PlayMode.StopAll);
        RotateToDir(transform, playerPos.transform);
    }
    public void WaitOn()
    {
        isWait = true;
    }
    //타겟 방향으로 회전하는 함수
    private void RotateToDir(Transform self, Transform target)
    {
        // Only the horizontal direction is used, so the boss turns about its vertical axis only; a
        // target straight above or below returns early, because LookRotation needs a non-zero
        // vector.
        Vector3 normDir = target.position - self.position;
        Vector3 otherVector = new Vector3(normDir.x, 0, normDir.z);
        if (otherVector == Vector3.zero)
        {
            return;
        }
        // Turns at most 360 degrees per second toward the target.
        self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(otherVector), 720 * (Time.deltaTime * 0.5f));
    }
    //후퇴 함수
    private void MKnockBack(float speed)
    {
        // Moves along the boss's local forward axis: a positive speed moves it forward, a negative
        // one backward, and the zeroed y adds no vertical movement.
        Vector3 moveDir = Vector3.zero;
        moveDir = new Vector3(0, 0, 1);
        moveDir = transform.TransformDirection(moveDir);
        moveDir *= speed;
        moveDir.y = 0;
        _cc.Move(moveDir * Time.deltaTime);
    }
    /// <summary>
    /// These setters only store values; health is derived from mLevel and healthPerMulti in
    /// EnemyHpProcess at Start.
    /// </summary>
    public void LevelSelect(int level)
    {
        mLevel = level;
    }

    public void AttackSelect(int attackPer)
    {
        attackPerDivi = attackPer;
    }

    public void HealthSelect(int healthPer)
    {
        healthPerMulti = healthPer;
    }

    public void ExpSelect(int expPer)
    {
        resultExp = expPer;
    }
    public void DungoenExp()
    {
        isExp = true;
    }
    public void CriticalProcess()
    {
        isCritical = true;
    }
    public void SturnProcess()
    {
    }
    public void SpeedDown()
    {
    }
    public void EnemyDamage(int damage)
    {
        //운나쁨 증가율
        float percent = Random.Range(0f, mLevel * 0.5f);
        damage -= (int)(damage * percent * 0.01f);

        if (!isDie)
        {
            health = health - damage;
            isRush = false;
            healthBar.fillAmount = (float)health / (float)maxHealth;
            EnemyHudView(damage);
        }
    }

    /// <summary>
    /// Gives the same result as EnemyDamage.
    /// </summary>
    public void EnemyUpperDamage(int damage)
    {
        //운나쁨 증가율
        float percent = Random.Range(0f, mLevel * 0.5f);
        damage -= (int)(damage * percent * 0.01f);

        if (!isDie)
        {
            health = health - damage;
            isRush = false;
            healthBar.fillAmount = (float)health / (float)maxHealth;
            EnemyHudView(damage);
        }
    }

    /// <summary>
    /// Besides the damage, this ends any turn, patrol or chase state and widens chaseDist to 80
    /// through isFirstAttack.
    /// </summary>
    public void EnemyBulletDamage(int damage)
    {
        //운나쁨 증가율
        float percent = Random.Range(0f, mLevel * 0.5f);
        damage -= (int)(damage * percent * 0.01f);

        if (!isDie)
        {
            health = health - damage;
            isRush = false;
            healthBar.fillAmount = (float)health / (float)maxHealth;
            EnemyHudView(damage);
            isTurn = false;
            isPtrol = false;
            isChase = false;
            isFirstAttack = true;
        }
    }

    /// <summary>
    /// Ignored while the boss is escaping; otherwise it marks the hit as big so EnemyHudView uses
    /// the big-hit text.
    /// </summary>
    public void EnemySpecialDamage(int damage)
    {
        //운나쁨 증가율
        float percent = Random.Range(0f, mLevel * 0.5f);
        damage -= (int)(damage * percent * 0.01f);

        if (!isEscape && !isDie)
        {
            isBigAttack = true;
            isRush = false;
            isFirstAttack = true;
            health = health - damage;
            healthBar.fillAmount = (float)health / (float)maxHealth;


            EnemyHudView(damage);
        }
    }
 

    /// <summary>
    /// The floating text type depends on isCritical and isBigAttack, and both flags are cleared
    /// after use.
    /// </summary>
    void EnemyHudView(int damage)
    {
        healthBar.fillAmount = (float)health / (float)maxHealth;
        if (!isCritical && !isBigAttack)
        {
            InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
        }
        if (isCritical && !isBigAttack)
        {
            InitCBT("Criti" + damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
            isCritical = false;
            isBigAttack = false;
        }
        if (isBigAttack && !isCritical)
        {
            // The big-hit variant looks up its Animator in the children of the text object.
            InitCBT(damage.ToString()).GetComponentInChildren<Animator>().SetTrigger("Crit");
            isCritical = false;
            isBigAttack = false;
        }
    }
    GameObject InitCBT(string text)
    {
        // The copy is parented to EnemyCanvas and then given the prefab's local position, scale
        // and rotation, so it appears at the prefab's offset from the health bar. It is destroyed
        // after 0.8 seconds.
        GameObject cbt = GameObject.Instantiate(cbtPrefab) as GameObject;
        RectTransform rtransform = cbt.GetComponent<RectTransform>();

        cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
        rtransform.transform.localPosition = cbtPrefab.transform.localPosition;
        rtransform.transform.localScale = cbtPrefab.transform.localScale;
        rtransform.transform.localRotation = cbtPrefab.transform.localRotation;

        cbt.GetComponent<Text>().text = text;
        Destroy(cbt.gameObject, 0.8f);

        return cbt;
    }

    public void PlayerSightProcessAttack()
    {
        _aSource.PlayOneShot(aClip[0]);
        //플레이어 레벨차이
        int levelBonus = Random.Range(0, mLevel);
        int maxHp = PlayerData.Instance.baseHealth + (int)(PlayerData.Instance.baseHealth * CharacterPanel.Instance.optionHealth * 0.01f);
        int result = (maxHp / attackPerDivi) + levelBonus;
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
            float distance = Vector3.Distance(attackPos.position, players[i].transform.position);
            if (distance < 3.5f)
            {
                players[i].SendMessage("PlayerDamage", result);
                // The hit effect spawns at BulletTarget, not at the struck object.
                Instantiate(hitDelFxPrefab, bulletTarget.position, bulletTarget.rotation);

            }
        }
    }

    public void GroundFx()
    {
        _camAni.Play("CameraBigAttackMove");
        Instantiate(groundfx, transform.position, transform.rotation);
    }

    public void GroundAttackFx()
    {
        _camAni.Play("CameraBigAttackMove");
        Instantiate(groundfx, attackPos.position, attackPos.transform.rotation);
    }
    public void PlayerSightProcessGroundAttack()
    {
        _camAni.Play("CameraBigAttackMove");
    
        //플레이어 레벨차이
        int levelBonus = Random.Range(mLevel, mLevel * 2);
        int maxHp = PlayerData.Instance.baseHealth + (int)(PlayerData.Instance.baseHealth * CharacterPanel.Instance.optionHealth * 0.01f);
        int result = (maxHp / attackPerDivi) + levelBonus;
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {

            // A normal boss hits within 7 units of itself; a quest boss hits within 8 units of
            // attackPos. In both cases the ground effect spawns once per Player-tagged object, hit
            // or not.
            if (!isQuestBoss)
            {
                float distance = Vector3.Distance(transform.position, players[i].transform.position);
              

                if (distance < 7f)
                {
                   
                    players[i].SendMessage("PlayerDamage", result);
                    Instantiate(hitDelFxPrefab, bulletTarget.position, bulletTarget.rotation);

                }
                Instantiate(groundDamageFxPrefab, transform.position, transform.rotation);

            }
            if (isQuestBoss)
            {
                float distance = Vector3.Distance(attackPos.position, players[i].transform.position);

                if (distance < 8f)
                {
                  
                    players[i].SendMessage("PlayerDamage", result);
                    Instantiate(hitDelFxPrefab, bulletTarget.position, bulletTarget.rotation);

                }
                Instantiate(groundDamageFxPrefab, attackPos.position, attackPos.rotation);
            }

        }
    }
    public void PlayerSightProcessCenterGroundAttack()
    {

        _camAni.Play("CameraBigAttackMove");       
        //플레이어 레벨차이
        int levelBonus = Random.Range(mLevel, mLevel * 2);
        int maxHp = PlayerData.Instance.baseHealth + (int)(PlayerData.Instance.baseHealth * CharacterPanel.Instance.optionHealth * 0.01f);
        int result = (maxHp / attackPerDivi) + levelBonus;
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
                // Hits within 6 units of the boss's center, spawning no ground effect.
                float distance = Vector3.Distance(transform.position, players[i].transform.position);
                if (distance < 6f)
                {
                    players[i].SendMessage("PlayerDamage", result);
                    Instantiate(hitDelFxPrefab, bulletTarget.position, bulletTarget.rotation);

                }
        }


    }

    public void PlayerSightProcessLongAttack01()
    {
        // The spawned effect must handle LevelSelect and AttackSelect. SendMessage by default logs
        // an error when no receiver handles it.
        GameObject longDamageFx = Instantiate(longDamageFxPrefab, longAttackPos[0].position, longAttackPos[0].rotation) as GameObject;
        longDamageFx.SendMessage("LevelSelect", mLevel);
        longDamageFx.SendMessage("AttackSelect", attackPerDivi);
    }
    public void PlayerSightProcessLongAttack02()
    {
        GameObject longDamageFx = Instantiate(longDamageFxPrefab, longAttackPos[1].position, longAttackPos[1].rotation) as GameObject;
        longDamageFx.SendMessage("LevelSelect", mLevel);
        longDamageFx.SendMessage("AttackSelect", attackPerDivi);
    }
    public void PlayerSightProcessLongAttack03()
    {
        GameObject longDamageFx = Instantiate(longDamageFxPrefab, longAttackPos[2].position, longAttackPos[2].rotation) as GameObject;
        longDamageFx.SendMessage("LevelSelect", mLevel);
        longDamageFx.SendMessage("AttackSelect", attackPerDivi);
    }
    public void PlayerSightProcessLongAttack04()
    {
        GameObject longDamageFx = Instantiate(longDamageFxPrefab, longAttackPos[3].position, longAttackPos[3].rotation) as GameObject;
        longDamageFx.SendMessage("LevelSelect", mLevel);
        longDamageFx.SendMessage("AttackSelect", attackPerDivi);
    }
    public void PlayerSightProcessLongAttack05()
    {
        GameObject longDamageFx = Instantiate(longDamageFxPrefab, longAttackPos[4].position, longAttackPos[4].rotation) as GameObject;
        longDamageFx.SendMessage("LevelSelect", mLevel);
        longDamageFx.SendMessage("AttackSelect", attackPerDivi);
    }

    public void PlayerSightProcessLongAttack06()
    {
      
            // Uses the ground damage prefab at the first long-attack point instead of
            // longDamageFxPrefab.
            GameObject longDamageFx = Instantiate(groundDamageFxPrefab, longAttackPos[0].position, longAttackPos[0].rotation) as GameObject;
            longDamageFx.SendMessage("LevelSelect", mLevel);
            longDamageFx.SendMessage("AttackSelect", attackPerDivi);
      


    }

    public void DummyFxOn()
    {
        dashFx.SetActive(true);
    }
    public void DummysFxOn()
    {
        dummyFx[0].SetActive(true);
        dummyFx[1].SetActive(true);
    }
    public void DummysFxOff()
    {
        dummyFx[0].SetActive(false);
        dummyFx[1].SetActive(false);
    }

    /// <summary>
    /// Update turns isRush into forward movement at rushSpeed; any damage clears it.
    /// </summary>
    public void RushOn()
    {
        isRush = true;
        dashFx.SetActive(true);
    }
    public void RushOff()
    {
        isRush = false;
        dashFx.SetActive(false);
    }
    public void BackOn()
    {
        isBack = true;
    }
    public void BackOff()
    {
        isBack = false;
    }

    /// <summary>
    /// Plays the camera shake animation together with clip 2.
    /// </summary>
    public void SoundOn()
    {
        _camAni.Play("CameraBigAttackMove");
        _aSource.PlayOneShot(aClip[2]);
    }

    public void EnemyDie()
    {

        // Counters are updated and the quest check runs before the drops; Destroy takes effect at
        // the end of the frame, after MonsterDieResult has used this transform.
        PlayerData.Instance.monsterCountNum++;
        PlayerData.Instance.chipshopCount += 2;

        // Requires a ResultItemProcess component on the same object.
        this.GetComponent<ResultItemProcess>().QuestCheckProcess();
        MonsterDieResult();
        Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }

    void MonsterDieResult()
    {
        isbossArea = false;
        // The camera rotation and position are reset here, as when the player leaves the range.
        _bossCam.transform.localRotation = Quaternion.Euler(0, 0, 0);
        _bossCam.transform.localPosition = new Vector3(0, 0, 0);
        
        if (isExp == false)
        {
            // levelGap is the boss level minus the player level. For a normal kill, a boss 1 level above
            // gives +20% exp and 2 or more above gives +40%; 100 exp becomes 120 or 140.
            // Lower-level bosses give the base amount.
            int levelGap = mLevel - PlayerData.Instance.playerLevel;
            if (levelGap == 0)
            {
                PlayerData.Instance.currentExp += resultExp;

            }

            if (levelGap == 1)
            {
                PlayerData.Instance.currentExp += resultExp + (int)(resultExp * 0.2f);

            }

            if (levelGap > 1)
            {
                PlayerData.Instance.currentExp += resultExp + (int)(resultExp * 0.4f);

            }

            if (levelGap == -1)
            {
                PlayerData.Instance.currentExp += resultExp;

            }

            if (levelGap < -1)
            {
                PlayerData.Instance.currentExp += resultExp;

            }
        }
    
        // With isExp set, only a boss 2 or more levels above gives a bonus, +10%; for example, 100
        // becomes 110.
        if (isExp == true)
        {
            int levelGap = mLevel - PlayerData.Instance.playerLevel;
            if (levelGap == 0)
            {
                PlayerData.Instance.currentExp += resultExp;

            }

            if (levelGap == 1)
            {
                PlayerData.Instance.currentExp += resultExp;

            }

            if (levelGap > 1)
            {
                PlayerData.Instance.currentExp += resultExp + (int)(resultExp * 0.1f);

            }

            if (levelGap == -1)
            {
                PlayerData.Instance.currentExp += resultExp;

            }

            if (levelGap < -1)
            {
                PlayerData.Instance.currentExp += resultExp;

            }
        }


        // Refreshes the player status UI after the experience change.
        pView.StatusUiView();

        if (!isFieldMonster)
        {
            // The generator receives this transform and spawns the drops at its position.
            mGenerator.SendMessage("BossItemGenerator", transform);
        }
        else if (isFieldMonster)
        {
            mGenerator.SendMessage("FieldBossItemGenerator", transform);
        }
        
    }

    void EnemyHpProcess()
    {
        // For example, mLevel 3 gives "Lv3", two spaces, then the localized name.
        levelText.text = "Lv" + mLevel.ToString() + "  " + MultiLanguage(monsterNumber);
        // maxHealth = the base HP of MonsterData entry mLevel − 1 × healthPerMulti; for example, a
        // base of 200 at mLevel 1 with multiplier 5 gives 1000. The boss then starts at full
        // health.
        maxHealth =DataManager.Instance.eData.MonsterData[(mLevel - 1)].monsterBaseHp * healthPerMulti;
        health = maxHealth;
    }

    public string MultiLanguage(int num)
    {
        string languageMessage = string.Empty;
        // Korean and Japanese systems get their own text; any other language falls back to
        // English.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            languageMessage = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            languageMessage = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            languageMessage = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }
        return languageMessage;
    }
}
