/*
 * A boss enemy whose Update chooses its behaviour from the distance to the player. Beyond
 * chaseDist it patrols among three points. Between chaseDist and attackDist it chases the player.
 * Inside attackDist it turns toward the player during cooldown, or rolls an action once the
 * cooldown ends: an escape run to one of four scene points, or one of three attacks. Within
 * _camChangeDistance it widens the player's attack ranges and tilts the boss camera, and it
 * restores both on leaving. The damage methods lower health and spawn floating numbers.
 * PlayerAreaAttack and PlayerMeleeAttack damage the player. EnemyDie spawns effects, runs the
 * quest check, drops a coin and destroys the boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossAIProcess : MonoBehaviour
{
    PlayerBase pBase;
    NavMeshAgent nvAgent;

    public float chaseDist = 0.0f;
    public float attackDist = 0.0f;

    public float distance = 0.0f;

    /// <summary>
    /// Start copies this inspector value into escapeTime before re-rolling it. The first escape
    /// therefore lasts the inspector time, and later escapes last a random 1 to 3 seconds.
    /// </summary>
    public float escapemaxTime;
    public int escapeNum = 0;

    public float _camChangeDistance= 0.0f;
    float patrolDistance = 0.0f;
    Transform _bossCam;
    /// <summary>
    /// escapePos holds scene objects EscapePos01 to EscapePos04; patrolPos holds PatrolPos01 and
    /// its two children.
    /// </summary>
    Transform[] escapePos = new Transform[4];
    Transform[] patrolPos = new Transform[3];

    int patrolIndex;
    public int health = 100;
    public int maxHealth = 100;
    public float maxTime = 3.0f;

    Transform playerPos;
    Animation _ani;

    public float coolTime;

    float escapeTime;
    Image healthBar;
    
    public bool isChase = false;
    public bool isEscape = false;
    public bool isAttack = false;
    public bool isTurn = false;
    bool isbossArea = false;
    public bool isPtrol = false;
    bool isDie = false;

    public GameObject playerhitFxPrefab;
    public GameObject dieFxPrefab;
    public GameObject coinPrefab;
    public GameObject goblinbossTypeAFxPrefab;
    public GameObject swordTrail;

    public GameObject cbtPrefab;

    public Transform playerBulletTargetPos;

    public Transform attack03Pos;
    public Transform areaAttackPos;
    public Transform MeleeAttackPos;

    void Start()
    {
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        nvAgent = transform.GetComponent<NavMeshAgent>();
        _ani = transform.GetComponent<Animation>();
        _bossCam = GameObject.Find("BossCamRotate").transform;
        playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        playerBulletTargetPos = GameObject.FindGameObjectWithTag("BulletTarget").transform;
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();

        escapePos[0] = GameObject.Find("EscapePos01").transform;
        escapePos[1] = GameObject.Find("EscapePos02").transform;
        escapePos[2] = GameObject.Find("EscapePos03").transform;
        escapePos[3] = GameObject.Find("EscapePos04").transform;

        patrolPos[0] = transform.FindChild("PatrolPos01").transform;
        patrolPos[1] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos02").transform;
        patrolPos[2] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos03").transform;

        // In the legacy Animation component, higher layers take priority. Die (5) overrides every
        // attack, and each attack overrides Run and Idle on the base layer.
        _ani["Attack01"].layer = 2;
        _ani["Attack02"].layer = 3;
        _ani["Attack03"].layer = 4;
        _ani["Die"].layer = 5;

        // Detaching PatrolPos01 keeps the three patrol points, including its two children, fixed
        // in the world instead of moving with the boss.
        patrolPos[0].parent = null;

        nvAgent.stoppingDistance = 0.0f;
        coolTime = maxTime;
        escapeTime = escapemaxTime;

        // Integer Range excludes its maximum: escapeNum falls in 0 to 3 and patrolIndex in 0 to 2,
        // matching the array sizes.
        escapeNum = UnityEngine.Random.Range(0, 4);
        patrolIndex = UnityEngine.Random.Range(0, 3);

        // Float Range includes both ends, so the value lies between 1 and 3 seconds.
        escapemaxTime = UnityEngine.Random.Range(1.0f, 3.0f);
    }

    void Update()
    {
        if (isDie == false)
        {
            distance = Vector3.Distance(playerPos.position, this.transform.position);
            patrolDistance = Vector3.Distance(patrolPos[patrolIndex].position, transform.position);

            //그냥 시작 했을때 플레이어가 몬스터를 관찰하는 거리보다 몬스터가 멀리 있다면
            if (distance > chaseDist)
            {
                isChase = false;
                isPtrol = true;

                // isPtrol was just set, so this check always passes here.
                if (isPtrol)
                {
                    Patrol();
                }
            }

            //관찰 하는 거리와 공격거리의 사이에 존재 한다면
            if (distance < chaseDist && distance > attackDist)
            {
                Chase();
            }

            //공격거리를 침범 했다면.
            if (distance < attackDist)
            {
                //공격 쿨 타임이 끝나 있다면.
                if (coolTime < 0.0)
                {
                    SelectAction();
                }
                //공격 쿨타임이 남아있다면
                else
                {
                    // isTurn is true while an attack clip plays, so Run and the turn do not
                    // interrupt an attack.
                    if (isTurn == false)
                    {
                        nvAgent.Stop();
                        _ani.Play("Run");
                        RotateToDir(transform, playerPos.transform);
                    }
                }
            }

            // One timer serves both the attack cooldown and the patrol point timer.
            if (coolTime >= 0.0f)
            {
                coolTime -= Time.deltaTime;
            }

            // The agent is stopped on every frame that an attack plays.
            if (_ani.IsPlaying("Attack01") || _ani.IsPlaying("Attack02") || _ani.IsPlaying("Attack03"))
            {
                nvAgent.Stop();
                isTurn = true;
            }
            else
            {
                isTurn = false;
            }

            // This runs after patrol and chase, so the escape destination replaces any destination
            // they set this frame. Once escapeTime drops to 0 or below, the escape ends and the
            // timer resets.
            if (isEscape == true && escapeTime >= 0.0f)
            {
                escapeTime -= Time.deltaTime;
                isChase = false;
                nvAgent.Resume();

                nvAgent.destination = escapePos[escapeNum].position;
                _ani.Play("Run",PlayMode.StopAll);

                if (escapeTime <= 0f)
                {
                    isEscape = false;
                    escapeTime = escapemaxTime;
                }
            }

            // The isbossArea flag makes each setting change happen only once on crossing. Entering
            // sets the player's ranges to 4, 7 and 7 and tilts the camera to 340° on x; leaving
            // restores 2.5, 5 and 3 and zero rotation.
            if (_camChangeDistance > distance && isbossArea == false)
            {
                pBase._attackDistance = 4.0f;
                pBase._bigAttackDistance = 7.0f;
                pBase._spinDistance = 7.0f;
                _bossCam.transform.localRotation = Quaternion.Euler(340.0f, 0.0f, 0f);
                isbossArea = true;
           
            }
            if (_camChangeDistance < distance && isbossArea == true)
            {
                pBase._attackDistance = 2.5f;
                pBase._bigAttackDistance = 5.0f;
                pBase._spinDistance = 3.0f;
                _bossCam.transform.localRotation = Quaternion.Euler(0.0f, 0f, 0f);
                isbossArea = false;
            }  
        }

        // This check sits outside the isDie block, so it runs on every frame, including after
        // death.
        if (health <= 0)
        {
            isDie = true;
            nvAgent.Stop();
            _ani.Play("Die", PlayMode.StopAll);
        }
    }

    /// <summary>
    /// Patrol reuses coolTime. When coolTime reaches 0, a new random point is chosen and the timer
    /// restarts at maxTime. Within 0.1 units of the point, the boss plays Idle instead of Run.
    /// </summary>
    void Patrol()
    {
        nvAgent.Resume();
        if (coolTime <= 0f)
        {
            coolTime = maxTime;
            patrolIndex = UnityEngine.Random.Range(0, 3);
            nvAgent.stoppingDistance = 0.0f;
        }
        
        if (coolTime > 0f && patrolDistance >= 0.1f)
        {
            _ani.Play("Run");
            nvAgent.destination = patrolPos[patrolIndex].position;
        }
        else
        {
            _ani.Play("Idle");
        }
    }

    /// <summary>
    /// The destination follows the player's current position on every frame that chase runs.
    /// </summary>
    void Chase()
    {
        nvAgent.destination = playerPos.position;
        _ani.Play("Run");
        nvAgent.Resume();
    }

    /// <summary>
    /// The roll runs from 0 to 99: below 20 escape (20%), 20 to 49 Attack01 (30%), 50 to 74
    /// Attack02 (25%), 75 and up Attack03 (25%).
    /// </summary>
    void SelectAction()
    {
        // The cooldown of 2.5 to 4 seconds is set whatever the roll gives, including when an
        // escape is already running and nothing is rolled.
        escapeNum = UnityEngine.Random.Range(0, 4);
        coolTime = UnityEngine.Random.Range(2.5f, 4f);
        isAttack = true;

        // isAttack was just set, so only isEscape decides whether a new action is rolled.
        if (isEscape == false && isAttack == true)
        {
            int randomNum = UnityEngine.Random.Range(0, 100);

            if (randomNum < 20)
            {
                isEscape = true;
            }
            if (randomNum >= 20 && randomNum < 50)
            {
                _ani.Play("Attack01",PlayMode.StopAll);
                isAttack = false;
            }
            if (randomNum >= 50 && randomNum < 75)
            {
                _ani.Play("Attack02",PlayMode.StopAll);
                isAttack = false;
            }
            if (randomNum >= 75)
            {
                _ani.Play("Attack03",PlayMode.StopAll);
                isAttack = false;
            }
        }
    }

    /// <summary>
    /// The direction is flattened to the horizontal plane. A zero vector returns early because
    /// LookRotation needs a nonzero direction. The step is 720 × 0.09 = 64.8° per second, about
    /// 1.08° per frame at 60 fps.
    /// </summary>
    void RotateToDir(Transform self, Transform target)
    {
        Vector3 dir = target.position - self.position;
        Vector3 targetDir = new Vector3(dir.x, 0, dir.z);

        if (targetDir == Vector3.zero)
        {
            return;
        }

        self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(targetDir), 720 * (Time.deltaTime * 0.09f));
    }

    /// <summary>
    /// All four damage entry points behave the same and differ only in the message name senders
    /// use. Health is not clamped: 30 health and 50 damage give -20, and Update then plays Die.
    /// </summary>
    public void EnemyDamage(int damage)
    {
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);
    }

    public void EnemyUpperDamage(int damage)
    {
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);
    }

    public void EnemyBulletDamage(int damage)
    {
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);
    }

    public void EnemySpecialDamage(int damage)
    {
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);
    }

    /// <summary>
    /// At 79 damage, the plain number plays the Hit trigger; at 80 or more, the prefixed text plays
    /// the Crit trigger.
    /// </summary>
    void EnemyHudView(int damage)
    {
        healthBar.fillAmount = (float)health / (float)maxHealth;
      
        if (damage < 80)
        {
            InitCBT("" + damage).GetComponent<Animator>().SetTrigger("Hit");
        }
        else if (damage >= 80)
        {
            InitCBT("치명" + damage).GetComponent<Animator>().SetTrigger("Crit");
        }
    }

    /// <summary>
    /// SetParent keeps world values, so the prefab's local position, scale and rotation are copied
    /// back afterwards. The instance is destroyed after 0.8 seconds, and the caller sets its
    /// trigger right away.
    /// </summary>
    GameObject InitCBT(string text)
    {
        GameObject go = Instantiate(cbtPrefab) as GameObject;

        RectTransform rectTransform = go.GetComponent<RectTransform>();
        go.transform.SetParent(this.transform.FindChild("EnemyCanvas"));
        rectTransform.transform.localPosition = cbtPrefab.transform.localPosition;
        rectTransform.transform.localScale = cbtPrefab.transform.localScale;
        rectTransform.transform.localRotation = cbtPrefab.transform.localRotation;

        go.GetComponent<Text>().text = text;

        Destroy(go.gameObject, 0.8f);

        return go;
    }

    /// <summary>
    /// This spawns the effect at attack03Pos, shakes the camera and applies the wide area hit.
    /// </summary>
    public void Attack03Event()
    {
        Instantiate(goblinbossTypeAFxPrefab, attack03Pos.transform.position, attack03Pos.transform.rotation);
        GameObject.Find("CameraRotate").GetComponent<Animation>().Play("CameraBigAttackMove");
        PlayerAreaAttack();
    }

    public void Attack02Event()
    {
        swordTrail.SetActive(true);
    }

    /// <summary>
    /// Damage is rolled once per call from 1 to 9, since the integer maximum is excluded. Range is
    /// measured from MeleeAttackPos, not attack03Pos.
    /// </summary>
    public void PlayerAreaAttack()
    {
        //플레이어에게 전달되는 공격값
        int playerDamage = UnityEngine.Random.Range(1, 10);

        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            //공격하는 사람의 포지션과 맞은 Rectransform의 포지션을 가져와서 거리를 계산
            float dist = Vector3.Distance(MeleeAttackPos.position, player.transform.position);

            //10f , 몬스터가 공격하는 넓이의 범위를 말함
            if (dist < 10f)
            {
                //플레이어 게임에 있는 이름과 같아야 한다.
                player.SendMessage("PlayerDamage", playerDamage);
                // The hit effect always spawns at the single BulletTarget found in Start, once for
                // each player in range.
                Instantiate(playerhitFxPrefab, playerBulletTargetPos.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// This matches PlayerAreaAttack but reaches only 3.5 units.
    /// </summary>
    public void PlayerMeleeAttack()
    {
        //플레이어에게 전달되는 공격값
        int playerDamage = UnityEngine.Random.Range(1, 10);

        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
        {
            //공격하는 사람의 포지션과 맞은 Rectransform의 포지션을 가져와서 거리를 계산
            float dist = Vector3.Distance(MeleeAttackPos.position, player.transform.position);

            //3.5f, 몬스터가 공격하는 넓이의 범위를 말함
            if (dist < 3.5f)
            {
                //플레이어 게임에 있는 이름과 같아야 한다.
                player.SendMessage("PlayerDamage", playerDamage);
                Instantiate(playerhitFxPrefab, playerBulletTargetPos.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// The quest check and reward run before Destroy, while the object and its components still
    /// exist.
    /// </summary>
    public void EnemyDie()
    {
        Instantiate(dieFxPrefab, this.transform.position, Quaternion.identity);

        //적이 죽을 때 해당 되는 퀘스트 체크를 한다.
        GetComponent<ResultItemProcess>().QuestCheckProcess();

        MonsterDieResult();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// This restores the player's normal ranges and camera, so the boss area settings do not
    /// outlive the boss. The coin gets monsterLevel 240 and four times its normal scale.
    /// </summary>
    void MonsterDieResult()
    {
        pBase._attackDistance = 2.5f;
        pBase._bigAttackDistance = 5.0f;
        pBase._spinDistance = 3.0f;
        _bossCam.transform.localRotation = Quaternion.Euler(0.0f, 0f, 0f);
        isbossArea = false;
        GameObject coinObj = Instantiate(coinPrefab, this.transform.position, this.transform.rotation) as GameObject;
        coinObj.GetComponent<GetCoinProcess>().monsterLevel = 240;
        coinObj.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
    }
}
