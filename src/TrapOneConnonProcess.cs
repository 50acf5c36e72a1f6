/*
 * Runs a destructible trap that turns to face the player and fires one bullet per ShootBullet
 * call. Update turns it while Trap_Ani is not playing and starts AttackAni when idle, within
 * attackRange and with the player alive. At zero health it counts the trap, spawns trapDieFx, runs
 * the quest check if a ResultItemProcess is present and destroys root.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapOneConnonProcess : MonoBehaviour {
	public int health;
	public int maxHealth;
	public float attackTime;
	public GameObject cbtPrefab;
	public GameObject smokeFx;
    public GameObject trapDieFx;
	public Image healthBar;
	private Animation _ani;
	private float _distance;
	private Transform _playerPos;
    public GameObject root;
	public GameObject bullet;
	public Transform attackPos;
	private PlayerBase pBase;
	private bool isAttack;
	public Text itemName;
    public int mLevel = 1;
    public int attackPerDivi = 18;
    /// <summary>
    /// The default of 45 matches the fixed range of the other cannons, but it can be set per
    /// instance.
    /// </summary>
    public float attackRange = 45f;



	void Start () {
		_ani = GetComponent<Animation>();
		_playerPos = GameObject.FindGameObjectWithTag ("Player").transform;
		pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBase>();
        mLevel = PlayerData.Instance.playerLevel;


		Hpprocess ();
		itemName.text = MultiLanguage(232);
	}
	
	void Update () {
		_distance = Vector3.Distance (_playerPos.position, transform.position);
		if (!_ani.IsPlaying ("Trap_Ani")) {
			RotateToDir (transform,_playerPos);
		}
		if(!isAttack && _distance <attackRange && !pBase._isDie )
			StartCoroutine(AttackAni());
		if(health <=0) {
            
			PlayerData.Instance.trapCountNum ++;
			Instantiate(trapDieFx, transform.position , transform.rotation);
            // The quest check is optional here, unlike in StuffProcess, which needs a
            // ResultItemProcess.
            if (transform.GetComponent<ResultItemProcess>() != null)
            {
                transform.GetComponent<ResultItemProcess>().QuestCheckProcess();
            }
            Destroy(root);
		}
	
	}

	public void ShootBullet () {
		GameObject fireball = Instantiate(bullet, attackPos.position, attackPos.rotation)as GameObject;
        fireball.SendMessage("LevelSelect", mLevel);
        fireball.SendMessage("AttackSelect", attackPerDivi);
		// smokeFx is switched on with each shot and is not switched off in this class.
		smokeFx.SetActive (true);
	}
	private void RotateToDir (Transform self, Transform target)
	{
	
		Vector3 lookAtTargetPos= target.position - self.position;
		// Only the horizontal direction is kept, so the trap turns about its vertical axis and
		// does not tilt.
		Vector3 rotAmount = new Vector3 (lookAtTargetPos.x, 0, lookAtTargetPos.z);

		// A target straight above or below gives a zero vector, which LookRotation cannot use.
		if (rotAmount == Vector3.zero)
			return;

		// The turn rate is 720 × 0.2 = 144 degrees per second, so a target 90 degrees off is faced
		// in about 0.63 seconds.
		self.rotation = Quaternion.RotateTowards (self.rotation, Quaternion.LookRotation (rotAmount), (720f) * Time.deltaTime * 0.2f);

	}
	IEnumerator AttackAni () {
		isAttack = true;
		_ani.Play("Trap_Ani");
		yield return new WaitForSeconds (attackTime);
		isAttack = false;


	}
	
	public void HitDamage (int damage) {
		health -= damage;
		// Example: maxHealth 200 and health 150 give a fill of 0.75.
		healthBar.fillAmount =(float)health / (float)maxHealth;
		InitCBT(damage.ToString());
	}
	
	private void InitCBT (string text) {
		GameObject cbt= Instantiate(cbtPrefab);
		RectTransform cbtTransform= cbt.GetComponent<RectTransform>();
		// SetParent keeps world position, so the local transform is reset to the prefab's values.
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
