/*
 * A destructible wall trap. Start sets health from the player's bomb attack stat, plays Trap_Ani
 * at aniSpeed and sets the label from language entry 229. HitDamage lowers health, updates the bar
 * and spawns a floating damage number. Once health is at or below zero, Update counts the trap,
 * spawns trapDieFx and destroys root.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapWallProcess : MonoBehaviour {
    AudioSource _aSource;
    public AudioClip aClip;
    public int health;
    public int maxHealth;
    /// <summary>
    /// At 0.15 the clip plays at 15% speed, so a 3-second clip lasts 20 seconds.
    /// </summary>
    public float aniSpeed = 0.15f;
    public GameObject cbtPrefab;
    Image healthBar;
    public GameObject root;
    //新增死亡特效
    public GameObject trapDieFx;

    //新增动画脚本
    Animation _ani;
    public Text itemName;

    void Start () {
        _aSource = GetComponent<AudioSource>();
        // The object needs EnemyCanvas/HealthBG/Health with an Image, or healthBar stays null and
        // HitDamage fails.
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        _ani = GetComponent<Animation>();
        Hpprocess();
        //trapWall只有一个轴线所以这里减慢一下速度
        _ani["Trap_Ani"].speed = aniSpeed; ;
        _ani.Play("Trap_Ani");
        itemName.text = MultiLanguage(229);
    }
	
	void Update () {        
        if (health <= 0)
        {
            // The trap count goes up before root is destroyed.
            PlayerData.Instance.trapCountNum++;
            Instantiate(trapDieFx, transform.position, transform.rotation);
            Destroy(root);
        }
	}
    public void HitDamage(int damage)
    {
        health -= damage;
        // The float cast keeps the fill fractional: 45 of 60 gives 0.75.
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }

    void InitCBT(string text)
    {
        GameObject cbtObj = Instantiate(cbtPrefab);
        RectTransform rect = cbtObj.GetComponent<RectTransform>();
        // SetParent keeps the world transform, so the prefab's local position, scale and rotation
        // are copied back.
        cbtObj.transform.SetParent(transform.FindChild("EnemyCanvas"));
        rect.transform.localPosition = cbtPrefab.transform.localPosition;
        rect.transform.localScale = cbtPrefab.transform.localScale;
        rect.transform.localRotation = cbtPrefab.transform.localRotation;
        cbtObj.GetComponent<Text>().text = text;
        cbtObj.GetComponent<Animator>().SetTrigger("Hit");
        Destroy(cbtObj.gameObject, 2.0f);
    }
    void Hpprocess()
    {
        // Twice the bomb attack stat: 40 gives 80. A stat of 0 destroys the wall on its first
        // frame.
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
        // Korean and Japanese get their own columns, and any other system language uses English.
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
