/*
 * A spike trap that attacks on a timer and can be destroyed. Update keeps one AttackAni coroutine
 * running at a time, and it replays Trap_Ani every attackTime seconds. ColliderOn and ColliderOff
 * open and close the damage window. A Player who enters while the window is open takes a tenth of
 * their max health, once per window. Health comes from the player's bomb attack stat; at zero the
 * trap is counted, spawns trapDieFx and destroys root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapThornProcess : MonoBehaviour {
    AudioSource _aSource;
    public AudioClip aClip;
    public int health;
    public int maxHealth;
    public GameObject cbtPrefab;
    Image healthBar;
    public GameObject root;
    public GameObject hitGrounFx;
    public GameObject trapDieFx;
    public float attackTime;

    //新增動畫脚本
    Animation _ani;

    //新增對玩家的obj脚本
    GameObject _player;

    BoxCollider _coll;
    bool isAttack;
    public Text itemName;
    // Use this for initialization
    void Start () {
        _aSource = GetComponent<AudioSource>();
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        _ani = GetComponent<Animation>();
        _coll = GetComponent<BoxCollider>();
        _player = GameObject.FindGameObjectWithTag("Player");
        // The damage trigger starts closed, and only ColliderOn opens it.
        _coll.enabled = false;
        Hpprocess();
        itemName.text = MultiLanguage(230);
    }
	
    void Update()
    {        
        if (!isAttack)
        {
            // StartCoroutine runs AttackAni up to its first yield immediately, which sets
            // isAttack, so a second coroutine cannot start on the next frame.
            StartCoroutine(AttackAni());            
        }

        if (health <= 0)
        {
            PlayerData.Instance.trapCountNum++;
            Instantiate(trapDieFx, transform.position, transform.rotation);
            Destroy(root);
        }
    }
    public void HitDamage(int damage)
    {
        health -= damage;
        // Float division keeps the fill fractional: 15 of 60 health gives 0.25.
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }

    void InitCBT(string text)
    {
        GameObject cbtObj = Instantiate(cbtPrefab);
        RectTransform rect = cbtObj.GetComponent<RectTransform>();
        // The prefab's local values are copied after SetParent because reparenting keeps the world
        // transform by default.
        cbtObj.transform.SetParent(transform.FindChild("EnemyCanvas"));
        rect.transform.localPosition = cbtPrefab.transform.localPosition;
        rect.transform.localScale = cbtPrefab.transform.localScale;
        rect.transform.localRotation = cbtPrefab.transform.localRotation;
        cbtObj.GetComponent<Text>().text = text;
        cbtObj.GetComponent<Animator>().SetTrigger("Hit");
        Destroy(cbtObj.gameObject, 2.0f);
    }

    IEnumerator AttackAni()
    {
        isAttack = true;
        _ani.Play("Trap_Ani");
        // attackTime sets the spacing between replays of Trap_Ani.
        yield return new WaitForSeconds(attackTime);
        isAttack = false;
    }

    public void ColliderOn()
    {
        _coll.enabled = true;
    }
    public void ColliderOff()
    {
        _coll.enabled = false;
    }

    void OnTriggerEnter(Collider Other)
    {
        if(Other.gameObject.tag !="Player")
        {
           return;
        }
        // Damage is 10% of the player's current max health, truncated: 255 gives 25. The hit
        // effect appears at the entering object's BulletTarget child, which must exist.
        if(Other.gameObject.tag=="Player" )
        {
            //loseHp
            int damage = (int)(PlayerData.Instance.currentMaxHealth * 0.1f);
            Instantiate(hitGrounFx, Other.transform.FindChild("BulletTarget").position, Other.transform.FindChild("BulletTarget").rotation);
            // The message goes to the player cached at Start, not to Other.
            _player.transform.SendMessage("PlayerDamage", damage);
            // Closing the trigger after a hit limits damage to one hit per ColliderOn window.
            _coll.enabled = false;
        }
    }
    void Hpprocess()
    {
        // Twice the bomb attack stat. If the stat is 0, the trap is destroyed on its first Update.
        maxHealth = PlayerData.Instance.totalBoomAttack * 2;
        health = maxHealth;
    }
    void FindSoundTarget()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            float dist = Vector3.Distance(transform.position, player.transform.position);
            // The clip plays once for each Player-tagged object within 35 units.
            if (dist < 35)
            {
                _aSource.PlayOneShot(aClip);
            }
        }
    }
    //多语言
    public string MultiLanguage(int num)
    {
        string str = string.Empty;
        // Korean and Japanese use their own columns, and any other language gets English.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            str = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            str = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }
        else
        {
            str = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }
        return str;
    }
}
