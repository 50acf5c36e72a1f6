/*
 * Handles a boss bullet that damages the player on contact. The damage is a randomized share of
 * the player's base health plus a bonus that depends on level.
 */
using UnityEngine;

public class NetEnemyBossBullet : MonoBehaviour {

    public int mLevel;
    public int attackPerDivi;
    Transform bulletTarget;
    GameObject _player;
    NetMonsterManager nManager;

    public GameObject BulletHitTypeFx;

    void Awake()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
        bulletTarget = GameObject.Find("BulletTarget").transform;
        nManager = GameObject.Find("NetBossMansterManager").GetComponent<NetMonsterManager>();
    }

	void Start () 
    {
        // The divisor drops by one for each boss defeated and never goes below 15. With a count of
        // 3 it is 20, and with a count of 10 it would be 13, so it becomes 15.
        attackPerDivi = 23 - nManager.itemPlusCount;
        if (attackPerDivi <= 15)
        {
            attackPerDivi = 15;
        }
        mLevel = PlayerData.Instance.playerLevel;
	}
	
    void Update () 
    {
	    
	}

    public void LevelSelect(int level)
    {
        mLevel = level;
    }

    public void AttackSelect(int attackPer)
    {
        attackPerDivi = attackPer;
    }
    void OnTriggerEnter(Collider Other)
    {
        if(Other.gameObject.tag == "Player")
        {
            
            int mBonus = Random.Range(0, mLevel);
            // Float Random.Range includes its upper bound. A baseHealth of 100 gives a value from
            // 200 to 220.
            int playerHealth = PlayerData.Instance.baseHealth + (int)(UnityEngine.Random.Range(PlayerData.Instance.baseHealth, (PlayerData.Instance.baseHealth * 1.2f)));

            // With 210 and a divisor of 20, integer division gives 10, plus mBonus in the range 0
            // to mLevel−1.
            int damageAmount = playerHealth / attackPerDivi + mBonus;
            Instantiate(BulletHitTypeFx, bulletTarget.position, bulletTarget.rotation);
            Other.transform.SendMessage("PlayerDamage", damageAmount);
        }
    }
}
