/*
 * Destructible quest camp whose health is three times the player's totalBoomAttack. HitDamage and
 * PlayerDamage both subtract the damage, update the bar and show a floating number. Once health
 * reaches zero, Update spawns the pickup effect, runs QuestCheckProcess on the attached
 * ResultItemProcess and destroys the camp.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestCampProcess : MonoBehaviour 
{
	public int health;
	public int maxHealth;

	public GameObject cbtPrefab;
	public GameObject pickItemFxPrefab;
	private Image healthBar;
	public Text uiText;
	
	void Start () 
	{
		// Requires the child path EnemyCanvas/HealthBG/Health to exist under this object.
		healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
		HealthProcess ();
		uiText.text = MultiLanguage(547);
	}

	void Update () 
	{
		// Destroy takes effect at the end of the frame, so this result step runs on the frame
		// health first drops to zero or below.
		if(health <= 0)
		{
			StuffResultProcess ();
		}
	}

	public void HitDamage(int damage)
	{
		health -= damage;
		healthBar.fillAmount = (float)health/ (float)maxHealth;
		InitCBT (damage.ToString ());
	}

	public void PlayerDamage(int damage)
	{
		health -= damage;
		healthBar.fillAmount = (float)health/ (float)maxHealth;
		InitCBT (damage.ToString ());
	}
	
	private void InitCBT(string text)
	{
		var cbt = GameObject.Instantiate<GameObject>(cbtPrefab);
		var rect = cbt.GetComponent<RectTransform>();
		// The copy is parented to EnemyCanvas first, then given the prefab's local position, scale
		// and rotation so it sits relative to the canvas.
		cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
		rect.transform.localPosition = cbtPrefab.transform.localPosition;
		rect.transform.localScale = cbtPrefab.transform.localScale;
		rect.transform.localRotation = cbtPrefab.transform.localRotation;
		
		cbt.GetComponent<Text>().text = text;
		cbt.GetComponent<Animator> ().SetTrigger ("Hit");
		GameObject.Destroy(cbt.gameObject, 2.0f);
	}

	private void StuffResultProcess()
	{
		Instantiate (pickItemFxPrefab, transform.position, transform.rotation);
		transform.GetComponent<ResultItemProcess> ().QuestCheckProcess ();
		Destroy (gameObject);
	}

	private void HealthProcess()
	{
		// A totalBoomAttack of 40, for example, gives maxHealth 120, and the camp starts at full
		// health.
		maxHealth = PlayerData.Instance.totalBoomAttack * 3;
		health = maxHealth;
	}

	public string MultiLanguage(int num)
	{
		//언어값 초기화
		string str = string.Empty;
		
		if(Application.systemLanguage == SystemLanguage.Korean)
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
