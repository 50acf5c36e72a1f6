/*
 * A ranged vine trap that attacks only when the player is within 40 units. Update measures the
 * distance each frame and keeps at most one AttackAni running; each run plays Trap_Ani and waits
 * attackTime before the next attack can start. ShootBullet spawns the vine bullet prefab at the
 * player. Health follows the player's bomb attack stat. At zero the trap is counted, spawns
 * trapDieFx, runs a quest check when isMachine is set, and destroys root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapVineProcess : MonoBehaviour {
    public int health;
    public int maxHealth;
    public float attackTime;
    public GameObject cbtPrefab;
    public GameObject trapDieFx;
    public Image healthBar;
    Animation _ani;
    public GameObject root;

    public GameObject vineBulletPrefab;
    /// <summary>
    /// The player transform is cached at Start; both the range check and the bullet spawn use it.
    /// </summary>
    Transform _playerPos;
    float _distance;
    bool isAttack;
    public bool isMachine;

    public Text itemName;

    void Start()
    {
        _playerPos = GameObject.FindGameObjectWithTag("Player").transform;
        _ani = GetComponent<Animation>();
        Hpprocess();
        itemName.text = MultiLanguage(235);
    }
    void Update()
    {

        _distance = Vector3.Distance(_playerPos.position, transform.position);
        // At 39.9 units an attack starts, and at 40 or more the trap stays idle, but an attack
        // already started still finishes its wait.
        if (!isAttack && _distance < 40)
        {
            StartCoroutine(AttackAni());

        }
        if (health <= 0)
        {
            PlayerData.Instance.trapCountNum++;
            Instantiate(trapDieFx, transform.position, transform.rotation);
            if (isMachine)
            {
                // When isMachine is set, a ResultItemProcess must be on this same object; the
                // check runs before root is destroyed.
                transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
            }
            Destroy(root);
        }
    }
    IEnumerator AttackAni()
    {
        isAttack = true;
        _ani.Play("Trap_Ani");
        yield return new WaitForSeconds(attackTime);
        isAttack = false;//遭遇攻击距离才动
    }
    public void ShootBullet()
    {
        // The bullet takes the player's position and rotation at the moment of the call, not the
        // trap's.
        Instantiate(vineBulletPrefab, _playerPos.transform.position, _playerPos.transform.rotation);
    }
    public void HitDamage(int damage)
    {
        health -= damage;
        // Float division gives fractional fill: 30 of 120 gives 0.25.
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }
    void InitCBT(string text)
    {
        GameObject cbtObj = Instantiate(cbtPrefab);
        RectTransform rect = cbtObj.GetComponent<RectTransform>();
        // Copying the prefab's local values undoes the world-preserving SetParent.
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
