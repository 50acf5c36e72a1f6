/*
 * Enemy bullet that, on touching the Player while pBase._isBigAttacking is false, deals 15 percent
 * of currentMaxHealth (1000 gives 150) through a PlayerDamage message. It also spawns the hit
 * effect at the player's BulletTarget child and disables its collider so it hits once; the bullet
 * itself is not destroyed.
 */
using UnityEngine;

public class IceMachineBulletProcess : MonoBehaviour
{
    public GameObject PlayertHitTypeBFx;

    GameObject _player;
    PlayerBase pBase;

    public Collider _coll;
    // Use this for initialization
    void Start()
    {
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        _player = GameObject.FindGameObjectWithTag("Player");
    }

    public void LevelSelect(int level)
    {
    }

    void OnTriggerEnter(Collider Other)
    {

        if (Other.gameObject.tag != "Player") return;
        if (Other.gameObject.tag == "Player" && !pBase._isBigAttacking)
        {
            int bulletDamage = (int)(PlayerData.Instance.currentMaxHealth * 0.15f);
            Instantiate(PlayertHitTypeBFx, Other.transform.FindChild("BulletTarget").position, Other.transform.FindChild("BulletTarget").rotation);
            _player.transform.SendMessage("PlayerDamage", bulletDamage);
            _coll.enabled = false;
        }
    }
}
