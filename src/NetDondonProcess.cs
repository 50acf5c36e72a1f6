/*
 * Runs one patrolling enemy that waits at the first path point and starts when the player comes
 * within 20 units, or when EnemyDamage or EnemyBulletDamage hits it. Update measures that
 * distance, sets health once on first approach, drives Patrol, counts down coolTime and shows the
 * run effect only while Run plays. The four damage methods lower the shared health field and
 * refresh the bar, spawn a floating number and drop a coin. At zero health Update stops the agent
 * and plays Airhit, and a later UpperEnd call spawns the death effects and hides dondonRoot.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetDondonProcess : MonoBehaviour {

    public AudioClip aClip;
    AudioSource _aSource;
    public int health;
    public int maxHealth;
    public GameObject cbtPrefab;
    public GameObject dieFxPrefab;
    public GameObject runFxPrefab;
    public GameObject coinPrefab;
    public GameObject rubbyPrefab;
    public Transform[] pathPos;
    public int pathNum;
    float coolTime;
    NavMeshAgent nvAgent;
    Animation _ani;
    Transform playerPos;
    public Transform rotatePos;
    Image healthBar;
    float distance;
    public float traceDist;
    public bool isStart;
    public bool isTemp;
    bool isDie;
    public int nameNumber;

    public Text itemName;

    public GameObject dondonRoot;

    public float attackTime = 3.0f;
    public float aniSpeed = 2.0f;
    public float maxTime = 3.0f;

    void Awake()
    {
        _aSource = GetComponent<AudioSource>();

        // FindChild returns null when a child is missing, so each name in this
        // EnemyCanvas/HealthBG/Health chain must exist or Awake throws.
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        _ani = transform.GetComponent<Animation>();
        nvAgent = transform.GetComponent<NavMeshAgent>();
        // Hit and Airhit sit on higher layers, so playing them does not stop Run or Idle on the
        // base layer, and they take weight priority while they play.
        _ani["Hit"].layer = 3;
        _ani["Airhit"].layer = 4;
        _ani["Run"].speed = aniSpeed;
        _ani["Idle"].speed = 0.5f;
    }

    void Start () {
        playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        // Index 0 is only the spawn point, so patrol targets start at 1.
        pathNum = 1;

        transform.position = pathPos[0].position;

        _ani.Play("Idle");

        itemName.text = MultiLanguage(nameNumber);
    }

    void Update()
    {
        distance = Vector3.Distance(playerPos.position, transform.position);

        // isTemp latches the start, so health is set and the first destination given only once.
        if (distance < 20.0f && !isTemp)
        {
            HealthIni();
            isStart = true;
            nvAgent.destination = pathPos[pathNum].position;
            isTemp = true;
        }

        if (isStart)
        {
            Patrol();
        }

        // coolTime keeps dropping every frame, so after an Idle pause of maxTime seconds Patrol
        // sees it at or below zero and resumes running.
        coolTime -= Time.deltaTime;

        if (_ani.IsPlaying("Run"))
        {
            runFxPrefab.SetActive(true);
        }

        else
        {
            runFxPrefab.SetActive(false);
        }
        

        // This block runs on every frame while health is at or below zero. isDie keeps the death
        // sound to a single play, but Stop and Airhit are issued again each frame.
        if(health <= 0)
        {
            if(!isDie)
            {
                _aSource.PlayOneShot(aClip);
            }
            
            isDie = true;
            nvAgent.Stop();
            _ani.Play("Airhit", PlayMode.StopAll);
        }
    }

    void Patrol()
    {
        // Arrival is detected within one unit of the target, as the agent stops near it.
        if(Vector3.Distance(transform.position, pathPos[pathNum].position) < 1f)
        {
            _ani.Play("Idle");
            coolTime = maxTime;
            // Each leg gets a fresh speed between 9 and 12.
            nvAgent.speed = Random.Range(9.0f, 12.0f);

            pathNum += 1;

            // Targets cycle through indices 1 to 9: after arriving at 9, pathNum becomes 10 and
            // wraps to 1. pathPos needs at least ten entries.
            if(pathNum == 10)
            {
                pathNum = 1;
            }
            coolTime = maxTime;
        }

        // While the pause is over, the destination and Run are set again on every frame until the
        // next arrival resets coolTime.
        if(coolTime <= 0f)
        {
            nvAgent.destination = pathPos[pathNum].position;
            _ani.Play("Run");
        }
    }

    public void CriticalProcess()
    {
    }

    public void SturnProcess()
    {
    }

    public void SpeedDown()
    {
    }

    /// <summary>
    /// A hit also sets isStart, so patrol can begin before the player is within range. In that case
    /// HealthIni has not run yet, and health still holds its prior value. Each hit drops one coin.
    /// </summary>
    public void EnemyDamage(int damage)
    {
        isStart = true;
        _ani.Play("Hit");
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);

        Instantiate(coinPrefab, transform.position, rotatePos.rotation);
    }
    /// <summary>
    /// Unlike EnemyDamage, this variant leaves isStart unchanged.
    /// </summary>
    public void EnemyUpperDamage(int damage)
    {
        _ani.Play("Hit");
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);

        Instantiate(coinPrefab, transform.position, rotatePos.rotation);
    }
    public void EnemyBulletDamage(int damage)
    {
        isStart = true;
        _ani.Play("Hit");
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);

        Instantiate(coinPrefab, transform.position, rotatePos.rotation);
    }
    /// <summary>
    /// Like EnemyUpperDamage, this does not start the patrol.
    /// </summary>
    public void EnemySpecialDamage(int damage)
    {
        _ani.Play("Hit");
        health = health - damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        EnemyHudView(damage);

        Instantiate(coinPrefab, transform.position, rotatePos.rotation);
    }

    /// <summary>
    /// Refreshes the bar and shows the damage; each caller has already lowered health.
    /// </summary>
    void EnemyHudView(int damage)
    {
        healthBar.fillAmount = (float)health / (float)maxHealth;
        // The floating number's Animator receives the Hit trigger to play its pop-up motion.
        InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
    }

    /// <summary>
    /// SetParent keeps the world position by default, so the prefab's local position, scale and
    /// rotation are copied after parenting. The number is destroyed 0.8 seconds after it appears.
    /// </summary>
    GameObject InitCBT(string text)
    {
        GameObject cbt = GameObject.Instantiate<GameObject>(cbtPrefab);
        RectTransform rt = cbt.GetComponent<RectTransform>();
        cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
        rt.transform.localPosition = cbtPrefab.transform.localPosition;
        rt.transform.localScale = cbtPrefab.transform.localScale;
        rt.transform.localRotation = cbtPrefab.transform.localRotation;

        cbt.GetComponent<Text>().text = text;
        Destroy(cbt.gameObject, 0.8f);

        return cbt;
    }

    void EnemyDie()
    {
        Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
        Instantiate(rubbyPrefab, transform.position, Quaternion.identity);
        

        // The root is deactivated rather than destroyed.
        dondonRoot.SetActive(false);
    }

    /// <summary>
    /// This does nothing until health has reached zero and isDie is set.
    /// </summary>
    public void UpperEnd()
    {
        if(isDie)
        {
            EnemyDie();
        }
    }

    void HealthIni()
    {
        // Health is 30 times one rolled attack value: a sum of 70 plus a bonus of 5 gives 2250.
        maxHealth = BaseDamageAmount() * 30;
        health = maxHealth;
    }

    int BaseDamageAmount()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key. For example, totalAttack 50,
        // netTotalAttack 200 and netOptionAttack 10 give 50 + (int)(200 × 10 × 0.01) = 70.
        int sum = PlayerData.Instance.totalAttack + (int)(PlayerPrefs.GetInt("netTotalAttack") * PlayerPrefs.GetInt("netOptionAttack") * 0.01f);
        // Integer Random.Range excludes its upper bound, so one is added to reach netOptionMaxAttack.
        int plus = UnityEngine.Random.Range(PlayerPrefs.GetInt("netOptionMinAttack"), PlayerPrefs.GetInt("netOptionMaxAttack") + 1);
     
        sum = sum + plus; 

        return sum;
    }

    /// <summary>
    /// num indexes LanguageData. Korean and Japanese systems get their own text, and every other
    /// language gets English.
    /// </summary>
    public string MultiLanguage(int num)
    {
        
        string text = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            text = DataManager.Instance.eData.LanguageData[num].korLanguage;

        }

        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            text = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }

        else
        {
            text = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return text;
    }
}
