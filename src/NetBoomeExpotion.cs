/*
 * Runs a bomb owned by one player. It waits until an opposing Player, meaning one whose
 * NetPlayerData.ownerId differs, comes within 10 units, then turns toward the closest opponent and
 * moves at moveSpeed. Touching an opponent applies damage and explodes the bomb, and otherwise it
 * explodes after delayTime. Both ways hide the mesh, show the burst fx, disable the collider and
 * destroy boomRoot after 1.5 seconds.
 */
using UnityEngine;

public class NetBoomeExpotion : MonoBehaviour {


	public int damage;
	public int ownerId;

	public float moveSpeed = 23f;
	public float delayTime = 3f;

	public RotationObject rObject;

	public GameObject boomRoot;
	public GameObject boomFx;
	public GameObject boomMesh;
	public GameObject damageAreaFx;

	SphereCollider _coll;

	bool _isClosest = false;
	bool _isBoom = false;

	// Use this for initialization
	void Start () {
		_coll = transform.GetComponent<SphereCollider> ();
		Invoke ("SelfBoom", delayTime);
	}
	// Update is called once per frame
	void Update () {
		TracktingPlayer ();
	}
	void TracktingPlayer()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player")) 
		{
			if (go.GetComponent<NetPlayerData> ().ownerId != ownerId) {	
				Transform targetPlayer = go.transform;
				float distance = Vector3.Distance (transform.position, targetPlayer.position);
				// The bomb moves once for each opponent in range, so two opponents in range move
				// it twice per frame.
				if (distance < 10f && _isBoom == false) {
					damageAreaFx.SetActive (false);
					rObject.enabled = true;
					FindClosestMonster ();
					transform.Translate (0, 0, moveSpeed * Time.deltaTime);
				}
			}
		}
	}
	void FindClosestMonster()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player")) 
		{
			if (go.GetComponent<NetPlayerData> ().ownerId != ownerId) {

				Transform targetPlayer = go.transform;
				float distance = Vector3.Distance (this.transform.position, targetPlayer.transform.position);
				// Within 40 units of an opponent, each loop step turns the bomb toward the closest
				// opponent found so far. Slerp clamps t, and deltaTime·200 is about 3.3 at 60 fps,
				// so the turn is effectively immediate.
				if (distance < 40) {
					if (GameObject.FindGameObjectWithTag ("Player") != null) { 

						GameObject[] gos;
						gos = GameObject.FindGameObjectsWithTag ("Player");
						GameObject closest = null;
						float distanceP = Mathf.Infinity;
						Vector3 position = transform.position;

						foreach (GameObject go2 in gos) {
							if (go2.GetComponent<NetPlayerData> ().ownerId != ownerId) {
								GameObject enemy = go2.gameObject;
								Vector3 diff = enemy.transform.position - position;
								float curDistance = diff.sqrMagnitude;
								if (curDistance < distanceP) {
									closest = enemy;
									distanceP = curDistance;
								}
								if (_isClosest == false) {
									Quaternion targetRotation = Quaternion.LookRotation (closest.transform.position - transform.position);
									transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 200f);
								}
							}
						}
					} else {
						return;
					}
				}
			}
		}
	}
	void SelfBoom()
	{
		boomMesh.SetActive (false);
		boomFx.SetActive (true);
		// Setting _isBoom stops TracktingPlayer from moving the bomb after it explodes.
		_isBoom = true;
		_coll.enabled = false;
		damageAreaFx.SetActive (false);
		Destroy (boomRoot, 1.5f);
		boomRoot = null;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag  == "Player") {
			if (other.transform.GetComponent<NetPlayerData> ().ownerId != ownerId) {
				// Disabling the collider first keeps a second trigger contact from applying damage
				// again.
				_coll.enabled = false;
				other.GetComponent<NetPlayerData>().ApplyDamage(damage);
				boomMesh.SetActive (false);
				boomFx.SetActive (true);
				_isBoom = true;
				damageAreaFx.SetActive (false);
				Destroy (boomRoot, 1.5f);
				boomRoot = null;
			}
		}
	}

}
