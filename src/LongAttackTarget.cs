/*
 * A tutorial practice target that takes damage, shows it on a health bar and as floating numbers,
 * and reports to the TutorialManager when cleared. HitDamage and EnemyBulletDamage both lower
 * health and spawn a damage label. Update detects the first frame health is gone and plays the
 * death sound and animation. ResultProcess then sets a tutorial flag and destroys the object.
 * Start must run before any damage call, because healthBar is looked up there.
 */
using UnityEngine;
using UnityEngine.UI;

public class LongAttackTarget : MonoBehaviour {
    AudioSource _aSource;
    public AudioClip aClip;
    public int health;
    public int maxHealth;
    public GameObject cbtPrefab;
    public TutorialManager tManager;
    Image healthBar;
    Animation _ani;
    /// <summary>
    /// Set on the first frame health is at or below zero, so the death sound and animation start
    /// only once; the object is not destroyed here.
    /// </summary>
    bool isDie;

    public bool islongAttackTarget;
    public bool isBoomAttackTarget;
    public Text uiText;
    void Awake()
    {
        _aSource = GetComponent<AudioSource>();
    }
    void Start()
    {
        // The path is fixed: the object needs EnemyCanvas/HealthBG/Health with an Image, or Start
        // throws and healthBar stays null.
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        _ani = transform.GetComponent<Animation>();
        uiText.text = MultiLanguage(547);
    }

    void Update()
    {
        if (health <= 0 && !isDie)
        {
            _aSource.PlayOneShot(aClip);
            isDie = true;
            _ani.Play("ItemAni_Tutorial");
        }
    }

    public void HitDamage(int damage)
    {
        health -= damage;
        // The float cast keeps the ratio fractional: 30 of 40 health gives 0.75, where int
        // division would give 0. Health is not clamped and can go below zero.
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }

    void InitCBT(string text)
    {
        GameObject cbtObj = Instantiate(cbtPrefab);
        RectTransform rect = cbtObj.GetComponent<RectTransform>();
        cbtObj.transform.SetParent(transform.FindChild("EnemyCanvas"));
        // SetParent keeps the world transform by default, so the prefab's local position, scale
        // and rotation are copied back to place the label as authored under the canvas.
        rect.transform.localPosition = cbtPrefab.transform.localPosition;
        rect.transform.localScale = cbtPrefab.transform.localScale;
        rect.transform.localRotation = cbtPrefab.transform.localRotation;
        cbtObj.GetComponent<Text>().text = text;
        cbtObj.GetComponent<Animator>().SetTrigger("Hit");
        // The label lives two seconds, which gives its Hit animation time to play.
        Destroy(cbtObj.gameObject, 2.0f);
    }

    public void SturnProcess()
    {
    }

    //暴擊
    public void CriticalProcess()
    {
    }
    public void EnemyBulletDamage(int damage)
    {
        health -= damage;
        healthBar.fillAmount = (float)health / (float)maxHealth;
        InitCBT(damage.ToString());
    }
    public void ResultProcess()
    {
        // The two flags are checked separately; if both booleans are set, both tutorial steps are
        // marked finished.
        if (islongAttackTarget)
        {
            //进度条
            tManager.isFinishBoom = true;
        }
        if (isBoomAttackTarget)
        {
            //进度条
            tManager.isFinishMelee = true;
        }
        Destroy(this.gameObject);
    }

    //多语言
    public string MultiLanguage(int num)
    {
        string str = string.Empty;
        // Korean and Japanese each pick their own column, and every other system language falls
        // back to English. num must be a valid index into LanguageData.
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
