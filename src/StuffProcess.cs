/*
 * Turns a harvestable object into resources once its health is used up. HitDamage lowers health
 * and redraws the EnemyCanvas bar. Each frame, Update checks for health at or below zero, and for
 * every resource flag still set it rolls an amount, shows it through pView, adds it to the
 * matching PlayerData stock and calls StuffAniProcess. That hides the canvas, plays Stuff_Ani, and
 * one second later runs the quest check and destroys the object. Start caches the bar, pView,
 * canvas and Animation that the later calls use.
 */
using UnityEngine;
using UnityEngine.UI;

public class StuffProcess : MonoBehaviour {
	public int health;
	public int maxHealth;
	public GameObject cbtPrefab;


	private int itemEx;
	private Animation _ani;
	private Image healthBar;
	public bool stone;
	public bool wood;
	public bool crystal;
	public bool amethyst;
	public bool silver;
	public bool gold;
	public bool misril;
	public bool ori;
    public bool stuffPoint;
	private GameObject canvasObject;
	private PlayerStatusUIView pView;
	public Text itemName;




	void Start () {
		// FindChild walks the fixed path EnemyCanvas, HealthBG, Health, so the object needs that
		// child hierarchy.
		healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
		pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
		canvasObject = transform.FindChild("EnemyCanvas").gameObject;
		_ani = GetComponent<Animation>();

		// Only the first set flag, in this order, names the item, while Update pays out every flag
		// that is set.
		if(stone && itemName != null)
			itemName.text = MultiLanguage(158); //정제된 돌
		else if(wood && itemName != null)
			itemName.text = MultiLanguage(157); //정제된 목재
		else if(crystal && itemName != null)
			itemName.text = MultiLanguage(161); //크리스탈
		else if(amethyst && itemName != null)
			itemName.text = MultiLanguage(162); //자수정
		else if(silver && itemName != null)
			itemName.text = MultiLanguage(166); //실버
		else if(gold && itemName != null)
			itemName.text = MultiLanguage(167); //골드
		else if(misril && itemName != null)
			itemName.text = MultiLanguage(172); //미스릴
		else if(ori && itemName != null)
			itemName.text = MultiLanguage(173); //오리하르콘
	}

	
	void Update () {
		// This check repeats every frame until the delayed destroy. Clearing each flag before its
		// payout, and setting stuffPoint after its increment, grants each reward and the point
		// only once.
		if(health <= 0){
			if(stone){
				stone = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(158),itemEx);
				PlayerData.Instance.oreStone += itemEx;
				StuffAniProcess();
			}
			if(wood){
				wood = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(157),itemEx);
				PlayerData.Instance.oreWood += itemEx;
				StuffAniProcess();	
			}
			if (crystal) {
				crystal = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(161),itemEx);
				PlayerData.Instance.oreCrystal += itemEx;
				StuffAniProcess();	
			}
			if (amethyst) {
				amethyst = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(162),itemEx);
				PlayerData.Instance.oreAmethyst += itemEx;
				StuffAniProcess();	
			}
			if (silver) {
				silver = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(166),itemEx);
				PlayerData.Instance.oreSilver += itemEx;
				StuffAniProcess();	
			}
			if (gold) {
				gold = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(167),itemEx);
				PlayerData.Instance.oreGold += itemEx;
				StuffAniProcess();	
			}
			if (misril) {
				misril = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(172),itemEx);
				PlayerData.Instance.oreMisril += itemEx;
				StuffAniProcess();	
			}
			if (ori) {
				ori = false;
				itemEx = randomNumber ();
				pView.GetItemWindowOpen(MultiLanguage(173),itemEx);
				PlayerData.Instance.oreOri += itemEx;
				StuffAniProcess();	
			}

            // If stuffPoint is already true from the inspector, the increment is skipped.
            if(!stuffPoint)
            {
                stuffPoint = true;
                PlayerData.Instance.stuffPoint++;
            }
        }
	}
	public void HitDamage (int damage) {
		// Hits after health reaches zero are ignored, so the bar keeps its last value. Example:
		// maxHealth 40, health 40 and damage 10 give 30 / 40 = 0.75.
		if(GetComponent<StuffProcess>() != null && health > 0){
			health -= damage;
			healthBar.fillAmount =(float)health / (float)maxHealth;
			InitCBT(damage.ToString());
		}
	}
	
	private void InitCBT (string text) {
		GameObject cbt= (GameObject)Instantiate(cbtPrefab);
		RectTransform cbtTransform= cbt.GetComponent<RectTransform>();
		// SetParent keeps world position by default, so the next three lines reset the local
		// transform to the prefab's values. The instance is destroyed after two seconds.
		cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
		cbtTransform.transform.localPosition = cbtPrefab.transform.localPosition;
		cbtTransform.transform.localScale = cbtPrefab.transform.localScale;
		cbtTransform.transform.localRotation = cbtPrefab.transform.localRotation;
		cbt.GetComponent<Text>().text = text;
		cbt.GetComponent<Animator>().SetTrigger("Hit");
		Destroy(cbt.gameObject,2f );
		
	}
	private int randomNumber () {
		// The int overload excludes 100. So 0 to 19 (20 %) gives 2, 20 to 99 (80 %) gives 1, and
		// the result is never 0.
		int number = Random.Range (0,100);
		int itemCount = 0;
		
		if (number < 20)
			itemCount = 2;
		if (number >= 20 && number <50)
			itemCount = 1;
		if (number >= 50)
			itemCount = 1;
		
		return itemCount;
	}

	
	private void StuffAniProcess () {
		canvasObject.SetActive (false);
		_ani.Play ("Stuff_Ani",PlayMode.StopAll);
		// Invoke finds the method by its string name, so StuffResultProcess must keep that name.
		Invoke ("StuffResultProcess",1.0f);
	}
	
	private void StuffResultProcess () {
        //퀘스트
        transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
		Destroy (gameObject);
	}

	private void Hpprocess () {
		maxHealth = PlayerData.Instance.baseBoomAttack;
		health = maxHealth;
	}

	/// <summary>
	/// Returns the Korean or Japanese column of LanguageData entry num by system language, and the
	/// English column for any other language. num must be a valid index.
	/// </summary>
	public string MultiLanguage(int num) {
		string text = string.Empty;
		if(Application.systemLanguage == SystemLanguage.Korean){ 
			text = DataManager.Instance.eData.LanguageData[num].korLanguage;
		} else if(Application.systemLanguage == SystemLanguage.Japanese){
			text = DataManager.Instance.eData.LanguageData[num].jarLanguage;
		} else {
			text = DataManager.Instance.eData.LanguageData[num].engLanguage;
		}
		return text;
	}
}
