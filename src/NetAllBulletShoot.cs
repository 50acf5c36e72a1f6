/*
 * Drives one projectile. After DelayTime it locks onto the nearest BulletTarget and then either
 * homes in, turns once and flies straight, or, as a cannon shell, follows a ballistic arc toward
 * the Player. Damage on a Player hit grows with the local player's baseHealth and level and is
 * divided by a divisor that shrinks as the monster manager's item count grows. Depending on its
 * flags, landing on Ground or a Wall either just bursts or damages every Player within 2.5 units.
 * Once selfBoomTime is reached, it destroys itself.
 */
using UnityEngine;
using System.Collections;

public class NetAllBulletShoot : MonoBehaviour
{
	[HideInInspector]
	public int mLevel;
	/// <summary>
	/// Damage divisor. Start sets it to 23 minus the monster manager's itemPlusCount, never below
	/// 15.
	/// </summary>
	[HideInInspector]
	public int attackPerDivi;
	public float selfBoomTime = 4f;
	public float bulletspeed = 1f;
	public float DelayTime;
	/// <summary>
	/// Most degrees a guided shot turns toward its target per frame.
	/// </summary>
	float bulletturn = 45f;

	/// <summary>
	/// Launch angle in degrees for the cannon arc. It must stay strictly between 0 and 90 so that
	/// sin(2θ) in SimulateProjectile is not zero.
	/// </summary>
	public float connonfiringAngle = 45f;
	public float connongravity = 9.8f;

	public GameObject BulletHitTypeFx;
	public GameObject groundFxPrefab;

	Rigidbody objectRigidBody;

	Transform Projectile;
	GameObject _player;

	Transform target;	
	Transform targetPlayer;

	NetPlayerBase pBase;
	NetMonsterManager nManager;

	float boomTime= 0f;
	public bool isGuided = false;
	public bool isCannon = false;
	bool isLook = false;
	/// <summary>
	/// When true, the shot passes through Players and instead deals area damage where it lands on
	/// Ground or a Wall.
	/// </summary>
	public bool isUnPlayer = false;
	/// <summary>
	/// When true, an unguided shot keeps its spawn rotation instead of turning once toward its
	/// target.
	/// </summary>
	public bool isBaseShoot = false;
	/// <summary>
	/// When true, Wall contacts are ignored and the shot flies on.
	/// </summary>
	public bool isUnWall = false;

	/// <summary>
	/// Caches the object tagged Player and the scene object named "NetBossMansterManager". Both
	/// must exist when the projectile spawns, or the GetComponent calls on them throw.
	/// </summary>
	void Awake(){
		_player = GameObject.FindGameObjectWithTag ("Player");
		pBase = GameObject.FindGameObjectWithTag ("Player").GetComponent<NetPlayerBase>();
		objectRigidBody = transform.GetComponent<Rigidbody>();
		Projectile = transform;
		nManager = GameObject.Find ("NetBossMansterManager").GetComponent<NetMonsterManager>();
		targetPlayer = GameObject.FindGameObjectWithTag("Player").transform;
	}
	/// <summary>
	/// Overwrites mLevel and attackPerDivi, so LevelSelect and AttackSelect only take effect if
	/// called after Start. For example, itemPlusCount 3 gives 20, and itemPlusCount 10 gives 13,
	/// which is raised to 15.
	/// </summary>
	void Start(){
		attackPerDivi = (23 - nManager.itemPlusCount);
		if (attackPerDivi <= 15) {
			attackPerDivi = 15;
		}
		mLevel = PlayerData.Instance.playerLevel;
		objectRigidBody = transform.GetComponent<Rigidbody>();
		StartCoroutine(Fire());
		if (isCannon) {
			StartCoroutine(SimulateProjectile());
		}
	}

	// Update is called once per frame
	void Update () {
		boomTime += Time.deltaTime;
		if (boomTime >= selfBoomTime) {
			BoomSelf ();
		}
		// target stays null until Fire finishes after DelayTime, so until then the projectile does
		// not move; with no BulletTarget it never moves and only selfBoomTime ends it.
		if(target == null || objectRigidBody == null) {
			return;
		}

		if (isGuided) {
			// Speed is bulletspeed plus one frame's deltaTime, so it barely changes with frame
			// rate.
			objectRigidBody.velocity = transform.forward * ((Time.deltaTime)+bulletspeed);
			Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
			objectRigidBody.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, bulletturn));
		} else {
			if (!isLook) {
				if (!isBaseShoot) {
					Quaternion targetRotation = Quaternion.LookRotation (target.position - transform.position);
					// 720 degrees is more than any turn needs, so the shot snaps to face its
					// target once, and isLook stops it from turning again.
					objectRigidBody.MoveRotation (Quaternion.RotateTowards (transform.rotation, targetRotation, 720f));
					isLook = true;
				}
			}
			transform.Translate (0, 0, bulletspeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Picks the BulletTarget closest by squared distance, which ranks targets the same way as true
	/// distance without a square root.
	/// </summary>
	IEnumerator Fire()
	{
		yield return new WaitForSeconds(DelayTime);

		float distance = Mathf.Infinity;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("BulletTarget")) 
		{
			float diff = (go.transform.position - this.transform.position).sqrMagnitude;
			if (diff < distance 
			    )
			{
				distance = diff;
				target = go.transform;
			}
		}
	}
	/// <summary>
	/// Damages each Player within 2.5 units and spawns the hit fx on each one. Example with
	/// baseHealth 100, attackPerDivi 20 and mLevel 5: the float Random.Range gives 100 to 120, so
	/// calcValue is 200 to 220. Integer division gives 10 or 11, and Random.Range(0, 5) adds 0 to
	/// 4.
	/// </summary>
	public void PlayerSightProcessAttack()
	{
		int plusValue = Random.Range(0, mLevel);
		int calcValue = (PlayerData.Instance.baseHealth + (int)(Random.Range ((PlayerData.Instance.baseHealth), (PlayerData.Instance.baseHealth*1.2f))));
		int playerDamage = (calcValue / attackPerDivi) + plusValue;

		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

		foreach (GameObject go in players) 
		{
			float distance = Vector3.Distance(transform.position, go.transform.position);
			if (distance < 2.5f) 
			{
				go.SendMessage ("PlayerDamage", playerDamage);
				Instantiate (BulletHitTypeFx, go.transform.position, go.transform.rotation);
			} 
		}
	}
	void OnTriggerEnter(Collider Other) {
		// Hits are ignored while the player hit is big-attacking; the damage goes to that player.
		if(Other.gameObject.tag == "Player" && isUnPlayer == false && Other.GetComponent<NetPlayerBase>()._isBigAttacking == false) {
			int plusValue = Random.Range(0, mLevel);
			int calcValue = (PlayerData.Instance.baseHealth + (int)(Random.Range ((PlayerData.Instance.baseHealth), (PlayerData.Instance.baseHealth*1.2f))));
			int playerDamage = (calcValue / attackPerDivi) + plusValue;

			isLook = false;
			Instantiate (BulletHitTypeFx, transform.position , transform.rotation);
			Other.transform.SendMessage("PlayerDamage", playerDamage);
			Destroy (	gameObject);
		}
		// Shots with isUnPlayer spawn upright fx at Quaternion.identity and damage the area around
		// them. Other shots burst using their own rotation.
		if(Other.transform.tag == "Ground") {
			if (isUnPlayer == false) {
				Instantiate (groundFxPrefab, transform.position, transform.rotation);
				Destroy (gameObject);
			}
			if (isUnPlayer == true) {
				Instantiate (groundFxPrefab, transform.position, Quaternion.identity);
				PlayerSightProcessAttack ();
				Destroy (gameObject);
			}
		}
		if(Other.transform.tag == "Wall") {
			if (isUnWall == false) {
				if (isUnPlayer == false) {
					Instantiate (groundFxPrefab, transform.position, transform.rotation);
					Destroy (gameObject);
				}
				if (isUnPlayer == true) {
					Instantiate (groundFxPrefab, transform.position, Quaternion.identity);
					PlayerSightProcessAttack ();
					Destroy (gameObject);
				}
			} 
		}
	}

	/// <summary>
	/// Uses the range formula d = v²·sin(2θ)/g, so projectile_Velocity is v² and its square root is
	/// the launch speed. Example: d = 10, θ = 45° and g = 9.8 give v² = 98, v ≈ 9.9, Vx = Vy ≈ 7.0
	/// and a flight of about 1.43 s. Each frame the shell moves along local z at Vx and along local
	/// y at Vy minus g·t, measured from the facing set toward the player.
	/// </summary>
	IEnumerator SimulateProjectile(){

		yield return new WaitForSeconds(DelayTime);


		Projectile.position = transform.position + new Vector3(0, 0, 0);

		float target_Distance = Vector3.Distance(Projectile.position, targetPlayer.position);
		float projectile_Velocity = target_Distance / (Mathf.Sin(2 * connonfiringAngle * Mathf.Deg2Rad) / connongravity);

		float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(connonfiringAngle * Mathf.Deg2Rad);
		float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(connonfiringAngle * Mathf.Deg2Rad);

		float flightDuration = target_Distance / Vx;

		Projectile.rotation = Quaternion.LookRotation(targetPlayer.position - Projectile.position);

		float elapse_time = 0;

		while (elapse_time < flightDuration)
		{
			Projectile.Translate(0, (Vy-(connongravity*elapse_time))*Time.deltaTime, Vx*Time.deltaTime);
			elapse_time += Time.deltaTime;
			yield return null;
		}
	}
	public void LevelSelect(int level)
	{
		mLevel = level;
	}
	public void AttackSelect(int attackPer)
	{
		attackPerDivi = attackPer;
	}


	void BoomSelf(){
		isLook = false;
		Instantiate (groundFxPrefab, transform.position, transform.rotation);
		Destroy (gameObject);
	}
}
