/*
 * Deals a tenth of currentMaxHealth, truncated (550 gives 55), whenever a Player-tagged collider
 * enters the trigger. It spawns the hit effect at that collider's BulletTarget child and messages
 * the Player found in Start.
 */
using UnityEngine;

public class TrapDamageprocess : MonoBehaviour {
    public GameObject PlayertHitTypeBFx;
	private GameObject _player;
	
	void Start () {

		_player = GameObject.FindGameObjectWithTag ("Player");
	
	}
	
	 void OnTriggerEnter(Collider Other)
     {


		if(Other.gameObject.tag != "Player")
			return;
		
		
        if(Other.gameObject.tag == "Player")
        {
			int playerdamage = (int)((float)PlayerData.Instance.currentMaxHealth * 0.1f);
			Instantiate(PlayertHitTypeBFx, Other.transform.FindChild("BulletTarget").position, Other.transform.FindChild("BulletTarget").rotation);
			_player.transform.SendMessage("PlayerDamage",playerdamage);
        }
     }

}
