/*
 * A one-shot vine strike spawned at the player's position. Start runs TailAttack: dust shows for
 * one second, then TrapVine_Ani plays and root is destroyed one second later. FxOn, CollOn and
 * CollOff switch the smoke effect and the damage collider on and off. A Player who enters the
 * collider takes a tenth of their max health.
 */
using UnityEngine;
using System.Collections;

public class TrapVineBulletProcess : MonoBehaviour {
    Animation _ani;
    public GameObject dustFx;
    public GameObject smokeFx;
    public GameObject root;
    public Collider _coll;

    public GameObject PlayertHitTypeBFx;
    GameObject _player;

    void Awake()
    {
       _ani = transform.GetComponent<Animation>();
        // Cached once here; damage is sent to this player, not to the collider that entered.
        _player = GameObject.FindGameObjectWithTag("Player");
    }
	void Start () {
        StartCoroutine(TailAttack());
	}
    IEnumerator TailAttack()
    {
        dustFx.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        dustFx.SetActive(false);
        _ani.Play("TrapVine_Ani");
        yield return new  WaitForSeconds(1.0f);//攻击动画时间
        Destroy(root);
    }
    public void FxOn()
    {
        smokeFx.SetActive(true);
    }
    public void CollOn()
    {
        _coll.enabled = true;
    }
    public void CollOff()
    {
        _coll.enabled = false;
    }
    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag != "Player")
        {
            return;
        }
        // The collider stays on after a hit, so each new entry while it is enabled deals damage
        // again; 10% of 300 max health is 30.
        if (Other.gameObject.tag == "Player")
        {
            int damage = (int)(PlayerData.Instance.currentMaxHealth * 0.1f);
            Instantiate(PlayertHitTypeBFx, Other.transform.FindChild("BulletTarget").position, Other.transform.FindChild("BulletTarget").rotation);
            _player.transform.SendMessage("PlayerDamage", damage);
        }
    }
}
