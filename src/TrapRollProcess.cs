/*
 * A destructible rolling trap whose health scales with the player's bomb attack stat. Start sets
 * health, starts Trap_Ani at a reduced speed and sets the label from language entry 228. HitDamage
 * lowers health, updates the bar and spawns a floating damage number. Once health is at or below
 * zero, Update counts the trap as destroyed, spawns trapDieFx and destroys root. TrapSoundPlay
 * plays the clip for nearby players.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrapRollProcess : MonoBehaviour {
    AudioSource _aSource;
    public AudioClip aClip;
    public int health;
    public int maxHealth;
    /// <summary>
    /// Playback speed for Trap_Ani: 0.15 plays the clip at 15% speed, so a 2-second clip takes
    /// about 13.3 seconds.
    /// </summary>
    public float aniSpeed = 0.15f;
    public GameObject cbtPrefab;
    Image healthBar;
    public GameObject root;
    //新增死亡特效
    public GameObject trapDieFx;
    public Text itemName;

    //新增動畫脚本
    Animation _ani;
    void Start () {
        _aSource = GetComponent<AudioSource>();
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        _ani = GetComponent<Animation>();
        // This must run before anything reads health.
        Hpprocess();
        _ani["Trap_Ani"].speed = aniSpeed;
        _ani.Play("Trap_Ani");
        itemName.text = MultiLanguage(228);
    }
	
    void Update()
    {
        if (health <= 0)
        {
            // The player's trap count goes up before root is destroyed.
            PlayerData.Instance.trapCountNum++;
            Instantiate(trapDieFx, transform.position, transform.rotation);
            Destroy(root);
        }
    }
    public void HitDamage(int damage)
    {
        health -= damage;
        // Float division gives a fractional fill: 10 of 40 health shows a quarter-full bar.
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }

    void InitCBT(string text)
    {
        GameObject cbtObj = Instantiate(cbtPrefab);
        RectTransform rect = cbtObj.GetComponent<RectTransform>();
        // Copying the prefab's local values after SetParent undoes the world-position-preserving
        // reparent.
        cbtObj.transform.SetParent(transform.FindChild("EnemyCanvas"));
        rect.transform.localPosition = cbtPrefab.transform.localPosition;
        rect.transform.localScale = cbtPrefab.transform.localScale;
        rect.transform.localRotation = cbtPrefab.transform.localRotation;
        cbtObj.GetComponent<Text>().text = text;
        cbtObj.GetComponent<Animator>().SetTrigger("Hit");
        Destroy(cbtObj.gameObject, 2.0f);
    }
    public void TrapSoundPlay()
    {
        FindSoundTarget();
    }
    void Hpprocess()
    {
        // Twice the bomb attack stat: 50 gives 100. If the stat is 0, health starts at 0 and
        // Update destroys the trap on its first frame.
        maxHealth = PlayerData.Instance.totalBoomAttack * 2;
        health = maxHealth;
    }
    void FindSoundTarget()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            float dist = Vector3.Distance(transform.position, player.transform.position);
            // The clip plays once for each Player-tagged object closer than 35 units, so two
            // players in range produce two overlapping plays.
            if (dist < 35)
            {
                _aSource.PlayOneShot(aClip);
            }
        }
    }
    public string MultiLanguage(int num)
    {
        string str = string.Empty;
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
