/*
 * Runs a destructible trap that does not rotate and fires one bullet from attackPos per
 * ShootBullet call. Update starts AttackAni when idle, within 45 units and with the player alive,
 * and at zero health counts the trap, spawns trapDieFx and destroys root. Start sets health to
 * twice totalBoomAttack and slows Trap_Ani to half speed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapGuideCannonProcess : MonoBehaviour {
	private AudioSource _aSource;
	public AudioClip aClip;
	public int health;
	public int maxHealth;
	public float attackTime;
	public GameObject cbtPrefab;
    public GameObject trapDieFx;
	public Image healthBar;
	private Animation _ani;
	private float _distance;
	private Transform _playerPos;
	private PlayerBase pBase;
    public GameObject root;
	public GameObject bullet;
	public Transform attackPos;
	private bool isAttack;
	public Text itemName;
	public int mLevel = 1;
	public int attackPerDivi = 18;



	void Start () {
		_aSource = GetComponent <AudioSource> ();
		_ani = GetComponent<Animation>();
		pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBase>();
		_playerPos = GameObject.FindGameObjectWithTag ("Player").transform;
		Hpprocess ();
		// At half speed, each Trap_Ani play takes twice its clip length, but isAttack still clears
		// after attackTime.
		_ani ["Trap_Ani"].speed = 0.5f;
		mLevel = PlayerData.Instance.playerLevel;
		itemName.text = MultiLanguage(234);

	}
	
	void Update () {
		_distance = Vector3.Distance (_playerPos.position, transform.position);
		if(!isAttack && _distance < 45f && !pBase._isDie )
			StartCoroutine(AttackAni());
		
		if(health <=0) {
			PlayerData.Instance.trapCountNum ++;
			Instantiate(trapDieFx, transform.position , transform.rotation);

			Destroy(root);
		}
	
	}

	public void ShootBullet () {
		GameObject fireball = Instantiate(bullet, attackPos.position, attackPos.rotation)as GameObject;
		fireball.SendMessage("LevelSelect",mLevel);
		// The bullet gets mLevel through LevelSelect and attackPerDivi through AttackSelect.
		fireball.SendMessage("AttackSelect",attackPerDivi);
	}
	IEnumerator AttackAni () {
		isAttack = true;
		_ani.Play("Trap_Ani");
		yield return new WaitForSeconds (attackTime);
		isAttack = false;
	}
	
	public void HitDamage (int damage) {
		health -= damage;
		// Nothing gates on health, so extra hits keep lowering health and the fill ratio.
		healthBar.fillAmount =(float)health / (float)maxHealth;
		InitCBT(damage.ToString());
	}
	
	private void InitCBT (string text) {
		GameObject cbt= (GameObject)Instantiate(cbtPrefab);
		RectTransform cbtTransform= cbt.GetComponent<RectTransform>();
		// SetParent keeps world position, so the local transform is reset to the prefab's values.
		// The instance is removed after two seconds.
		cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
		cbtTransform.transform.localPosition = cbtPrefab.transform.localPosition;
		cbtTransform.transform.localScale = cbtPrefab.transform.localScale;
		cbtTransform.transform.localRotation = cbtPrefab.transform.localRotation;
		cbt.GetComponent<Text>().text = text;
		cbt.GetComponent<Animator>().SetTrigger("Hit");
		Destroy(cbt.gameObject,2f );
	}
	
	
	private void Hpprocess () {
		maxHealth = PlayerData.Instance.totalBoomAttack *2;
		health = maxHealth;
	}
	void FindSoundTarget()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		
		foreach (GameObject player in players )
		{
			float dist = Vector3.Distance (transform.position, player.transform.position);
			// One shot plays for each Player-tagged object inside 35 units.
			if(dist < 35f)
				_aSource.PlayOneShot(aClip);
			
		}
		
		
	}

	/// <summary>
	/// Chooses the Korean, Japanese or, otherwise, English text of entry num.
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
