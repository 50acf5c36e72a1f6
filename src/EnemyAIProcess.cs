/*
 * Runs one enemy as a per-frame state machine built from boolean flags. Awake caches child
 * objects, scene objects and the player; Start sizes health from the monster table by level and
 * rolls the random drop, patrol and escape values. Each Update, while not stunned,
 * CommonEnemyProcess compares the distance to the target with traceDist to patrol, chase, or pick
 * an attack or escape. Update then layers hit, air-hit, knockback, escape, stun, slow and death
 * handling on top. The public damage methods and PlayerSightProcessAttack, UpperEnd and
 * RushOn/RushOff feed those flags, and UpperEnd finishes a death through EnemyDie, which grants
 * experience and drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAIProcess : MonoBehaviour
{
    public AudioClip[] aClip;
    private AudioSource _aSource;

    public int monsterNumber;
    public int mLevel = 1;
    public string monsteName;

    /// <summary>
    /// Multiplies the level's base HP from the monster table in EnemyHpProcess; for example, a base
    /// of 40 × 5 gives a maxHealth of 200.
    /// </summary>
    public int healthPerMulti = 5;
    /// <summary>
    /// Divides the player's max HP to get this enemy's hit damage in PlayerSightProcessAttack; with
    /// 10, a 500 HP player takes 50 plus a level roll.
    /// </summary>
    public int attackPerDivi = 10;

    /// <summary>
    /// Overwritten in Start by EnemyHpProcess, so the inspector value only matters before then.
    /// </summary>
    public int health = 100;
    public int maxHealth = 100;
    public float monsterSpeed;
    /// <summary>
    /// Base experience that MonsterDieResult scales by the level gap and by whether this is a
    /// dungeon kill.
    /// </summary>
    public int resultExp;

    public GameObject pointPrefab;
    public GameObject coinPrefab;
    public GameObject dieFxPrefab;
    public GameObject downFxPrefab;
    public GameObject cbtPrefab;

    /// <summary>
    /// Rewritten on nearly every frame by Update and Patrol (to 0, 17, 35, 80, 200 or 500), so an
    /// inspector value does not last.
    /// </summary>
    public float traceDist;
    /// <summary>
    /// Inside this distance, with coolTime below zero, SelectAction chooses between an attack and
    /// an escape.
    /// </summary>
    public float attackDist;

    private GameObject closestNpc;
    private Transform playerPos;
    private float distance;

    /// <summary>
    /// One cooldown serves two purposes: SelectAction and Patrol both refill coolTime to this, so
    /// attack decisions and patrol-point changes share a single timer.
    /// </summary>
    public float maxTime = 3.0f;
    private float coolTime;
    private float escapemaxTime;
    private float escapeTime;

    /// <summary>
    /// Counts hits taken while airborne; at 4 or more, Update pushes the enemy with knockNum each
    /// frame until UpperEnd or a distance over 15 resets it.
    /// </summary>
    public int upperCount;

    public int knockNum;

    /// <summary>
    /// Set to 0 or 1 at random in SelectAction, and to 1 once a hit lands; while it is 0 during the
    /// Attack clip, isAttackProgress is true and EnemyDamage and EnemyUpperDamage ignore hits.
    /// </summary>
    private int AttackOX;
    private int escapeNum;
    private int patrolIndex;

    private Transform[] patrolPos = new Transform[3];
    private Transform[] escapePos = new Transform[4];

    private Text levelText;
    private Transform attackPos;
    private Animation _ani;
    private CharacterController _cc;
    private PlayerBase pBase;
    private Transform monsterPos;
    private NavMeshAgent nvAgent;
    private Image healthBar;
    private GameObject canvasObject;
    /// <summary>
    /// Delay before the queued SturnFalse runs; SturnProcess sets it to 4 seconds and SpeedDown
    /// sets it to 2.
    /// </summary>
    private float sturnTime = 3.0f;
    private TeleportBase tBase;

    private GameObject hitFx;
    private GameObject sturnFx;
    private GameObject speedDownFx;

    private float patrolDistance;
    private int pointNum;

    private MonsterItemGenerator mGenerator;
    private PlayerStatusUIView pView;

    public bool isEscape;
    public bool isUpper;
    public bool isBigAttack;
    public bool isAttackProgress;
    public bool isNpc;
    public bool isDefence;
    public bool isCritical;
    public bool isDie;

    public bool isAttack;
    private bool isDamage;
    public bool isRush;
    public bool isChase;
    public bool isPtrol;
    public bool isSturn;
    public bool isSpeedDown;
    public bool isExp;
    public bool isdoubleAttack;
    public bool isFirstAttack;

    void Awake()
    {
        _aSource = GetComponent<AudioSource>();
        // These lookups by name and tag throw a NullReferenceException in Awake if the scene
        // object is missing.
        mGenerator = GameObject.Find("SceneManager").GetComponent<MonsterItemGenerator>();
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        //Npc는 추적이 안되기 때문에..
        if (isNpc == false)
        {
            playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            traceDist = 100.0f;
        }
        hitFx = transform.FindChild("PlayerHitFx").gameObject;
        sturnFx = transform.FindChild("SturnFx").gameObject;
        speedDownFx = transform.FindChild("SpeedDownFx").gameObject;
        attackPos = transform.FindChild("AttackPos").transform;
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        levelText = transform.FindChild("EnemyCanvas").FindChild("Link_LevelText").GetComponent<Text>();
        tBase = GameObject.Find("TelePortBaseRoot").GetComponent<TeleportBase>();

        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        _cc = transform.GetComponent<CharacterController>();

        _ani = transform.GetComponent<Animation>();
        monsterPos = this.gameObject.GetComponent<Transform>();
        nvAgent = transform.GetComponent<NavMeshAgent>();

        // Higher legacy Animation layers take priority, so Airhit overrides Hit, Hit overrides
        // Attack, and all three override Run and Idle on the base layer.
        _ani["Attack"].layer = 2;
        _ani["Hit"].layer = 3;
        _ani["Airhit"].layer = 4;

        patrolPos[0] = transform.FindChild("PatrolPos01").transform;
        // PatrolPos02 and PatrolPos03 are children of PatrolPos01, so all three points move
        // together until Start detaches PatrolPos01.
        patrolPos[1] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos02").transform;
        patrolPos[2] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos03").transform;

        escapePos[0] = GameObject.Find("EscapePos01").transform;
        escapePos[1] = GameObject.Find("EscapePos02").transform;
        escapePos[2] = GameObject.Find("EscapePos03").transform;
        escapePos[3] = GameObject.Find("EscapePos04").transform;
    }

    void Start()
    {
        // Rolled once per enemy and read only in MonsterDieResult when the drop roll is 3.
        pointNum = Random.Range(0, 101);//0~100까지의 확률..

        // Negative, so MKnockBack with this value pushes the enemy backward along its facing.
        knockNum = Random.Range(-18, -23);

        _ani["Idle"].speed = 0.5f;

        if (isNpc == true)
        {
            // NPC-side enemies target the nearest QuestNpc; if none exists they keep the player
            // that Awake found (the spawners set isNpc after it).
            FindClosestTarget();
            if (closestNpc != null) playerPos = closestNpc.transform;
            isChase = true;
            isPtrol = false;
            traceDist = 500.0f;
        }

        hitFx.SetActive(false);
        sturnFx.SetActive(false);
        speedDownFx.SetActive(false);
        // Detaching the patrol root keeps the patrol points fixed in the world instead of
        // following the enemy.
        patrolPos[0].parent = null;

        // Zero lets patrols reach their points exactly; Chase raises it to 3.5.
        nvAgent.stoppingDistance = 0.0f;

        // Starting with a full cooldown means no attack decision for maxTime seconds after
        // spawning.
        coolTime = maxTime;
        // The escape point is fixed for this enemy's whole life; the integer roll is 0–3, matching
        // the four escapePos entries.
        escapeNum = Random.Range(0, 4);
        patrolIndex = Random.Range(0, 3);

        escapemaxTime = Random.Range(1.0f, 3.0f);
        // Read after the roll, so the first escape lasts it too.
        escapeTime = escapemaxTime;

        // Reads mLevel, healthPerMulti and monsterNumber, so LevelSelect and HealthSelect only
        // affect health if they are called before Start.
        EnemyHpProcess();

        // Starting at 1 keeps isAttackProgress false until SelectAction rolls a 0.
        AttackOX = 1;
    }

    void Update()
    {
        // Pins the enemy to height 0 every frame, undoing any vertical movement from the
        // CharacterController or the NavMeshAgent.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        // Together with the next check, this runs CommonEnemyProcess whenever the enemy is not
        // stunned, whether or not it is slowed.
        if (isSturn == false && isSpeedDown == false)
        {
            CommonEnemyProcess();
        }

        if (isSturn == false && isSpeedDown == true) //감속 상태일때..
        {
            CommonEnemyProcess();
        }

        if (_ani.IsPlaying("Attack")) //공격중이라면
        {
            nvAgent.Stop(); //정지
            isChase = false; //NpC 추적 X
        }

        if (_ani.IsPlaying("Attack") && AttackOX == 0) //공격중이며 공격이 들어가 있을때..
        {
            isAttackProgress = true;
        }
        else
        {
            isAttackProgress = false;
        }

        if (_ani.IsPlaying("Hit"))
        {
            nvAgent.Stop();
            isChase = false;
        }

        if (isUpper == true || _ani.IsPlaying("Airhit"))
        {
            nvAgent.Stop();
            isChase = false;

            isEscape = false;
            isAttack = false;
            isAttackProgress = false; //공격 중 일때..
        }

        // coolTime keeps falling until just below zero; CommonEnemyProcess calls SelectAction only
        // once it is under 0.
        if (coolTime >= 0) //N0.1 공격타임
        {
            coolTime -= Time.deltaTime;
        }

        // isDamage is a one-frame signal from the damage methods; it restarts Hit, or Airhit when
        // airborne, from the first frame.
        if (isDamage == true && isDie == false)
        {
            nvAgent.Stop();
            isDamage = false;

            if (isUpper == false)
            {
                _ani.Stop();
                _ani.Play("Hit", PlayMode.StopAll);
            }
            if (isUpper == true)
            {
                _ani.Stop();
                _ani.Play("Airhit", PlayMode.StopAll);
            }
        }

        if (upperCount >= 4)
        {
            MKnockBack(knockNum);
        }

        // distance is refreshed only by CommonEnemyProcess, so during a stun this reads the last
        // measured value.
        if (distance > 15.0f)
        {
            isBigAttack = false;
            upperCount = 0;
        }

        // A special hit keeps the enemy in Airhit and pushes it back on every frame until UpperEnd
        // or the distance check clears isBigAttack.
        if (isBigAttack == true)
        {
            _ani.Play("Airhit", PlayMode.StopAll);
            MKnockBack(knockNum);
        }
        // For escapeTime seconds the enemy drives forward at 8 units/s while turning toward its
        // escape point, then escapeTime is refilled for the next escape.
        if (isEscape == true && escapeTime >= 0)
        {
            escapeTime -= Time.deltaTime;
            isChase = false;

            nvAgent.Stop();
            MKnockBack(8.0f);
            RotateToDir(monsterPos, escapePos[escapeNum]);
            _ani.Play("Run", PlayMode.StopAll);

            if (escapeTime <= 0)
            {
                isEscape = false;
                escapeTime = escapemaxTime;
            }
        }

        // Runs on every frame once health is at or below 0; the isDie check limits the death sound
        // to one play. The enemy keeps sliding back at 10 units/s in Airhit until UpperEnd sees
        // isDie and calls EnemyDie.
        if (health <= 0)
        {
            if (isDie == false) _aSource.PlayOneShot(aClip[1]);

            nvAgent.Stop();
            isRush = false;
            isChase = false;
            isAttack = false;
            isDamage = false;
            isUpper = false;
            isEscape = false;
            isBigAttack = false;
            isSturn = false;
            isSpeedDown = false;

            isDie = true;

            sturnFx.SetActive(false);
            speedDownFx.SetActive(false);
            _ani.Play("Airhit", PlayMode.StopAll);
            MKnockBack(-10.0f);
        }

        if (isSturn == true)
        {
            nvAgent.Stop();
            isEscape = false;
            isRush = false;
            _ani.Play("Idle");
            sturnFx.SetActive(true);
            // Invoke is queued again each frame the stun lasts; the first call ends it and cancels
            // the rest, so the stun lasts sturnTime from its first frame.
            Invoke("SturnFalse", sturnTime);
        }

        // Agent speed is forced to 2 on each slowed frame until SturnFalse restores monsterSpeed
        // after sturnTime.
        if (isSpeedDown == true)
        {
            speedDownFx.SetActive(true);
            nvAgent.speed = 2.0f;
            isEscape = false;
            isRush = false;
            Invoke("SturnFalse", sturnTime);
        }

        // While the player is dead, teleporting or in dialog, the enemy only patrols; setting
        // traceDist to 0 after Patrol keeps CommonEnemyProcess from chasing on the next frame.
        if (pBase._isDie == true || tBase.isEnter == true || pBase._isDialog == true)
        {
            isAttack = false;
            isChase = false;
            isPtrol = true;
            isFirstAttack = false;

            Patrol();
            traceDist = 0.0f;
        }

        else
        {
            // Later checks win: isFirstAttack's 80 replaces both 35 and an NPC's 200.
            if (isNpc == true)
            {
                traceDist = 200.0f;
            }
            if (isNpc == false && isPtrol == false && isFirstAttack == false)
            {
                traceDist = 35.0f;
            }
            if (isFirstAttack == true)
            {
                traceDist = 80.0f;
            }
            // Clearing isFirstAttack beyond 80 units lets the range fall back to 35 or 200 on
            // later frames.
            if (distance > 80.0f)
            {
                isFirstAttack = false;
            }
        }
    }

    void FindClosestTarget()
    {
        // Squared distances give the same ordering as true distances without a square root.
        // closestNpc keeps its previous value when no QuestNpc exists.
        if (GameObject.FindGameObjectWithTag("QuestNpc") != null) //npc가 대화하러 다른곳에 있을때 이 에러가 생김
        {
            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag("QuestNpc");
            GameObject closest = null;
            float distance = Mathf.Infinity;
            Vector3 position = transform.position;
            foreach (GameObject go in gos)
            {
                Vector3 diff = go.transform.position - position;
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
            }
            closestNpc = closest;
        }
        else
        {
            return;
        }
    }

    void CommonEnemyProcess()
    {
        // For NPC-side enemies, playerPos may be a QuestNpc's transform rather than the player's.
        distance = Vector3.Distance(playerPos.position, monsterPos.position);

        patrolDistance = Vector3.Distance(patrolPos[patrolIndex].position, monsterPos.position);

        // A distance exactly equal to traceDist enters neither branch, so the previous movement
        // continues.
        if (distance > traceDist)
        {
            isChase = false;
            isPtrol = true;
            if (isPtrol == true)
            {
                Patrol();
            }
        }

        if (distance < traceDist)
        {
            isChase = true;

            if (isChase == true && isEscape == false && isAttack == false)
            {
                Chase();
            }
        }

        // Because SelectAction refills coolTime, this fires at most once per maxTime seconds.
        if (distance < attackDist && coolTime < 0 && isUpper == false)
        {
            SelectAction();
        }

        // While a rush is on and the target is within 20 units, the enemy drives forward at 25
        // units/s instead of pathing.
        if (isRush == true && distance < 20.0f)
        {
            isChase = false;
            MKnockBack(25.0f);
        }

        if (isChase == true && _ani.IsPlaying("Attack") == false && _ani.IsPlaying("Idle") == false)
        {
            RotateToDir(this.transform, playerPos);
        }
    }

    void SturnFalse()
    {
        // Update queues one SturnFalse per stunned or slowed frame, so the first one to run
        // cancels the rest. It clears both stun and slow because the same routine ends either
        // state.
        CancelInvoke("SturnFalse");
        isSturn = false;
        isSpeedDown = false;
        sturnFx.SetActive(false);
        speedDownFx.SetActive(false);
        nvAgent.speed = monsterSpeed;
    }

    void MKnockBack(float speed)
    {
        // Moves along the enemy's forward axis, scaled by speed and frame time, with y zeroed;
        // negative speeds push backward. For example, -10 at 60 fps moves about 0.17 units back
        // per frame.
        Vector3 mDir = Vector3.zero;
        mDir = new Vector3(0, 0, 1);
        mDir = transform.TransformDirection(mDir);

        mDir *= speed;

        mDir.y = 0;
        _cc.Move(mDir * Time.deltaTime);
    }

    void Patrol()
    {
        if (pBase._isDie == false)
        {
            traceDist = 17.0f;
        }
        if (pBase._isDie == true)
        {
            traceDist = 0;
        }

        nvAgent.Resume();
        nvAgent.stoppingDistance = 0.0f;

        // When the shared cooldown runs out, a new patrol point from 0 to 2 is picked and the
        // timer is refilled.
        if (coolTime <= 0)
        {
            coolTime = maxTime;
            patrolIndex = Random.Range(0, 3);
        }
        // Runs toward the point until it is within 0.1 units, then idles; patrolDistance comes
        // from the last CommonEnemyProcess.
        if (coolTime > 0 && patrolDistance >= 0.1f)
        {
            _ani.Play("Run");
            nvAgent.destination = patrolPos[patrolIndex].position;
        }
        else
        {
            _ani.Play("Idle");
        }
    }

    void Chase()
    {
        isPtrol = false;
        // Stops 3.5 units short of the target; Patrol resets this to 0.
        nvAgent.stoppingDistance = 3.5f;
        nvAgent.destination = playerPos.position;
        _ani.Play("Run");
        nvAgent.Resume();
    }

    void SelectAction()
    {
        coolTime = maxTime;

        if (isAttack == false && isEscape == false)
        {
            // Random.Range(0, 100) gives 0–99: 0–29 (30%) starts an escape and 30–99 (70%) an
            // attack.
            int random = Random.Range(0, 100);
            if (random < 30)
            {
                isEscape = true;
            }
            if (random >= 30)
            {
                isAttack = true;
            }
        }

        if (isAttack == true)
        {
            // A 0 (a 50% chance) makes this attack ignore regular and upper hits until a hit lands
            // and PlayerSightProcessAttack sets it to 1.
            AttackOX = Random.Range(0, 2);

            if (isSpeedDown == false)
            {
                _ani["Attack"].speed = 1.0f;
                _ani.Play("Attack", PlayMode.StopAll);
                // Double-attack enemies play this sound in PlayerSightProcessAttack instead.
                if (isdoubleAttack == false)
                    _aSource.PlayOneShot(aClip[0]);
            }

            if(isSpeedDown == true)
            {
                // Slowed enemies play the attack at half speed.
                _ani["Attack"].speed = 0.5f;
                _ani.Play("Attack", PlayMode.StopAll);
                if (isdoubleAttack == false)
                    _aSource.PlayOneShot(aClip[0]);
            }

            // Cleared at once, so the chase check in CommonEnemyProcess is not blocked while the
            // clip plays.
            isAttack = false;
        }
    }

    //1. Npc가 몬스터 레벨 선택(2.0으로 수정)
    public void LevelSelect(int level)
    {
        mLevel = level;
    }

    //2. Npc의 공격력 선택
    public void AttackSelect(int attackPer)
    {
        attackPerDivi = attackPer;
    }

    //3. Npc의 피 선택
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

    public void IsnpcOn()
    {
        isNpc = true;
    }

    public void CriticalProcess()
    {
        isCritical = true;
    }

    public void SturnProcess()
    {
        isAttackProgress = false; //불꽃 성공시 움직이는거 방지
        isSturn = true;
        isSpeedDown = false;
        sturnTime = 4.0f;
    }

    public void SpeedDown()
    {
        isAttackProgress = false; //불꽃 성공시 움직이는거 방지
        isSpeedDown = true;
        sturnTime = 2.0f;
    }

    public void EnemyDamage(int damage)
    {
        //몬스터 방어는 밸런스(몬스터 랜덤 5퍼)
        float defencePer = Random.Range(0, mLevel * 0.5f);
        // Random.Range(0, mLevel * 0.5f) is a defence percentage; at level 10 it is 0–5%, so 100
        // damage with a 4.2% roll loses (int)4.2 = 4, leaving 96.
        damage -= (int)(damage * defencePer * 0.01f);

        // Hits are dropped while the enemy is mid-attack with AttackOX at 0.
        if (isAttackProgress == false)
        {
            if (isUpper == true)
            {
                upperCount++;
            }
            // Health can go below zero; Update handles death whenever it is at or below 0.
            health = health - damage;
            isDamage = true;
            isRush = false;
            healthBar.fillAmount = (float)health / (float)maxHealth;
            EnemyHudView(damage);
        }
    }
    public void EnemyUpperDamage(int damage)
    {
        //몬스터 방어는 밸런스(몬스터 랜덤 5퍼)
        float defencePer = Random.Range(0, mLevel * 0.5f);
        damage -= (int)(damage * defencePer * 0.01f);

        if (isAttackProgress == false)
        {
            // Every accepted hit here counts toward the four-hit knockback and marks the enemy
            // airborne.
            upperCount++;
            health = health - damage;
            isDamage = true;
            isUpper = true;
            isRush = false;
            healthBar.fillAmount = (float)health / (float)maxHealth;
            EnemyHudView(damage);
        }
    }

    public void EnemyBulletDamage(int damage)
    {
        //몬스터 방어는 밸런스(몬스터 랜덤 5퍼)
        float defencePer = Random.Range(0, mLevel * 0.5f);
        damage -= (int)(damage * defencePer * 0.01f);

        // Bullet hits ignore isAttackProgress and never set isDamage, so they interrupt no
        // animation, but they force a chase at the widened 80-unit range.
        if (isUpper == true)
        {
            upperCount++;
        }

        isPtrol = false;
        isRush = false;
        isChase = true;
        isFirstAttack = true;
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);
    }

    public void EnemySpecialDamage(int damage)
    {
        //몬스터 방어는 밸런스(몬스터 랜덤 5퍼)
        float defencePer = Random.Range(0, mLevel * 0.5f);
        damage -= (int)(damage * defencePer * 0.01f);

        // Skipped entirely while escaping; otherwise isBigAttack makes Update hold Airhit with
        // knockback until it is cleared.
        if (isEscape == false)
        {
            if (isUpper == true)
            {
                upperCount++;
            }
            isBigAttack = true;
            isDamage = true;
            isRush = false;
            isPtrol = false;
            isChase = true;
            isFirstAttack = true;
            health = health - damage;
            healthBar.fillAmount = (float)health / (float)maxHealth;
            EnemyHudView(damage);
        }
    }

    void EnemyHudView(int damage)
    {
        healthBar.fillAmount = (float)health / (float)maxHealth;

        // When isCritical and isBigAttack are both true, none of the branches spawns a number.
        if (isCritical == false && isBigAttack == false)
        {
            GameObject cbtObj = InitCBT(damage.ToString());
            cbtObj.GetComponentInChildren<Animator>().SetTrigger("Hit");
        }
        else if (isCritical == true && isBigAttack == false)
        {
            GameObject cbtObj = InitCBT("Criti" + damage.ToString());
            cbtObj.GetComponentInChildren<Animator>().SetTrigger("Crit");
        }

        else if (isBigAttack == true && isCritical == false)
        {
            GameObject cbtObj = InitCBT(damage.ToString());
            cbtObj.GetComponentInChildren<Animator>().SetTrigger("Crit");
        }

        // A critical flag from CriticalProcess applies only to the next number shown.
        isCritical = false;
    }

    private GameObject InitCBT(string text)
    {
        GameObject cbt = Instantiate(cbtPrefab) as GameObject;
        RectTransform rt = cbt.GetComponent<RectTransform>();

        // SetParent keeps world values, so the prefab's local position, scale and rotation are
        // copied onto the instance afterward.
        cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));

        rt.transform.localPosition = cbtPrefab.transform.localPosition;
        rt.transform.localScale = cbtPrefab.transform.localScale;
        rt.transform.localRotation = cbtPrefab.transform.localRotation;

        cbt.GetComponentInChildren<Text>().text = text;

        // Each floating number is removed 0.8 seconds after it spawns.
        Destroy(cbt.gameObject, 0.8f);
        return cbt;
    }

    void RotateToDir(Transform self, Transform target)
    {
        Vector3 lookDir = target.position - self.position;
        Vector3 look = new Vector3(lookDir.x, 0, lookDir.z);
        // LookRotation has no direction for a zero vector, so a target directly above or below is
        // skipped.
        if (look == Vector3.zero)
        {
            return;
        }
        // Turns at most 180 degrees per second.
        self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(look), 180 * Time.deltaTime);
    }

    public void PlayerSightProcessAttack()
    {
        if (isdoubleAttack == true)
        {
            _aSource.PlayOneShot(aClip[0]);
        }
        // Damage = player max HP / attackPerDivi + a roll of 0 to mLevel−1. For example, a base of
        // 400 with 25% option health gives 500, and 500/10 = 50 plus the roll.
        int levelPer = Random.Range(0, mLevel);
        int maxHp = PlayerData.Instance.baseHealth + (int)((PlayerData.Instance.baseHealth) * CharacterPanel.Instance.optionHealth * 0.01f);
        int damage = maxHp / attackPerDivi + levelPer;

        // Every Player-tagged object within 2 units of AttackPos takes the damage; a landed hit
        // sets AttackOX to 1, which ends the window in which hits are ignored.
        foreach (GameObject targetPlayer in GameObject.FindGameObjectsWithTag("Player"))
        {
            float dist = Vector3.Distance(attackPos.position, targetPlayer.transform.position);
            if (dist < 2.0f)
            {
                targetPlayer.SendMessage("PlayerDamage", damage);
                hitFx.SetActive(true);

                AttackOX = 1;
            }
        }

        //여기서부터는 npc
        if (isNpc == true)
        {
            foreach (GameObject targetPlayer in GameObject.FindGameObjectsWithTag("QuestNpc"))
            {
                {
                    float dist = Vector3.Distance(attackPos.position, targetPlayer.transform.position);
                    if (dist < 3.0f)
                    {
                        // RequireReceiver makes Unity log an error if the QuestNpc has no
                        // PlayerDamage method.
                        targetPlayer.SendMessage("PlayerDamage", damage, SendMessageOptions.RequireReceiver);
                        hitFx.SetActive(true);

                        AttackOX = 1;
                    }
                }
            }
        }
    }

    public void UpperEnd()
    {
        // Ends an air-hit sequence: it resets the counters, spawns the landing effect, and
        // completes the death if health already ran out.
        isBigAttack = false;
        upperCount = 0;
        isUpper = false;
        Instantiate(downFxPrefab, transform.position, Quaternion.identity);

        if (isDie == true)
        {
            EnemyDie();
        }
    }

    public void RushOn()
    {
        isRush = true;
    }

    public void RushOff()
    {
        isRush = false;
    }

    void EnemyDie()
    {
        PlayerData.Instance.monsterCountNum++; //몇마리 잡았는지
        PlayerData.Instance.chipshopCount++;  //중요 몬스터 걸러내기

        // Only player-side enemies run the quest check, experience and drops.
        if (isNpc == false)
        {
            this.transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
            MonsterDieResult();
        }

        if (isNpc == true && isDefence == false)
        {
            // An NPC-side kill counts toward the first QuestNpc found's quest.
            GameObject.FindGameObjectWithTag("QuestNpc").GetComponent<QuestSpawnMonster>().questFinishCount++;
        }

        // Defence monsters are destroyed here, with their one death effect.
        if (isNpc == true && isDefence == true)
        {
            GameObject.FindGameObjectWithTag("Defence").GetComponent<QuestLongDefence>().monsterCount++;
            Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            return;
        }

        Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }

    void MonsterDieResult()
    {
        //던전 제외 경험치
        if (isExp == false)
        {
            // levelGap is the monster's level minus the player's. Outside dungeons a gap of +2 or
            // more gives 140%, +1 gives 120%, 0 gives 100%, −1 gives 50% and −2 or less gives 20%;
            // for example, resultExp 50 at a gap of 1 gives 50 + 10 = 60.
            int levelGap = mLevel - PlayerData.Instance.playerLevel; //몬스터와의 레벨 차이에 따라서 경험치 처리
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
                PlayerData.Instance.currentExp += (int)(resultExp * 0.5f);
            }
            if (levelGap < -1)
            {
                PlayerData.Instance.currentExp += (int)(resultExp * 0.2f);
            }
        }
        //던전 경험치
        if (isExp == true)
        {
            // Dungeon rates are flatter: 100% at gaps 0 and +1, 110% at +2 or more, 80% at −1 and
            // 50% at −2 or less.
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
                PlayerData.Instance.currentExp += (int)(resultExp * 0.8f);
            }
            if (levelGap < -1)
            {
                PlayerData.Instance.currentExp += (int)(resultExp * 0.5f);
            }
        }

        pView.StatusUiView();

        // percentNum is 0–3: 0 (25%) drops a coin, 1 or 2 (50%) asks the generator for an item,
        // and 3 (25%) falls through to the pointNum roll.
        int percentNum = Random.Range(0, 4);
        if (percentNum == 0)
        {
            //코인이 무조건 드랍
            GameObject coin0 = Instantiate(coinPrefab, transform.position, transform.rotation) as GameObject;
            // The coin carries the monster's level for GetCoinProcess.
            coin0.GetComponent<GetCoinProcess>().monsterLevel = mLevel;
        }
        if (percentNum == 1 || percentNum == 2)
        {
            //KP는 드랍율 50퍼 (몬스터에게 코인 넣음)
            mGenerator.SendMessage("ItemGenerator", transform);
        }
        if (percentNum == 3)
        {
            // With pointNum from 0 to 100: 0–20 drops a point pickup, 21–30 calls
            // MonsterOilGenerator, 31–50 drops a coin and 51–100 drops nothing.
            if (pointNum <= 20)
            {
                Instantiate(pointPrefab, transform.position, transform.rotation);
            }
            else if (pointNum > 20 && pointNum <= 30)
            {
                mGenerator.SendMessage("MonsterOilGenerator", transform);
            }
            else if (pointNum > 30 && pointNum <= 50)
            {
                GameObject coin0 = Instantiate(coinPrefab, transform.position, transform.rotation) as GameObject;
                coin0.GetComponent<GetCoinProcess>().monsterLevel = mLevel;
            }
            else
            {
                return; //그 이상은 아무것도 안떨굼
            }
        }
    }

    void EnemyHpProcess()
    {
        levelText.text = ("Lv" + mLevel.ToString() + "  " + MultiLanguage(monsterNumber));
        // The table is 0-based, so level 1 reads entry 0; mLevel must be at least 1 and within the
        // table. A base of 40 with healthPerMulti 5 gives 200.
        maxHealth = DataManager.Instance.eData.MonsterData[mLevel - 1].monsterBaseHp * healthPerMulti;
        health = maxHealth;
    }

    public string MultiLanguage(int num)
    {
        string m_Name = string.Empty;

        // Any system language other than Korean or Japanese falls back to English; num indexes
        // LanguageData directly.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            m_Name = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            m_Name = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            m_Name = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return m_Name;
    }
}
