/*
 * Projectile that, on hitting the Player-tagged collider, spawns a hit effect at the BulletTarget
 * object and sends PlayerDamage with damage scaled to the player's boosted health; LevelSelect and
 * AttackSelect set its inputs.
 */
using UnityEngine;

public class EnemyBossBullet : MonoBehaviour {

    public int mLevel;
    public int attackPerDivi;
    public GameObject BulletHitTypeFx;

    private Transform bulletTarget;
    private GameObject _player;


    void Start () {
        _player = GameObject.FindGameObjectWithTag("Player");
        bulletTarget = GameObject.Find("BulletTarget").transform;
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
        if (Other.gameObject.tag == "Player")
        {
            int mBonus = Random.Range(0, mLevel);
            int playerHealth = PlayerData.Instance.baseHealth + (int)(PlayerData.Instance.baseHealth * CharacterPanel.Instance.optionHealth * 0.01f);
            // E.g. baseHealth 200, optionHealth 10, attackPerDivi 4, mLevel 3: health 220, damage
            // 55 plus 0 to 2.
            int takeDamage = (playerHealth / attackPerDivi) + mBonus;

            Instantiate(BulletHitTypeFx, bulletTarget.position, bulletTarget.rotation);
            _player.transform.SendMessage("PlayerDamage", takeDamage);           
        }        
    }
}
