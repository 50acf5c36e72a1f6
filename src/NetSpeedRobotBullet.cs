using UnityEngine;

/// <summary>
/// The speed robot's bullet in the battle scenes: an area blast that hits every opponent (a player
/// whose ownerId is not myId) and monster within attackRange every attackTime, until it is gone
/// after lifeTime.
/// </summary>
public class NetSpeedRobotBullet : MonoBehaviour
{
    public int myId;
    public int damage;

    public float attackTime = 0.5f;
    public float attackRange = 20f;
    public float lifeTime = 1.5f;

    void Start()
    {
        InvokeRepeating("AreaAttack", 0.2f, attackTime);
        Destroy(gameObject, lifeTime);
    }

    void AreaAttack()
    {
        foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
            if (player.GetComponent<NetPlayerData>().ownerId != myId && Vector3.Distance(transform.position, player.transform.position) < attackRange)
                player.GetComponent<NetPlayerData>().ApplyDamage(damage);
        foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
            if (Vector3.Distance(transform.position, monster.transform.position) < attackRange)
                monster.GetComponent<NetBossProcess>().EnemyDamage(damage);
    }
}
