/*
 * Moves a projectile along its local forward axis, plays its clip once and destroys it after
 * destroyTime. On a trigger with another owner's player, a wall or a monster, it disables its
 * collider so it hits only once, passes its bulletTypeNum, applies damage and destroys itself.
 */
using UnityEngine;

public class NetBulletMove : MonoBehaviour {
	public float moveSpeed = 60f;
	public float destroyTime = 2f;
	
	public int bulletTypeNum;
	public AudioClip aClip;
	private AudioSource _aSource;

	public int ownerId;
	public int damage;
	
	private SphereCollider _coll;
	
	
	void Awake () {
		_aSource = GetComponent<AudioSource>();
		_coll = GetComponent<SphereCollider>();
	}
	
	void Start () {
		_aSource.PlayOneShot(aClip);
		Destroy(this.gameObject,destroyTime);
	}
	
	void Update () {
		transform.Translate(0, 0, moveSpeed * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "Player" && other.GetComponent<NetPlayerData>().ownerId != ownerId){
			_coll.enabled = false;
			other.GetComponent<NetPlayerData>().bulletTypeNum = bulletTypeNum;
			other.GetComponent<NetPlayerData>().ApplyDamageBullet(damage);
			Destroy(this.gameObject);
		}
		
		if(other.transform.tag == "Wall"){
			_coll.enabled = false;
			Destroy(this.gameObject);
		}
		
		if(other.transform.tag == "Monster"){
			_coll.enabled = false;
			// The type is set before the damage call because EnemyBulletDamage reads it.
			other.GetComponent<NetBossProcess>().bulletTypeNum = bulletTypeNum;
			
			other.GetComponent<NetBossProcess>().EnemyBulletDamage(damage);
			Destroy(this.gameObject);
		}
	}
}
