/*
 * Runs a boss enemy's behaviour each frame from a set of boolean flags. Update measures the
 * distance to the player and to the current patrol point, then chooses to patrol, chase, wait,
 * turn, attack or escape. A single countdown, coolTime, decides both when a new patrol point is
 * picked and when SelectAction may run. The public hooks (WaitOn, RushOn, BackOn and the
 * PlayerSightProcess methods) are not called here; they set flags or deal area damage that Update
 * and the rest of the class then act on. Start must follow Awake, because EnemyHpProcess needs the
 * manager from Awake and the text found in Start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class NetBossProcess : MonoBehaviour {
	/// <summary>
	/// Needs at least four entries; EnemyBulletDamage maps bulletTypeNum 0, 1, 3 and 2 to indices
	/// 0, 1, 2 and 3.
	/// </summary>
	public GameObject[] longHitFx;
	public Transform hitFxPos;
	/// <summary>
	/// NetBulletMove sets this just before it calls EnemyBulletDamage, which reads it.
	/// </summary>
	public int bulletTypeNum;

	/// <summary>
	/// EnemyHpProcess overwrites these three values at Start. attackPerDivi is an integer divisor
	/// for outgoing damage, so a zero would throw.
	/// </summary>
	public int mLevel = 1;
	public int healthPerMulti = 5;
	public int attackPerDivi = 10;

	public float rushSpeed = 25f;

	public int monsterNumber;
	public int health = 100;
	public int maxHealth = 100;
	
	public float maxTime = 3f;
	/// <summary>
	/// SelectAction overwrites this for each attack; it is the delay before WaitOff ends a wait.
	/// </summary>
	public float waitTime = 1f;
	public float chaseDist = 35f;
	
	/// <summary>
	/// Index 0 is the melee hit sound, 1 the death sound and 2 the scream, so at least three clips
	/// are needed.
	/// </summary>
	public AudioClip[] aClip;
	private AudioSource _aSource;
	public string monsteName;
	
	public GameObject cbtPrefab;
	public GameObject dieFxPrefab;
	public GameObject hitDelFxPrefab;
	public GameObject dashFx;
	public GameObject groundfx;
	public GameObject groundDamageFxPrefab;
	public GameObject longDamageFxPrefab;
	
	public GameObject[] dummyFx;

	public string attack01;
	public string attack02;
	public string attack03;

	/// <summary>
	/// Counts down in Update. A negative value allows SelectAction; a value at or below zero in
	/// Patrol picks a new patrol point.
	/// </summary>
	public float coolTime;
	public float attackDist;
	
	private Animation _camAni;
	private NetPlayerBase nBase;
	private NavMeshAgent nvAgent;
	private Animation _ani;
	private Transform playerPos;
	
	private Transform monsterPos;
	private CharacterController _cc;
	
	private NetMonsterManager nManager;
	
	private Transform attackPos;
	/// <summary>
	/// Index 0 is detached from the boss in Start so the points stay fixed in the world; 1 and 2
	/// are its children.
	/// </summary>
	private Transform[] patrolPos = new Transform[3];
	private Transform[] escapePos = new Transform[4];
	
	/// <summary>
	/// These stay children of the boss, so long-attack spawn points move and turn with it.
	/// </summary>
	private Transform[] longAttackPos = new Transform[5];

	private int patrolIndex;
	private float patrolDistance;
	/// <summary>
	/// Recomputed only while alive; after death the last value is still used by the rush and
	/// chaseDist checks.
	/// </summary>
	public float distance;

	private int escapeNum;
	private float escapemaxTime;
	private float escapeTime;

	private Text levelText;
	private Image healthBar;
	private Transform bulletTarget;
	
	public bool isAttack;
	public bool isEscape;
	public bool isChase;
	public bool isPtrol;
	public bool isDie;
	public bool isWait;
	public bool isTurn;
	public bool isCritical;
	public bool isRush;

	public bool istemp;
	public bool isQuestBoss;
	private bool isBigAttack;
	private bool isBack;
	
	public bool isDummyFx;
	public bool isExp;
	public bool isScream;
	public bool isFirstAttack;
	
	void Awake () {
		_aSource = GetComponent<AudioSource>();
		
		nvAgent = transform.GetComponent<NavMeshAgent>();
		_ani = transform.GetComponent<Animation>();
		monsterPos = gameObject.GetComponent<Transform>();
		_cc = transform.GetComponent<CharacterController>();
		// Find returns null if no object has this name, and GetComponent on null throws here.
		nManager = GameObject.Find("NetBossMansterManager").GetComponent<NetMonsterManager>();
		
		// Attack03 and the death clip sit on layer 3, above the layer-2 attacks, so they take
		// blending priority.
		_ani[attack01].layer = 2;
		_ani[attack02].layer = 2;
		
		_ani[attack03].layer = 3;
		_ani["NetDie"].layer = 3;
		
		_ani["Idle"].speed = 0.5f;
		_ani["Run"].speed = 0.5f;
		_ani["NetDie"].speed = 0.3f;
	}
	
	void Start () {
		bulletTarget = GameObject.Find("BulletTarget").transform;
		_camAni = GameObject.Find("CameraRotate").transform.GetComponent<Animation>();		
		nBase = GameObject.FindGameObjectWithTag("Player").GetComponent<NetPlayerBase>();

		playerPos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>();
		
		levelText = transform.FindChild("EnemyCanvas").FindChild("Link_LevelText").GetComponent<Text>();
		
		attackPos = transform.FindChild("AttackPos").transform;
		
		escapePos[0] = GameObject.Find("EscapePos01").transform;
		escapePos[1] = GameObject.Find("EscapePos02").transform;
		escapePos[2] = GameObject.Find("EscapePos03").transform;
		escapePos[3] = GameObject.Find("EscapePos04").transform;
		
		patrolPos[0] = transform.FindChild("PatrolPos01").transform;
		patrolPos[1] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos02").transform;
		patrolPos[2] = transform.FindChild("PatrolPos01").transform.FindChild("PatrolPos03").transform;
		
		longAttackPos[0] = transform.FindChild("LongAttackPos01").transform;
		longAttackPos[1] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos02").transform;
		longAttackPos[2] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos03").transform;
		longAttackPos[3] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos04").transform;
		longAttackPos[4] = transform.FindChild("LongAttackPos01").transform.FindChild("LongAttackPos05").transform;
		
		// Unparenting the root patrol point also carries points 1 and 2 with it, keeping all three
		// out of the boss's movement.
		patrolPos[0].parent = null;
		
		coolTime = maxTime;
		
		nvAgent.stoppingDistance = 0f;
		
		// The integer Range excludes its upper bound, giving 0–3 and 0–2, which are valid indices
		// for both arrays.
		escapeNum = UnityEngine.Random.Range(0,4);
		patrolIndex = UnityEngine.Random.Range(0,3);

		// Picked once, so every escape lasts the same duration and heads to the same escape point.
		escapemaxTime = UnityEngine.Random.Range(1f,3f);
		escapeTime = escapemaxTime;
		
		// Must come after levelText is found above, because EnemyHpProcess writes to it.
		EnemyHpProcess();
	}
	
	void Update () {
		if(isDie == false){
			distance = Vector3.Distance(playerPos.position,transform.position);
			patrolDistance = Vector3.Distance(patrolPos[patrolIndex].position,transform.position);
			
			// WaitOff is queued every frame while waiting; the first call ends the wait and cancels
			// the rest, so none fires after the wait to undo TurnOff.
			if(isWait == true && isTurn == false){
				// Setting isChase blocks the Chase branch below for the whole wait.
				isChase = true;
				
				_ani.Play("Idle",PlayMode.StopAll);
				Invoke("WaitOff",waitTime);
			}
			
			// After a wait, the boss turns toward the player for a moment while in range. Out of
			// range with no chase lock, the turn ends at once.
			if(isTurn == true && isWait == false){
				
				if(distance > attackDist && isChase == false){
					isTurn = false;
				}
				
				if(distance < attackDist){
					TurnAction();
					Invoke("TurnOff",0.1f);
				}
			}

			// The nested isPtrol test always passes, because the flag is set on the line just
			// before it.
			if(distance > chaseDist && isWait == false && isTurn == false){
				isPtrol = true;
				isChase = false;
				if(isPtrol == true){
					Patrol();
				}
			}
			
			// Chase does not set isChase, so it is issued again every frame while these conditions
			// hold.
			if(distance < chaseDist && distance > attackDist && isWait == false && isTurn == false && isChase==false && isEscape == false && isAttack == false){
				Chase();
			}
			
			if(distance < attackDist && isWait == false && isTurn == false && coolTime < 0){
				SelectAction();
			}
			
			// While any attack clip plays, isChase locks out Chase and the agent stays stopped.
			if (_ani.IsPlaying(attack01) || _ani.IsPlaying(attack02) || _ani.IsPlaying(attack03) )
			{
				isChase = true;
				nvAgent.Stop();
			}
			
			if(isBack == true){
				MKnockBack(-22f);
			}
		}
		
		// Moves forward at 8 units/s while turning toward the escape point, until escapeTime runs
		// out and is reset.
		if(isEscape == true && escapeTime >= 0f){
			escapeTime -= Time.deltaTime;
			
			isChase = false;
			
			nvAgent.Stop();
			
			MKnockBack(8f);
			
			RotateToDir(monsterPos,escapePos[escapeNum]);
			
			_ani.Play("Run",PlayMode.StopAll);
			
			if(escapeTime <= 0f){
				isEscape = false;
				escapeTime = escapemaxTime;
			}
		}
		
		// Stops counting once negative, so coolTime < 0 stays true until SelectAction or Patrol
		// resets it.
		if(coolTime >= 0){
			coolTime -= Time.deltaTime;
		}

		if(health <= 0){
			// The death sound plays only on the first frame, because isDie is set after this
			// check.
			if(isDie == false){
				_aSource.PlayOneShot(aClip[1]);
			}
			
			isDie = true;
			nvAgent.Stop();
			isChase = false;
			isAttack = false;
			isEscape = false;
			isBigAttack = false;
			isRush = false;
			
			isWait = false;
			isTurn = false;
			
			// Repeats every frame, sliding back at 5 units/s, until EnemyDie removes the object.
			_ani.Play("NetDie",PlayMode.StopAll);
			MKnockBack(-5f);
		}
		
		// While the player is dead or in a dialog, the boss is forced to patrol. Setting chaseDist
		// to 0 afterwards cancels the 20 that Patrol set, so the boss never chases.
		if(nBase._isDie == true || nBase._isDialog == true){
			isAttack = false;
			isChase = false;		
			isPtrol = true;
			Patrol();
			
			chaseDist = 0f;
			
			isRush = false;
			
			if(dashFx != null){
				dashFx.SetActive(false);
			}
			
			if(isDummyFx == true){
				dummyFx[0].SetActive(false);
				dummyFx[1].SetActive(false);
			}
			
		}else{
			// isFirstAttack, set by bullet and special damage, widens pursuit to 80 until the
			// player is more than 80 away.
			if(isPtrol == false && isFirstAttack == false){
				chaseDist = 35f;
			}
			
			if(isFirstAttack == true){
				chaseDist = 80f;
			}
			
			if(distance > 80f){
				isFirstAttack = false;
			}
		}
		
		// Drives the boss forward at rushSpeed while the player is within 20, and drops the chase
		// lock.
		if(isRush == true && distance < 20f){
			isChase = false;
			MKnockBack(rushSpeed);
		}
	}

	/// <summary>
	/// Sets chaseDist to 20 while patrolling; Update restores 35 only once isPtrol is false. With
	/// maxTime 3, a new random point is chosen about every 3 s. patrolDistance is the value Update
	/// measured this frame.
	/// </summary>
	void Patrol(){
		if(nBase._isDie == false){
			chaseDist = 20f;
		}
		
		if(nBase._isDie == true){
			chaseDist = 0f;
		}
		
		nvAgent.Resume();
		
		if(coolTime <= 0){
			coolTime = maxTime;
			patrolIndex = UnityEngine.Random.Range(0,3);
			
			nvAgent.stoppingDistance = 0f;
		}

		if(coolTime > 0 && patrolDistance >= 0.1f){
			_ani.Play("Run",PlayMode.StopAll);
			nvAgent.destination = patrolPos[patrolIndex].position;
		}else{
			_ani.Play("Idle");
		}
	}
	
	void Chase(){
		isPtrol = false;
		// Uses the same 3.5 as the melee hit radius in PlayerSightProcessAttack.
		nvAgent.stoppingDistance = 3.5f;
		nvAgent.destination = playerPos.position;
		_ani.Play("Run");
		nvAgent.Resume();
	}

	/// <summary>
	/// Resets the cooldown even when an escape is already running. A roll of 0–24 (25%) starts an
	/// escape, and 25–99 an attack. isAttack is cleared within the same call, so it never lasts
	/// between frames.
	/// </summary>
	void SelectAction(){
		coolTime = maxTime;
		
		if(isAttack == false && isEscape == false){
			int actionRoll = UnityEngine.Random.Range(0,100);
			
			if(actionRoll < 25){
				isEscape = true;
			}
			
			if(actionRoll >= 25){
				isAttack = true;
			}
		}
		
		if(isAttack == true){
			int attackNum = UnityEngine.Random.Range(0,3);
			
			if(attackNum == 0){
				_ani.Play(attack01,PlayMode.StopAll);
				// The wait times give each attack a matching recovery delay once WaitOn starts the
				// wait.
				waitTime = 0.4f;
			}
			
			if(attackNum == 1){
				_ani.Play(attack02,PlayMode.StopAll);
				waitTime = 0.7f;
			}
			
			if(attackNum == 2){
				if(isScream == true){
					_aSource.PlayOneShot(aClip[2]);
				}
				_ani.Play(attack03,PlayMode.StopAll);
				waitTime = 2.5f;
			}
			
			isAttack = false;
		}
	}

	void WaitOff(){
		// Cancels every WaitOff still queued, since Update queues one per frame during a wait.
		CancelInvoke("WaitOff");
		isWait = false;
		isTurn = true;
		
		isChase = false;
	}
	
	/// <summary>
	/// May be queued once per frame while turning; each call only clears the flag.
	/// </summary>
	void TurnOff(){
		isTurn = false;
	}
	
	void TurnAction(){
		nvAgent.Stop();
		_ani.Play("Run",PlayMode.StopAll);
		RotateToDir(transform,playerPos.transform);
	}
	
	public void WaitOn(){
		isWait = true;
	}
	
	/// <summary>
	/// Zeroing y limits the rotation to yaw. A zero direction is skipped because LookRotation needs
	/// a non-zero vector. The rate is 360°/s, so about 6° per frame at 60 fps.
	/// </summary>
	void RotateToDir (Transform self, Transform target)
	{
		Vector3 heading = target.position - self.position;
		
		Vector3 direction = new Vector3(heading.x,0,heading.z);
		
		if(direction == Vector3.zero){
			return;
		}
		
		self.rotation = Quaternion.RotateTowards(self.rotation,Quaternion.LookRotation(direction),720*Time.deltaTime*0.5f);
	}
	
	/// <summary>
	/// Moves along the local forward axis at speed units/s, and a negative speed moves backward.
	/// CharacterController.Move respects collisions but adds no gravity.
	/// </summary>
	void MKnockBack (float speed)
	{
		Vector3 moveVector = Vector3.zero;
		moveVector = new Vector3 (0, 0, 1);
		moveVector = transform.TransformDirection (moveVector);
		moveVector *= speed;
		moveVector.y = 0;
		_cc.Move (moveVector * Time.deltaTime);
	}
	
	public void LevelSelect(int level){
		mLevel = level;
	}
	
	public void AttackSelect(int attackPer){
		attackPerDivi = attackPer;
	}
	
	public void HealthSelect(int healthPer){
		healthPerMulti = healthPer;
	}
	
	public void DungoenExp(){
		isExp = true;
	}
	
	public void CriticalProcess(){
		isCritical = true;
	}
	
	public void SturnProcess(){
		
	}
	
	public void SpeedDown(){
		
	}

	public void EnemyDamage(int damage){
		// The reduction scales with level. At mLevel 10, defencePer falls between 0 and 5, so a 200
		// damage hit loses up to 10 points (200*5*0.01). The int cast truncates.
		float defencePer = UnityEngine.Random.Range(0,mLevel*0.5f);
		damage -= (int)(damage*defencePer*0.01f);
		
		if(isDie == false){
			// Health can go below zero; Update treats any value at or below zero as death.
			health = health - damage;
			isRush = false;
			healthBar.fillAmount = (float)health / (float)maxHealth;
			EnemyHudView(damage);
		}
	}
	
	/// <summary>
	/// Uses the same reduction and health update as EnemyDamage.
	/// </summary>
	public void EnemyUpperDamage(int damage){
		float defencePer = UnityEngine.Random.Range(0,mLevel*0.5f);
		damage -= (int)(damage*defencePer*0.01f);
		
		if(isDie == false){
			health = health - damage;
			isRush = false;		
			healthBar.fillAmount = (float)health / (float)maxHealth;
			EnemyHudView(damage);
		}
	}
	
	public void EnemyBulletDamage(int damage){

		float defencePer = UnityEngine.Random.Range(0,mLevel*0.5f);
		damage -= (int)(damage*defencePer*0.01f);
		
		if(isDie == false){
			// Type 3 uses index 2 and type 2 uses index 3.
			if(bulletTypeNum == 0){
				Instantiate(longHitFx[0],hitFxPos.position,Quaternion.identity);
			}
			
			if(bulletTypeNum == 1){
				Instantiate(longHitFx[1],hitFxPos.position,Quaternion.identity);
			}

			if(bulletTypeNum == 3){
				Instantiate(longHitFx[2],hitFxPos.position,Quaternion.identity);
			}
			
			if(bulletTypeNum == 2){
				Instantiate(longHitFx[3],hitFxPos.position,Quaternion.identity);
			}
			
			health = health - damage;
			isRush = false;	
			healthBar.fillAmount = (float)health / (float)maxHealth;
			EnemyHudView(damage);
			
			// Clearing these flags and setting isFirstAttack makes the boss re-engage and extends
			// its pursuit range to 80.
			isTurn = false;
			
			isPtrol = false;
			
			isChase = false;
			isFirstAttack = true;
			
			
		}
	}
	
	public void EnemySpecialDamage(int damage){
		float defencePer = UnityEngine.Random.Range(0,mLevel*0.5f);
		damage -= (int)(damage*defencePer*0.01f);
		
		// The hit is ignored completely while escaping. isBigAttack selects the big-hit text style
		// in EnemyHudView.
		if(isEscape == false && isDie == false){
			isBigAttack = true;
			isRush = false;
			isFirstAttack = true;
			health = health - damage;
			healthBar.fillAmount = (float)health / (float)maxHealth;
			EnemyHudView(damage);
		}
	}
	
	/// <summary>
	/// Each flag applies to a single hit and is then reset. If a hit is both critical and big, none
	/// of the three branches runs and no text appears.
	/// </summary>
	void EnemyHudView(int damage){
		healthBar.fillAmount = (float)health / (float)maxHealth;
		
		////////////Hud//////////////////////////////////
		if(isCritical == false && isBigAttack == false){
			InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");	
		}
		
		if(isCritical == true && isBigAttack == false){
			InitCBT("Criti"+damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");	
		}
		
		if(isBigAttack == true && isCritical == false){
			InitCBT(damage.ToString()).GetComponentInChildren<Animator>().SetTrigger("Crit");	
		}
		
		isCritical = false;
		isBigAttack = false;		
	}
	
	/// <summary>
	/// SetParent keeps the world position by default, so the prefab's local transform is copied
	/// back after parenting. The text is removed after 0.8 s.
	/// </summary>
	GameObject InitCBT(string text) {
		GameObject cbtObj = Instantiate(cbtPrefab) as GameObject;
		RectTransform cbtRect = cbtObj.GetComponent<RectTransform>();
		
		cbtObj.transform.SetParent(transform.FindChild("EnemyCanvas"));
		
		cbtRect.transform.localPosition = cbtPrefab.transform.localPosition;
		cbtRect.transform.localScale = cbtPrefab.transform.localScale;
		cbtRect.transform.localRotation = cbtPrefab.transform.localRotation;
		
		cbtObj.GetComponent<Text>().text = text;
		
		Destroy(cbtObj.gameObject,0.8f);
		
		return cbtObj;
	}
	
	/// <summary>
	/// Damage scales with the player's base health. With baseHealth 1000 and attackPerDivi 20:
	/// plusHealth is 2000–2200, giving 100–110, plus addDamage of 0 to mLevel−1. Every
	/// Player-tagged object within 3.5 of attackPos is hit.
	/// </summary>
	public void PlayerSightProcessAttack(){
		_aSource.PlayOneShot(aClip[0]);
		int addDamage = UnityEngine.Random.Range(0,mLevel);
		
		int plusHealth = PlayerData.Instance.baseHealth + (int)(UnityEngine.Random.Range(PlayerData.Instance.baseHealth,PlayerData.Instance.baseHealth*1.2f));
		
		int attackDamage = (plusHealth/attackPerDivi)+addDamage;
		
		foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")){
			float dist = Vector3.Distance(attackPos.position,player.transform.position);
			
			if(dist < 3.5f){
					player.SendMessage("PlayerDamage",attackDamage);
					Instantiate(hitDelFxPrefab,bulletTarget.position,bulletTarget.rotation);
			}
		}
	}
	
	public void GroundFx(){
		_camAni.Play("CameraBigAttackMove");
		Instantiate(groundfx,transform.position,transform.rotation);
	}
	
	public void GroundAttackFx(){
		_camAni.Play("CameraBigAttackMove");
		Instantiate(groundfx,attackPos.position,attackPos.transform.rotation);
	}
	
	public void PlayerSightProcessGroundAttack(){
		_camAni.Play("CameraBigAttackMove");
		// addDamage ranges from mLevel to 2·mLevel−1. The normal boss hits within 7 of itself, and
		// the quest boss within 8 of attackPos. The ground effect spawns once for each Player
		// object, whether or not it was hit.
		int addDamage = UnityEngine.Random.Range(mLevel,mLevel*2);
		
		int plusHealth = PlayerData.Instance.baseHealth + (int)(UnityEngine.Random.Range(PlayerData.Instance.baseHealth,PlayerData.Instance.baseHealth*1.2f));
		
		int attackDamage = (plusHealth/attackPerDivi)+addDamage;
		
		foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")){
		
			if(isQuestBoss == false){
				float dist = Vector3.Distance(transform.position,player.transform.position);
				
				if(dist < 7f){
						player.SendMessage("PlayerDamage",attackDamage);
						Instantiate(hitDelFxPrefab,bulletTarget.position,bulletTarget.rotation);
				}
				Instantiate(groundDamageFxPrefab,transform.position,transform.rotation);
			}
			
			if(isQuestBoss == true){
				float dist = Vector3.Distance(attackPos.position,player.transform.position);
				
				if(dist < 8f){
						player.SendMessage("PlayerDamage",attackDamage);
						Instantiate(hitDelFxPrefab,bulletTarget.position,bulletTarget.rotation);
				}
				Instantiate(groundDamageFxPrefab,attackPos.position,attackPos.rotation);
			}
		}
	}
	
	/// <summary>
	/// Radius 6 around the boss, with the same damage formula as the ground attack.
	/// </summary>
	public void PlayerSightProcessCenterGroundAttack(){
		_camAni.Play("CameraBigAttackMove");
		int addDamage = UnityEngine.Random.Range(mLevel,mLevel*2);
		
		int plusHealth = PlayerData.Instance.baseHealth + (int)(UnityEngine.Random.Range(PlayerData.Instance.baseHealth,PlayerData.Instance.baseHealth*1.2f));
		
		int attackDamage = (plusHealth/attackPerDivi)+addDamage;
		
		foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player")){
			float dist = Vector3.Distance(transform.position,player.transform.position);
			
			if(dist < 6f){
					player.SendMessage("PlayerDamage",attackDamage);
					Instantiate(hitDelFxPrefab,bulletTarget.position,bulletTarget.rotation);
			}
		}
	}
	
	/// <summary>
	/// The spawned object gets the level and divisor by SendMessage, so it needs LevelSelect and
	/// AttackSelect receivers.
	/// </summary>
	public void PlayerSightProcessLongAttack01(){
		GameObject longObj = Instantiate(longDamageFxPrefab,longAttackPos[0].position,longAttackPos[0].rotation) as GameObject;
		
		longObj.SendMessage("LevelSelect",mLevel);
		longObj.SendMessage("AttackSelect",attackPerDivi);
	}
	
	public void PlayerSightProcessLongAttack02(){
		GameObject longObj = Instantiate(longDamageFxPrefab,longAttackPos[1].position,longAttackPos[1].rotation) as GameObject;
		longObj.SendMessage("LevelSelect",mLevel);
		longObj.SendMessage("AttackSelect",attackPerDivi);
	}
	
	public void PlayerSightProcessLongAttack03(){
		GameObject longObj = Instantiate(longDamageFxPrefab,longAttackPos[2].position,longAttackPos[2].rotation) as GameObject;
		longObj.SendMessage("LevelSelect",mLevel);
		longObj.SendMessage("AttackSelect",attackPerDivi);
	}
	
	public void PlayerSightProcessLongAttack04(){
		GameObject longObj = Instantiate(longDamageFxPrefab,longAttackPos[3].position,longAttackPos[3].rotation) as GameObject;
		longObj.SendMessage("LevelSelect",mLevel);
		longObj.SendMessage("AttackSelect",attackPerDivi);
	}
	
	public void PlayerSightProcessLongAttack05(){
		GameObject longObj = Instantiate(longDamageFxPrefab,longAttackPos[4].position,longAttackPos[4].rotation) as GameObject;
		longObj.SendMessage("LevelSelect",mLevel);
		longObj.SendMessage("AttackSelect",attackPerDivi);
	}
	
	/// <summary>
	/// Uses the ground-damage prefab at the first long-attack point instead of the long-attack
	/// prefab.
	/// </summary>
	public void PlayerSightProcessLongAttack06(){
		GameObject longObj = Instantiate(groundDamageFxPrefab,longAttackPos[0].position,longAttackPos[0].rotation) as GameObject;
		longObj.SendMessage("LevelSelect",mLevel);
		longObj.SendMessage("AttackSelect",attackPerDivi);
	}
	
	public void DummyFxOn(){
		dashFx.SetActive(true);
	}
	
	public void DummysFxOn(){
		dummyFx[0].SetActive(true);
		dummyFx[1].SetActive(true);
	}
	
	public void DummysFxOff(){
		dummyFx[0].SetActive(false);
		dummyFx[1].SetActive(false);
	}
	
	/// <summary>
	/// dashFx must be assigned here, unlike in Update, which checks it for null.
	/// </summary>
	public void RushOn(){
		isRush = true;
		dashFx.SetActive(true);
	}
	
	public void RushOff(){
		isRush = false;
		dashFx.SetActive(false);
	}
	
	public void BackOn(){
		isBack = true;
	}
	
	public void BackOff(){
		isBack = false;
	}
	
	public void SoundOn(){
		_camAni.Play("CameraBigAttackMove");
		_aSource.PlayOneShot(aClip[2]);
	}
	
	public void EnemyDie() {
		// Notifies the manager before the object is destroyed.
		MonsterDieResult();
		
		Instantiate(dieFxPrefab,transform.position,Quaternion.identity);
		
		Destroy(this.gameObject);
		
	}
	
	void MonsterDieResult(){
		nManager.ReMonsterSpawn();
		nManager.ResultItemProcess();
	}
	
	void EnemyHpProcess(){
		// More items mean a higher level, more health and a smaller divisor, so more damage. With
		// itemPlusCount 3 the divisor is 21; with 12 it would be 12, which is clamped to 15.
		mLevel = PlayerData.Instance.playerLevel+nManager.itemPlusCount;
		healthPerMulti = 90;
		attackPerDivi = 24 - nManager.itemPlusCount;
		
		if(attackPerDivi <= 15){
			attackPerDivi = 15;
		}
		
		levelText.text = "Lv"+mLevel+"  "+MultiLanguage(monsterNumber);
		// Equals baseHp·(90 + 10·itemPlusCount); for example, baseHp 50 with 2 items gives 5500.
		// playerLevel must be at least 1 to index the table.
		maxHealth = DataManager.Instance.eData.MonsterData[PlayerData.Instance.playerLevel-1].monsterBaseHp*healthPerMulti +
		DataManager.Instance.eData.MonsterData[PlayerData.Instance.playerLevel-1].monsterBaseHp*(nManager.itemPlusCount*10);
		
		
		health = maxHealth;
	}
	
	/// <summary>
	/// Korean and Japanese system languages pick their own fields, and any other language falls
	/// back to English. num must be a valid LanguageData index.
	/// </summary>
	public string MultiLanguage(int num) {
		string tempStr = string.Empty;

		if(Application.systemLanguage == SystemLanguage.Korean){
			tempStr = DataManager.Instance.eData.LanguageData[num].korLanguage;
		}

		else if(Application.systemLanguage == SystemLanguage.Japanese){
			tempStr = DataManager.Instance.eData.LanguageData[num].jarLanguage;
		}
		
		else{
			tempStr = DataManager.Instance.eData.LanguageData[num].engLanguage;
		}
		
		return tempStr;
	}
}
