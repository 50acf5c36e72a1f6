/*
 * Runs a destructible trap that spins and fires five bullets per ShootBullet call. Update spins it
 * while Trap_Ani is not playing, starts AttackAni when idle, within 45 units and with the player
 * alive, and at zero health counts the trap, spawns trapDieFx and destroys root. AttackAni plays
 * Trap_Ani and blocks new attacks for attackTime seconds. Start sets health from PlayerData, and
 * HitDamage lowers it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapFiveCannonProcess : MonoBehaviour {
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
	public Transform[] attackPos;
	public float RotationSpeed;
	/// <summary>
	/// True while AttackAni waits, so only one attack runs at a time.
	/// </summary>
	private bool isAttack;

	public Text itemName;
	public int mLevel = 1;
	public int attackPerDivi = 18;
	private int SpeedScale = 1000;





	void Start () {
		_aSource = GetComponent <AudioSource> ();
		_ani = GetComponent<Animation>();
		_playerPos = GameObject.FindGameObjectWithTag ("Player").transform;
		pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBase>();
		// Health becomes twice totalBoomAttack, so 50 gives 100.
		Hpprocess ();
		mLevel = PlayerData.Instance.playerLevel;
		itemName.text = MultiLanguage(233);

	}
	
	void Update () {
		_distance = Vector3.Distance (_playerPos.position, transform.position);

		if(!_ani.IsPlaying("Trap_Ani")){
			// SpeedScale multiplies the speed, so 0.2 turns 200 degrees per second. The spin pauses while
			// Trap_Ani plays.
			transform.Rotate(0f, RotationSpeed  * Time.deltaTime * SpeedScale, 0f);
		}
		if(!isAttack && _distance <45f && !pBase._isDie)
			StartCoroutine(AttackAni());
		if(health <=0) {
			PlayerData.Instance.trapCountNum ++;
			Instantiate(trapDieFx, transform.position , transform.rotation);
			Destroy(root);
		}
	
	}

	public void ShootBullet () {
		// 0.1 to 0.3 times SpeedScale 1000 gives a spin of 100 to 300 degrees per second after
		// each volley.
		RotationSpeed = Random.Range(0.1f, 0.3f);
		// attackPos needs at least five entries. Each bullet receives mLevel through LevelSelect
		// and attackPerDivi through AttackSelect.
		GameObject fireball = Instantiate(bullet, attackPos[0].position, attackPos[0].rotation)as GameObject;
		fireball.SendMessage("LevelSelect",mLevel);
		fireball.SendMessage("AttackSelect",attackPerDivi);
		GameObject fireball2 = Instantiate(bullet, attackPos[1].position, attackPos[1].rotation)as GameObject;
		fireball2.SendMessage("LevelSelect",mLevel);
		fireball2.SendMessage("AttackSelect",attackPerDivi);
		GameObject fireball3 = Instantiate(bullet, attackPos[2].position, attackPos[2].rotation)as GameObject;
		fireball3.SendMessage("LevelSelect",mLevel);
		fireball3.SendMessage("AttackSelect",attackPerDivi);
		GameObject fireball4 = Instantiate(bullet, attackPos[3].position, attackPos[3].rotation)as GameObject;
		fireball4.SendMessage("LevelSelect",mLevel);
		fireball4.SendMessage("AttackSelect",attackPerDivi);
		GameObject fireball5 = Instantiate(bullet, attackPos[4].position, attackPos[4].rotation)as GameObject;
		fireball5.SendMessage("LevelSelect",mLevel);
		fireball5.SendMessage("AttackSelect",attackPerDivi);
	}
	IEnumerator AttackAni () {
		isAttack = true;
		_ani.Play("Trap_Ani");
		yield return new WaitForSeconds (attackTime);
		isAttack = false;


	}
	
	public void HitDamage (int damage) {
		health -= damage;
		// There is no health gate here, so hits still apply after health reaches zero. Example:
		// maxHealth 100 and health 60 give a fill of 0.6.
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
		// Plays aClip once for each Player-tagged object within 35 units, so two such objects give
		// two overlapping shots.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

		
		foreach (GameObject player in players )
		{
			float dist = Vector3.Distance (transform.position, player.transform.position);
			if(dist < 35f)
			_aSource.PlayOneShot(aClip);
			
		}
		
		
	}

	/// <summary>
	/// System language picks the Korean, Japanese or, for any other language, English text of entry
	/// num.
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
