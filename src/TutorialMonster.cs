/*
 * Runs a tutorial enemy as a per-frame state machine over boolean flags. It patrols, chases a
 * target, attacks or escapes on a shared cooldown, reacts to melee, launch and special hits, and
 * reports its death to TutorialManager. Awake caches child objects, components and scene objects
 * by name and tag, and Start rolls patrol and escape points and sets health. Update then runs
 * CommonEnemyProcess when not stunned and layers hit, knockback, escape, death, stun and slow
 * handling on top. Damage methods only change flags and health, and Update turns those flags into
 * animation and movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMonster : MonoBehaviour
{
    //몬스터 이름, 스피드, 얻게될 경험치, 보여질 이펙트
    public string monsteName;
    public float monsterSpeed;
    public int resultExp;

    /// <summary>
    /// Set only by FindClosestTarget and used as the chase target for NPC monsters.
    /// </summary>
    private GameObject closestNpc;

    public GameObject pointPrefab;
    public GameObject coinPrefab;
    public GameObject dieFxPrefab;
    public GameObject downFxPrefab;
    public GameObject cbtPrefab;

    //몬스터 발견 범위, 공격 범위
    public float traceDist;
    /// <summary>
    /// traceDist is compared with distance every frame and is rewritten by Awake, Start, Patrol and
    /// Update, so an inspector value does not last. Inside attackDist, with the cooldown expired,
    /// SelectAction runs.
    /// </summary>
    public float attackDist;

    /// <summary>
    /// The chase target: the player for normal monsters, or the closest quest NPC when isNpc is
    /// set.
    /// </summary>
    private Transform playerPos;
    private float distance;

    //체력 및 공격력에 관여하는 몬스터 레벨
    public int mLevel = 1;

    //기본 멀티, 기본 나누기
    public int healthPerMulti = 5;
    public int attackPerDivi = 10;

    //슬리핑과 스피드 다운 관련
    private float sturnTime = 3.0f;

    //공격받는 중 체력 및 쿨타임 관련
    public int health = 100;
    public int maxHealth = 100;

    /// <summary>
    /// Rolled as 0 or 1 for each attack. A 0 marks the running attack as uninterruptible by melee
    /// hits.
    /// </summary>
    private int AttackOX;

    /// <summary>
    /// Reset value for coolTime. coolTime serves both as the patrol re-pick timer and as the
    /// attack/escape cooldown.
    /// </summary>
    public float maxTime = 3.0f;

    //도망 쿨타임과 위치
    //도망 관련 타이머, 도망 관련 쿨타임, 도망 장소, 도망 장소 선택 넘버
    private int escapeNum;
    private float escapeTime;
    /// <summary>
    /// escapeTime counts down during an escape and is refilled from escapemaxTime, which is rolled
    /// once in Start.
    /// </summary>
    private float escapemaxTime;

    private int patrolIndex;
    private Transform[] patrolPos = new Transform[3];

    //몬스터의 각종 it건들기 위한 변수
    private Animation _ani;
    private CharacterController _cc;

    private PlayerBase pBase;

    private Transform monsterPos;
    private NavMeshAgent nvAgent;

    //체력바
    private Image healthBar;
    private GameObject canvasObject;

    //모든 주변 몬스터 관여 자게 이펙트
    private GameObject hitFx;
    private GameObject sturnFx;
    private GameObject speedDownFx;

    //쿨타임
    private float coolTime;

    private float patrolDistance;

    //나갈 수 있도록
    private TutorialManager tManager;




    //도망가는지 여부
    public bool isEscape;
    //에어프레임 여부
    public bool isUpper;
    //마이티 스핀당했는지 여부
    public bool isBigAttack;
    //공격당한 중인지 여부
    public bool isAttackProgress;

    //넌플레이어 블럭
    public bool isNpc;

    //디펜스된 상황
    public bool isDefence;

    public bool isCritical;

    //몬스터가 죽었는지 여부
    private bool isDie;

    //몬스터의 각종 동작 여부
    public bool isAttack;
    private bool isDamage;
    public bool isRush;
    public bool isChase;
    public bool isPtrol;

    //갑작스러운 데미지 구간
    public bool isSturn;
    public bool isSpeedDown;
    public bool isExp;

    //근접 대미지를 입는 중인지 여부
    public bool isMeleeTarget;

    //캐논 대미지를 입는 중인지 여부
    public bool isCannonTarget;

    //빅붐 대미지를 입는 중인지 여부
    public bool isBigboomTarget;

    //마이티 스핀 대미지를 입는 중인지 여부
    public bool isBigSpinTarget;

  
    /// <summary>
    /// Counts hits taken while launched. At 4 or more, Update pushes the monster back every frame
    /// until the count is reset.
    /// </summary>
    public int upperCount;
    public int knockNum;

    void Awake()
    {
        // isNpc must already be true here to skip the player target. The NPC target itself is
        // chosen in Start.
        if (isNpc == false)
        {
            playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            traceDist = 100.0f;
        }

        


        // These child names must exist. FindChild returns null for a missing child, and the
        // following .gameObject or GetComponent call then throws.
        hitFx = transform.FindChild("PlayerHitFx").gameObject;
        sturnFx = transform.FindChild("SturnFx").gameObject;
        speedDownFx = transform.FindChild("SpeedDownFx").gameObject;

        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();

        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        _cc = transform.GetComponent<CharacterController>();
        _ani = transform.GetComponent<Animation>();
        monsterPos = this.gameObject.GetComponent<Transform>();
        nvAgent = transform.GetComponent<NavMeshAgent>();

 
        // In legacy Animation a higher layer takes weight first, so Airhit overrides Hit, Hit
        // overrides Attack, and all three override base-layer clips such as Run and Idle.
        _ani["Attack"].layer = 2;
        _ani["Hit"].layer = 3;
        _ani["Airhit"].layer = 4;





        patrolPos[0] = transform.FindChild("PatrolPos01").transform;
        // PatrolPos02 and PatrolPos03 are children of PatrolPos01, so they move with it.
        patrolPos[1] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos02").transform;
        patrolPos[2] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos03").transform;

        // Escape points are found by scene-wide name, and all four must exist.
        escapePos[0] = GameObject.Find("EscapePos01").transform;
        escapePos[1] = GameObject.Find("EscapePos02").transform;
        escapePos[2] = GameObject.Find("EscapePos03").transform;
        escapePos[3] = GameObject.Find("EscapePos04").transform;

        tManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();

    }

    void Start()
    {
        knockNum = Random.Range(-18, -23);

        _ani["Idle"].speed = 0.5f;

        if (isNpc)
        {
            FindClosestTarget();

            // closestNpc is only set if a QuestNpc exists; with none, closestNpc stays null and this line
            // throws.
            playerPos = closestNpc.transform;
            isChase = true;
            isPtrol = false;

            traceDist = 500.0f;

        }

        hitFx.SetActive(false);
        sturnFx.SetActive(false);
        speedDownFx.SetActive(false);

        // Detaching PatrolPos01 from the monster fixes all three points in world space, because
        // the other two ride on PatrolPos01. If they stayed attached, they would move with the
        // monster and patrolDistance would never shrink.
        patrolPos[0].parent = null;
        // A zero stopping distance lets the agent actually reach a patrol point within Patrol's
        // 0.1 threshold.
        nvAgent.stoppingDistance = 0f;

        coolTime = maxTime;

        // escapeNum is rolled only here, so every escape heads toward the same point.
        escapeNum = Random.Range(0, 4);
        patrolIndex = Random.Range(0, 3);

        escapemaxTime = Random.Range(1.0f, 3.0f);
        // Read after the roll, so the first escape lasts it too.
        escapeTime = escapemaxTime;

        EnemyHpProcess();
        // Starting at 1 keeps isAttackProgress false until the first attack roll.
        AttackOX = 1;

        // Index 261 into LanguageData. uiText must be assigned before Start.
        uiText.text = MultiLanguage(261);
    }

    void Update()
    {
        // Pins the height to 0 every frame, which discards any vertical movement from knockbacks.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        // Together these two checks run CommonEnemyProcess whenever the monster is not stunned,
        // whether or not it is slowed.
        if (isSturn == false && isSpeedDown == false)
        {
            CommonEnemyProcess();
        }

        if (isSturn == false && isSpeedDown == true)
        {
            CommonEnemyProcess();
        }

        if (_ani.IsPlaying("Attack") == true)
        {
            nvAgent.Stop();
            isChase = false;

        }

       
        // Recomputed every frame. EnemyDamage and EnemyUpperDamage skip all damage while this is
        // true.
        if (_ani.IsPlaying("Attack") == true && AttackOX == 0)
        {
            isAttackProgress = true;
        }
        else
        {
            isAttackProgress = false;
        }

        if (_ani.IsPlaying("Hit") == true)
        {
            nvAgent.Stop();
            isChase = false;

        }
        if (isUpper == true || _ani.IsPlaying("Airhit") == true)
        {
            nvAgent.Stop();
            isChase = false;
            isEscape = false;
            isAttack = false;
            isAttackProgress = false;
        }

        // Decrements only while non-negative, so it settles just below zero. For example, 0.01
        // with deltaTime 0.02 gives -0.01 and stays there, which satisfies SelectAction's coolTime
        // < 0 check.
        if (coolTime >= 0.0f)
        {
            coolTime -= Time.deltaTime;
        }

        // isDamage is set by the damage methods and consumed here once per hit. It plays Hit on
        // the ground and Airhit while launched.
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

        // distance is only refreshed by CommonEnemyProcess, so while stunned this compares against
        // the last value measured.
        if (distance > 15)
        {
            isBigAttack = false;
            upperCount = 0;
        }
        if (isBigAttack == true)
        {
            _ani.Play("Airhit", PlayMode.StopAll);
            MKnockBack(knockNum);
        }

        // During an escape the monster moves forward at 8 units per second while turning toward
        // its escape point. After escapeTime seconds the countdown refills for the next escape.
        if (isEscape == true && escapeTime >= 0.0f)
        {
            escapeTime -= Time.deltaTime;

            isChase = false;
            nvAgent.Stop();

            MKnockBack(8.0f);
            RotateToDir(monsterPos, escapePos[escapeNum]);
            _ani.Play("Run", PlayMode.StopAll);
            if (escapeTime <= 0.0f)
            {
                isEscape = false;
                escapeTime = escapemaxTime;


            }
        }

        // Death does not destroy the object here. Because health stays at or below 0, every frame
        // clears the flags, replays Airhit and pushes the monster backward at 10 units per second.
        // Removal happens only when UpperEnd sees isDie.
        if (health <= 0)
        {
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
            // Invoke is queued again every frame while stunned; the first call ends it and cancels
            // the rest, so the stun lasts sturnTime from its first frame.
            Invoke("SturnFalse", sturnTime);
        }

        // Slow caps agent speed at 2. SturnFalse, queued every frame here as with stun, restores
        // monsterSpeed after sturnTime.
        if (isSpeedDown == true)
        {
            speedDownFx.SetActive(true);
            nvAgent.speed = 2.0f;
            isEscape = false;
            isRush = false;
            Invoke("SturnFalse", sturnTime);
        }

     

        // While the player is dead or in dialog, Patrol runs and traceDist is then forced to 0,
        // overriding the 17 Patrol just set.
        if (pBase._isDie == true || pBase._isDialog == true)
        {
            isAttack = false;
            isChase = false;
            isPtrol = true;
            Patrol();
            traceDist = 0.0f;
        }
        else
        {

            // When the player is free, NPCs use 200. Other monsters use 35 once chasing, but keep
            // Patrol's 17 while patrolling. Example: a player 20 units away is ignored by a
            // patrolling monster but stays chased by one that is already chasing.
            if (isNpc == true)
            {
                traceDist = 200.0f;
            }

            if (isNpc == false && isPtrol == false)
            {
                traceDist = 35.0f;
            }
        }

    }

    //npc인 몬스터가 튜토리얼 열기전에 찾아낼수잇는 가장 가까운 퀘스트 npc 찾으려시도
    void FindClosestTarget()
    {
        // Compares squared distances, which orders the same as real distances without a square
        // root. Ties keep the first object found. The local distance shadows the field of the same
        // name.
        if (GameObject.FindGameObjectWithTag("QuestNpc") != null)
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


    //몬스터의 기본적인 플레이어 시야 갈림길
    void CommonEnemyProcess()
    {
        // patrolDistance measures how far the current patrol point is; Patrol stands idle once it is
        // within 0.1.
        distance = Vector3.Distance(playerPos.position, monsterPos.position);
        patrolDistance = Vector3.Distance(patrolPos[patrolIndex].position, monsterPos.position);

        //패트롤을 플레이어 존재 여부에 따라 공통으로 작용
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

        // A new action is chosen only when the cooldown has expired and the monster is not
        // launched. SelectAction resets the cooldown straight away.
        if (distance < attackDist && coolTime < 0.0f && isUpper == false)
        {
            SelectAction();

        }


        // isRush is toggled by RushOn and RushOff. Within 20 units it replaces chasing with a
        // forward charge at 25 units per second.
        if (isRush == true && distance < 20.0f)
        {
            isChase = false;
            MKnockBack(25.0f);

        }
        // Turning is skipped during Attack and Idle, so the monster's facing freezes while it
        // swings or stands.
        if (isChase == true && _ani.IsPlaying("Attack") == false && _ani.IsPlaying("Idle") == false)
        {
            RotateToDir(transform, playerPos);
        }
    }

    //찌르기 스피드 다운 해제
    void SturnFalse()
    {
        // Cancels every SturnFalse still queued from the per-frame Invoke calls, and clears both
        // stun and slow together.
        CancelInvoke("SturnFalse");
        isSturn = false;
        isSpeedDown = false;
        sturnFx.SetActive(false);
        speedDownFx.SetActive(false);
        nvAgent.speed = monsterSpeed;

    }

    //부드러운 뒤로가기
    void MKnockBack(float speed)
    {
        // Moves along local forward, scaled by speed and deltaTime, so speed is in units per
        // second. Positive values move forward and negative values move back. y is zeroed so the
        // push stays horizontal, and CharacterController.Move applies collision.
        Vector3 moveVector = Vector3.zero;
        moveVector = new Vector3(0, 0, 1);
        moveVector = transform.TransformDirection(moveVector);
        moveVector *= speed;
        moveVector.y = 0;

        _cc.Move(moveVector * Time.deltaTime);

    }

    void Patrol()
    {

        if (pBase._isDie == false)
        {
            traceDist = 17.0f;
        }

        if (pBase._isDie == true)
        {
            traceDist = 0.0f;
        }
        nvAgent.Resume();
        nvAgent.stoppingDistance = 0f;

        // When the shared timer runs out, Patrol restarts it and picks a new point. That same
        // restart also delays the next SelectAction.
        if (coolTime <= 0.0f)
        {
            coolTime = maxTime;
            patrolIndex = Random.Range(0, 3);

        }

        // The monster runs toward the current point until it is within 0.1, then idles until the
        // timer re-picks a point.
        if (coolTime > 0.0f && patrolDistance >= 0.1f)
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
        // Stops 3.5 units short of the target. Resume undoes any Stop issued earlier in Update.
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

            // The roll is 0 to 99: 0 to 29 starts an escape (30%) and 30 to 99 starts an attack
            // (70%). It only rolls when neither flag is already set.
            int actionNum = Random.Range(0, 100);

            if (actionNum < 30)
            {
                isEscape = true;
            }

            if (actionNum >= 30)
            {
                isAttack = true;
            }
        }




        if (isAttack == true)
        {
            AttackOX = Random.Range(0, 2);

            if (isSpeedDown == false)
            {

                _ani["Attack"].speed = 1;
                _ani.Play("Attack", PlayMode.StopAll);

            }
            if (isSpeedDown == true)
            {

                // A slowed monster plays its attack at half speed.
                _ani["Attack"].speed = 0.5f;
                _ani.Play("Attack", PlayMode.StopAll);

            }


            // isAttack is cleared within the same call, so it only selects the attack branch here.
            isAttack = false;

        }
    }



    //몬스터 레벨 결정
    public void LevelSelect(int level)
    {
        mLevel = level;
    }

    //공격데미지 계산시 나눌 수 결정
    public void AttackSelect(int attackPer)
    {
        attackPerDivi = attackPer;
    }
    //체력계산시 체력이 어느정도 오를지 퍼센트 결정
    public void HealthSelect(int healthPer)
    {
        healthPerMulti = healthPer;
    }

    //캐릭터 갑옷에 영향을 받는 경험치 조절
    public void ExpSelect(int expPer)
    {
        resultExp = expPer;
    }
    //스테이지 경험치 적용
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

        isAttackProgress = false;
        isSturn = true;
        isSpeedDown = false;
        sturnTime = 4.0f;
    }

    public void SpeedDown()
    {

        isAttackProgress = false;
        isSpeedDown = true;
        sturnTime = 6.0f;
    }

    //근접 데미지 발동
    public void EnemyDamage(int damage)
    {

        if (isMeleeTarget == true)
        {

            // The reduction is a random percentage between 0 and mLevel times 0.5, truncated to an
            // int. Example: mLevel 4, damage 150 and a roll of 1.6 give 150 × 1.6 × 0.01 = 2.4,
            // truncated to 2, so 148 damage is dealt.
            float defencePer = Random.Range(0, mLevel * 0.5f);
            damage -= (int)(damage * defencePer * 0.01f);

            // Hits landing during an uninterruptible attack are dropped entirely, with no damage
            // and no popup.
            if (isAttackProgress == false)
            {
                if (isUpper == true)
                {
                    upperCount = upperCount + 1;
                }
                health -= damage;
                isDamage = true;
                isRush = false;
                healthBar.fillAmount = health / (float)maxHealth;
                EnemyHudView(damage);
            }
                
        }


    }

    //근접 데미지 발동
    public void EnemyUpperDamage(int damage)
    {

        if (isMeleeTarget == true)
        {
            float defencePer = Random.Range(0, mLevel * 0.5f);
            damage -= (int)(damage * defencePer * 0.01f);

            if (isAttackProgress == false)
            {
                // Every launch hit counts and sets isUpper, so four of them trigger Update's
                // repeated knockback.
                upperCount = upperCount + 1;
                health -= damage;
                isDamage = true;
                isUpper = true;
                isRush = false;
                healthBar.fillAmount = health / (float)maxHealth;
                EnemyHudView(damage);


            }

        }


    }

    //투척 데미지 발동
    public void EnemyBulletDamage(int damage)
    {

    }

    //캐논 데미지 발동
    public void EnemySpecialDamage(int damage)
    {
        // These three checks are independent, each requiring a target flag plus the matching
        // player attack flag. If several match, damage is reduced again and subtracted again in
        // each block. Unlike melee, these hits ignore isAttackProgress.
        if (isCannonTarget == true && pBase._isAttackS == true)
        {
            float defencePer = Random.Range(0, mLevel * 0.5f);
            damage -= (int)(damage * defencePer * 0.01f);


            if (isUpper == true)
            {
                upperCount = upperCount + 1;
            }

            if (pBase._isAttackSpin == false)
            {
                isBigAttack = true;
            }
            isDamage = true;
            isRush = false;

            health -= damage;
            healthBar.fillAmount = health / (float)maxHealth;
            EnemyHudView(damage);
        }



        if (isBigboomTarget == true && pBase._isAttackB == true)
        {
            float defencePer = Random.Range(0, mLevel * 0.5f);
            damage -= (int)(damage * defencePer * 0.01f);

            if (isUpper == true)
            {
                upperCount = upperCount + 1;
            }

            if (pBase._isAttackSpin == false)
            {
                isBigAttack = true;
            }
            isDamage = true;
            isRush = false;

            health -= damage;
            healthBar.fillAmount = health / (float)maxHealth;
            EnemyHudView(damage);
        }

        if (isBigSpinTarget == true && pBase._isAttackSpin == true)
        {
            float defencePer = Random.Range(0, mLevel * 0.5f);
            damage -= (int)(damage * defencePer * 0.01f);

            if (isUpper == true)
            {
                upperCount = upperCount + 1;
            }

            if (pBase._isAttackSpin == false)
            {
                isBigAttack = true;
            }
            isDamage = true;
            isRush = false;

            health -= damage;
            healthBar.fillAmount = health / (float)maxHealth;
            EnemyHudView(damage);
        }



    }

    void EnemyHudView(int damage)
    {
        healthBar.fillAmount = health / (float)maxHealth;

        // A normal hit shows the number with the Hit trigger. A critical adds the Criti prefix
        // with the Crit trigger, and a big attack uses Crit without the prefix. Both flags at once
        // show no popup. isCritical is reset after each hit, so CriticalProcess must be called
        // just before the damage call.
        if (isCritical == false && isBigAttack == false)
        {
            InitCBT(damage.ToString()).GetComponentInChildren<Animator>().SetTrigger("Hit");

        }

        else if (isCritical == true && isBigAttack == false)
        {
            InitCBT("Criti" + damage.ToString()).GetComponentInChildren<Animator>().SetTrigger("Crit");
        }

        else if (isBigAttack == true && isCritical == false)
        {
            InitCBT(damage.ToString()).GetComponentInChildren<Animator>().SetTrigger("Crit");
        }

        isCritical = false;
    }

    GameObject InitCBT(string text)
    {
        GameObject go = Instantiate(cbtPrefab);
        RectTransform textTransform = go.GetComponent<RectTransform>();

        // SetParent keeps world pose by default, so the prefab's local position, scale and
        // rotation are copied afterwards. The popup destroys itself after 0.8 seconds and is
        // returned so the caller can fire its trigger.
        go.transform.SetParent(transform.FindChild("EnemyCanvas"));

        textTransform.transform.localPosition = cbtPrefab.transform.localPosition;
        textTransform.transform.localScale = cbtPrefab.transform.localScale;
        textTransform.transform.localRotation = cbtPrefab.transform.localRotation;
        go.GetComponent<Text>().text = text;
        Destroy(go.gameObject, 0.8f);

        return go;
    }


    void RotateToDir(Transform self, Transform target)
    {

        //회전하고자 하는 방향 벡터를 구한다
        //목적지의 좌표 - 내 좌표

        Vector3 relativePos = target.position - self.position;
        Vector3 eulerDir = new Vector3(relativePos.x, 0, relativePos.z);

        // The direction is flattened to the ground plane. It is zero when the target is straight
        // above or at the same spot, and returning avoids LookRotation on a zero vector. Otherwise
        // the turn is capped at 180 degrees per second.
        if (eulerDir == Vector3.zero)
        {
            return;
        }
        else
        {
            self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(eulerDir), 180 * Time.deltaTime);

        }
    }

    public void PlayerSightProcessAttack()
    {
    }

    /// <summary>
    /// Ends the launched state and spawns the landing effect. It is the only path in this class to
    /// EnemyDie.
    /// </summary>
    public void UpperEnd()
    {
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






    //적이 죽으면 생기는 것
    void EnemyDie()
    {
        //몬스터 퀘스트 받을 시
        if (isMeleeTarget == true)
        {
            tManager.isFinishCannon = true;
        }
        //공성 몬스터 퀘스트 받을 시
        if (isCannonTarget == true)
        {
            tManager.isFinishBigBoom = true;
        }
        //빅붐 몬스터 퀘스트 받을 시
        if (isBigboomTarget == true)
        {
            tManager.isFinishSpin = true;
        }
        //마이티 스핀 몬스터 퀘스트 받을 시
        if (isBigSpinTarget == true)
        {
            tManager.isFinishTuto = true;
        }

        Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
        Destroy(this.gameObject);

    }

    void EnemyHpProcess()
    {
        // Health is fixed at 1000 regardless of mLevel or healthPerMulti. For example, one
        // 100-damage hit leaves the bar at 0.9.
        maxHealth = 1000;
        health = maxHealth;

    }

    public string MultiLanguage(int num)
    {

        string language = string.Empty;

        // Korean reads korLanguage, Japanese reads jarLanguage, and every other language falls
        // back to engLanguage.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = DataManager.Instance.eData.LanguageData[num].jarLanguage;

        }
        else
        {
            language = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }
        return language;

    }

    public Text uiText;

    /// <summary>
    /// The field initializer creates the four slots before Awake fills them, matching escapeNum's
    /// range of 0 to 3.
    /// </summary>
    private Transform[] escapePos = new Transform[4];
}
