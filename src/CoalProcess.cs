/*
 * Runs a destructible coal node. HitDamage lowers health, updates the floating health bar and
 * spawns a damage number. Update watches for health at or below zero and then awards one material
 * once: it rolls coal or brim, adds 1 to 3 of it to PlayerData and counts one stage item. It then
 * disables the collider and mesh, runs the quest check and destroys the object two seconds later.
 * isPickup and isStuffPoint keep the reward from repeating during those two seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class CoalProcess : MonoBehaviour {

    public int health;                                      // 현재 체력
    public int maxHealth;                                   // 최대 체력
    public GameObject cbtPrefab;                            // 데미지 텍스트 오브젝트를 미리 받아옴
    public GameObject coalMesh;                             // 코알 메쉬 오브젝트
    public GameObject boomFx;                               // 파괴 이펙트
    private Image healthBar;                                // 홀로 체력바
    private GameObject canvasObject;                        // 상부 UI 캔버스 오브젝트
    /// <summary>
    /// Set once a material is awarded, so the frames before destruction grant nothing more.
    /// </summary>
    private bool isPickup;
    /// <summary>
    /// Ensures stuffPoint rises by only 1 per node.
    /// </summary>
    public bool isStuffPoint;
    private int materialRoll;
    private int itemEx;
    PlayerStatusUIView pView;
    public Text itemName;

	// Use this for initialization
	void Start ()
    {
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
        canvasObject = transform.FindChild("EnemyCanvas").gameObject;
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();

        itemName.text = MultiLanguage(186) + " / " + MultiLanguage(187);
	}

    void Update()
    {
        if(health <= 0)
        {
            if(!isPickup)
            {
                // Integer Random.Range excludes the upper bound, so the roll is 0 or 1 and exactly
                // one of the two branches below runs and sets isPickup.
                materialRoll = Random.Range(0, 2);


                if(materialRoll == 0)
                {
                    isPickup = true;
                    itemEx = randomNumber();

                    pView.GetItemWindowOpen(MultiLanguage(186), itemEx);
                    PlayerData.Instance.stuffCoal += itemEx;
                    StuffResultProcess();
                }

                if (materialRoll == 1)
                {
                    isPickup = true;
                    itemEx = randomNumber();
                    pView.GetItemWindowOpen(MultiLanguage(187), itemEx);
                    PlayerData.Instance.stuffBrim += itemEx;
                    StuffResultProcess();
                }

                // 스테이지 아이템 획득
                if(!isStuffPoint)
                {
                    isStuffPoint = true;
                    PlayerData.Instance.stuffPoint += 1;
                }
            }
            
            // Runs every frame while health stays at or below zero, keeping the health bar and
            // damage numbers hidden until the object is destroyed.
            canvasObject.SetActive(false);
        }
    }
	
    public void HitDamage(int damage)
    {
        if(this.GetComponent<CoalProcess>() != null)
        {
            health -= damage;
            // The float cast keeps the ratio fractional: 30 of 120 health gives 0.25 rather than
            // the 0 that integer division would produce.
            healthBar.fillAmount = health / (float)maxHealth;
            InitCBT(damage.ToString());
        }
    }

    /// <summary>
    /// 홀로 체력바 위에 데미지 텍스트를 띄우는 함수
    /// </summary>
    void InitCBT(string text)
    {
        GameObject cbtClone = Instantiate(cbtPrefab) as GameObject;
        RectTransform textTransform = cbtClone.GetComponent<RectTransform>();

        // Parenting to EnemyCanvas and copying the prefab's local position, scale and rotation
        // places each number at the same spot; each clone is destroyed after 2 seconds.
        cbtClone.transform.SetParent(transform.FindChild("EnemyCanvas"));
        textTransform.transform.localPosition = cbtPrefab.transform.localPosition;
        textTransform.transform.localScale = cbtPrefab.transform.localScale;
        textTransform.transform.localRotation = cbtPrefab.transform.localRotation;
        cbtClone.GetComponent<UnityEngine.UI.Text>().text = text;
        cbtClone.GetComponent<Animator>().SetTrigger("Hit");
        Destroy(cbtClone.gameObject, 2f);
    }

    /// <summary>
    /// Random.Range(0, 100) gives 0 to 99. Rolls 0 to 19 yield 1 (20%), 20 to 49 yield 3 (30%) and
    /// 50 to 99 yield 2 (50%); e.g. a roll of 35 gives 3.
    /// </summary>
    int randomNumber()
    {
        int random = Random.Range(0, 100);
        int count = 0;

        if(random < 20)
        {
            count = 1;
        }

        if (random >= 20 && random < 50)
        {
            count = 3;
        }

        if (random >= 50)
        {
            count = 2;
        }

        return count;
    }
	
    void StuffResultProcess()
    {
        // Disabling the collider stops further hits while the object lives out its 2 second delay
        // and the boom effect plays.
        this.transform.GetComponent<BoxCollider>().enabled = false;
        coalMesh.SetActive(false);
        boomFx.SetActive(true);
        this.transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
        Destroy(this.gameObject, 2f);
    }

    public string MultiLanguage(int num) // 언어 변경 함수
    {
        string st = string.Empty;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            st = DataManager.Instance.eData.LanguageData[num].korLanguage;
        }

        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            st = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        }

        else
        {
            st = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return st;
    }
}
