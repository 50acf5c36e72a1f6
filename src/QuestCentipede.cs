/*
 * A level-scaled centipede boss that turns to face the player, attacks at random when in range,
 * and pays out experience and a random drop once it dies. Awake caches scene objects by tag and
 * name, and Start sizes health from the level table, so the public Select setters must be called
 * before Start to take effect. Each Update shares distance with the boss-area check, which widens
 * the player's attack ranges and tilts the boss camera while the player is close. Every damage
 * entry point subtracts a random level-based defence, updates the health bar and spawns a floating
 * number through EnemyHudView. Update only plays the death animation; EnemyDie, which grants
 * rewards and destroys the object, is not called from this class.
 */
using UnityEngine;

public class QuestCentipede : MonoBehaviour
{
    public int mLevel = 1;
    AudioSource _aSource;
    public AudioClip[] aClips;
    public GameObject cbtPrefab;
    public GameObject dieFxPrefab;
    public GameObject coinPrefab;
    public int resultExp;

    public int healthPerMulti = 5;
    public int attackPerDivi = 10;
    public int health;
    public int maxHealth;

    public float _attackDistance;
    public float _camChangeDistance;

    float _coolTime;
    public float _maxTime;

    Animation _ani;

    PlayerBase _pBase;
    Transform _playerPos;
    UnityEngine.UI.Image healthBar;
    Transform _bossCam;

    PlayerStatusUIView pView;

    MonsterItemGenerator mGenerator;

    public float _distance;

    bool isAttack;
    bool isLook;
    bool isbossArea;

    public bool isCritical;
    bool isBigAttack;
    public bool isExp;
    public bool isDie;


    public UnityEngine.UI.Text itemName;

    /// <summary>
    /// The Player, Canvas, SceneManager and BossCamRotate objects and the
    /// EnemyCanvas/HealthBG/Health child chain must exist, or these lookups throw.
    /// </summary>
    void Awake()
    {
        _aSource = transform.GetComponentInChildren<AudioSource>();
        _ani = transform.GetComponentInChildren<Animation>();
        _pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        mGenerator = GameObject.Find("SceneManager").GetComponent<MonsterItemGenerator>();
        _playerPos = GameObject.FindGameObjectWithTag("Player").transform;
        _bossCam = GameObject.Find("BossCamRotate").transform;
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<UnityEngine.UI.Image>();
    }
    void Start()
    {
        // Each attack and the death clip sit on higher layers than Idle, so the Idle requested
        // every frame in Update cannot interrupt them.
        _ani["Attack"].layer = 2;
        _ani["Attack02"].layer = 3;
        _ani["Die"].layer = 4;
        // Health is fixed here from mLevel and healthPerMulti, so later calls to LevelSelect or
        // HealthSelect do not change it.
        EnemyHpProcess();

        itemName.text = MultiLanguage(250);
    }

    void Update()
    {
        _distance = Vector3.Distance(_playerPos.position, transform.position);

        // Attacks only while the player is in range, the cooldown has run out and both are
        // alive. Otherwise Idle is requested every frame, and it cannot cut an attack playing on a
        // higher layer.
        if (_distance < _attackDistance && _coolTime < 0 && _pBase._isDie == false && health > 0)
        {
            SelectAction();
        }
        else
        {
            _ani.Play("Idle");
        }
        if (_coolTime >= 0)
        {
            _coolTime -= Time.deltaTime;
        }

        // Facing is frozen while either attack plays, so an attack keeps the direction it started
        // in.
        if (_ani.IsPlaying("Attack") == true || _ani.IsPlaying("Attack02") == true)
        {
            isLook = false;
        }
        else
        {
            isLook = true;
        }

        if (isLook == true)
        {
            RotateToDir(transform, _playerPos.transform);
        }

        // Entering the boss area raises the player's ranges from 2.5, 5 and 3 to 4, 7 and 7;
        // isbossArea makes each change apply once per crossing, and a distance exactly equal to
        // _camChangeDistance changes neither way.
        if (_camChangeDistance > _distance && isbossArea == false)
        {
            _pBase._attackDistance = 4;
            _pBase._bigAttackDistance = 7;
            _pBase._spinDistance = 7;
            _bossCam.transform.localRotation = Quaternion.Euler(345, 0, 0);
            _bossCam.transform.localPosition = new Vector3(0, 1.7f, 0);
            isbossArea = true;
        }

        if (_camChangeDistance < _distance && isbossArea == true)
        {
            _pBase._attackDistance = 2.5f;
            _pBase._bigAttackDistance = 5;
            _pBase._spinDistance = 3;
            _bossCam.transform.localRotation = Quaternion.Euler(0, 0, 0);
            _bossCam.transform.localPosition = new Vector3(0, 0, 0);
            isbossArea = false;
        }


        // The death sound is guarded by isDie so it plays once, while Die is replayed with StopAll
        // every frame to keep any attack or Idle from taking over.
        if (health <= 0)
        {
            if (isDie == false)
            {
                _aSource.PlayOneShot(aClips[1]);
                isDie = true;
            }
            _ani.Play("Die", PlayMode.StopAll);
            isBigAttack = false;
        }
    }

    void SelectAction()
    {
        // The next attack waits a random 2.5 to 4 seconds, counted down in Update.
        _maxTime = Random.Range(2.5f, 4f);
        _coolTime = _maxTime;

        // The integer Random.Range excludes the upper bound, so attackRoll is 0 or 1 and picks one of
        // the two attacks.
        int attackRoll = Random.Range(0, 2);

        isAttack = true;

        if (attackRoll == 0)
        {
            if (isAttack == true)
            {
                _ani.Play("Attack", PlayMode.StopAll);
                _aSource.PlayOneShot(aClips[0]);
                isAttack = false;
            }
        }
        if (attackRoll == 1)
        {
            if (isAttack == true)
            {
                _ani.Play("Attack02", PlayMode.StopAll);
                _aSource.PlayOneShot(aClips[0]);
                isAttack = false;
            }
        }
    }

    /// <summary>
    /// Turns only around the vertical axis, at 720 × 0.2 = 144 degrees per second, so a target
    /// directly above or below changes nothing.
    /// </summary>
    void RotateToDir(Transform self, Transform target)
    {
        var dir = target.position - self.position;
        var groundDir = new Vector3(dir.x, 0, dir.z);

        // zero vector : target position and self position almost same
        if (groundDir == Vector3.zero) return;

        self.rotation = Quaternion.RotateTowards(
            self.rotation,
            Quaternion.LookRotation(groundDir),
            720f * Time.deltaTime * 0.2f);
    }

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
    /// <summary>
    /// resultExp is the base experience that MonsterDieResult scales by the level gap.
    /// </summary>
    public void ExpSelect(int expPer)
    {
        resultExp = expPer;
    }

    public void DungoenExp()
    {
        isExp = true;
    }

    /// <summary>
    /// The flag lasts for exactly one hit: EnemyHudView clears it after showing the next damage
    /// number.
    /// </summary>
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

    /// <summary>
    /// Defence is a random percentage from 0 to mLevel × 0.5, truncated when applied; at level 10 a
    /// roll of 4.3 against 100 damage removes (int)4.3 = 4, dealing 96. Health is not clamped and
    /// can go below zero.
    /// </summary>
    public void EnemyDamage(int damage)
    {
        float defencePer = Random.Range(0f, mLevel * 0.5f);

        damage = damage - (int)(damage * defencePer * 0.01f);

        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;

        EnemyHudView(damage);
    }

    public void EnemyUpperDamage(int damage)
    {
        float defencePer = Random.Range(0f, mLevel * 0.5f);

        damage = damage - (int)(damage * defencePer * 0.01f);

        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;

        EnemyHudView(damage);
    }

    public void EnemyBulletDamage(int damage)
    {
        float defencePer = Random.Range(0f, mLevel * 0.5f);
        damage = damage - (int)(damage * defencePer * 0.01f);

        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;

        EnemyHudView(damage);
    }

    /// <summary>
    /// Same reduction as EnemyDamage, but the hit is shown as a big attack unless the player is
    /// spinning.
    /// </summary>
    public void EnemySpecialDamage(int damage)
    {
        float defencePer = Random.Range(0f, mLevel * 0.5f);

        damage = damage - (int)(damage * defencePer * 0.01f);

        if (_pBase._isAttackSpin == false)
        {
            isBigAttack = true;
        }

        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;

        EnemyHudView(damage);
    }

    /// <summary>
    /// Critical takes precedence over a big attack, which takes precedence over a plain number;
    /// both flags are reset afterwards so they never carry into the next hit.
    /// </summary>
    void EnemyHudView(int damage)
    {
        healthBar.fillAmount = (float)health / (float)maxHealth;

        if (isCritical == false && isBigAttack == false)
        {
            InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
        }

        if (isCritical == true)
        {
            InitCBT("Criti" + damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
        }
        else if (isBigAttack == true && isCritical == false)
        {
            InitCBT(damage.ToString()).GetComponentInChildren<Animator>().SetTrigger("Crit");
        }
        isCritical = false;
        isBigAttack = false;
    }

    /// <summary>
    /// The clone is reparented under EnemyCanvas before the prefab's local position, scale and
    /// rotation are copied, so it appears at the same spot relative to the enemy; it is destroyed
    /// after 0.8 seconds.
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
    /// Counts the kill and runs the quest check before rewards are granted, then leaves a death
    /// effect and removes the enemy.
    /// </summary>
    public void EnemyDie()
    {
        PlayerData.Instance.monsterCountNum++;
        transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
        MonsterDieResult();
        Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    void MonsterDieResult()
    {
        // Puts back the normal player ranges and camera, because the object is destroyed before
        // Update could leave the boss area.
        isbossArea = false;
        _pBase._attackDistance = 2.5f;
        _pBase._bigAttackDistance = 5;
        _pBase._spinDistance = 3;
        _bossCam.transform.localRotation = Quaternion.Euler(0, 0, 0);
        _bossCam.transform.localPosition = new Vector3(0, 0, 0);

        if (isExp == false)
        {
            // Experience grows with how far the monster's level is above the player's: equal or
            // lower gives resultExp, one level above adds 20% and two or more adds 40%, truncated;
            // with resultExp 50 that is 50, 60 and 70.
            int levelGap = mLevel - PlayerData.Instance.playerLevel;

            if (levelGap == 0)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp;
            }
            if (levelGap == 1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp + (int)(resultExp * 0.2f);
            }
            if (levelGap > 1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp + (int)(resultExp * 0.4f);
            }
            if (levelGap == -1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp;
            }
            if (levelGap < -1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp;
            }
        }

        if (isExp == true)
        {
            int levelGap = mLevel - PlayerData.Instance.playerLevel;

            if (levelGap == 0)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp;
            }
            if (levelGap == 1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp + (int)(resultExp * 0.2f);
            }
            if (levelGap > 1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp + (int)(resultExp * 0.4f);
            }
            if (levelGap == -1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp;
            }
            if (levelGap < -1)
            {
                PlayerData.Instance.currentExp = PlayerData.Instance.currentExp + resultExp;
            }
        }
        pView.StatusUiView();

        // One of three equally likely outcomes: a coin tagged with this level, an item generated
        // at this transform, or nothing.
        int dropRoll = Random.Range(0, 3);

        // Coin Generator
        if (dropRoll == 0)
        {
            GameObject coin =(GameObject) Instantiate(coinPrefab, transform.position, transform.rotation);
            coin.GetComponent<GetCoinProcess>().monsterLevel = mLevel;
        }

        // Item Generator
        if (dropRoll == 1)
        {
            mGenerator.SendMessage("ItemGenerator", transform);
        }

        //Exp Generator
        if (dropRoll == 2)
        {
            return;
        }
    }

    void EnemyHpProcess()
    {
        // The table is indexed from zero, so mLevel must be at least 1 and within MonsterData; a
        // base of 200 with healthPerMulti 5 gives 1000.
        maxHealth = DataManager.Instance.eData.MonsterData[mLevel - 1].monsterBaseHp * healthPerMulti;
        health = maxHealth;
    }

    /// <summary>
    /// Korean and Japanese system languages get their own text; every other language falls back to
    /// English.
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
