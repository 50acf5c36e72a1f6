/*
 * A spinning, destructible tree trap. Each frame it spins about the Y axis while Trap_Ani is not
 * playing. It also keeps one AttackAni coroutine replaying Trap_Ani every attackTime seconds, so
 * spinning and the attack animation take turns. HitDamage feeds the health bar and floating
 * numbers. Health comes from the player's bomb attack stat; at zero the trap is counted, spawns
 * trapDieFx and destroys root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapTreeProcess : MonoBehaviour {
    AudioSource _aSource;
    public float RotationSpeed = 3.0f;
    /// <summary>
    /// Multiplier on RotationSpeed in Update. Being private, it is not set from the Inspector.
    /// </summary>
    int SpeedScale = 1000;
    public AudioClip aClip;
    public int health;
    public int maxHealth;
    public float attackTime;
    public GameObject cbtPrefab;
    public GameObject trapDieFx;
    /// <summary>
    /// Here the bar is assigned in the Inspector rather than looked up by path, and HitDamage needs
    /// it set.
    /// </summary>
    public Image healthBar;
    Animation _ani;
    public GameObject root;

    bool isAttack;
    public Text itemName;
    void Start () {
        _aSource = GetComponent<AudioSource>();
        _ani = GetComponent<Animation>();
        Hpprocess();
        itemName.text = MultiLanguage(231);
    }
	
	void Update () {
        // Spinning pauses while the attack animation plays.
        if (!_ani.IsPlaying("Trap_Ani"))
        {
          // RotationSpeed 3 times SpeedScale 1000 is 3000 degrees per second, about 50 degrees per
          // frame at 60 fps.
          transform.Rotate(0, RotationSpeed * Time.deltaTime * SpeedScale, 0);
        }
        if (!isAttack)
        {
            // Only one AttackAni runs at a time, because it sets isAttack before its first yield.
            StartCoroutine(AttackAni());            
        }
        if (health <= 0)
        {
            PlayerData.Instance.trapCountNum++;
            Instantiate(trapDieFx, transform.position, transform.rotation);
            Destroy(root);
        }
	}
    IEnumerator  AttackAni()
    {
        isAttack = true;
        _ani.Play("Trap_Ani");
        yield return new WaitForSeconds(attackTime);
        isAttack = false;
    }
    public void HitDamage(int damage)
    {
        health -= damage;
        // The float cast gives fractional fill: 20 of 80 gives 0.25.
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }
    void InitCBT(string text)
    {
        GameObject cbtObj = Instantiate(cbtPrefab);
        RectTransform rect = cbtObj.GetComponent<RectTransform>();
        // Reparenting keeps the world transform, so the prefab's local transform is copied back.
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
        // Twice the bomb attack stat; a stat of 0 destroys the trap on its first frame.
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
