using UnityEngine;

/// <summary>
/// The heavy robot's missile in the battle scenes: flies straight ahead and hits the first
/// opponent (a player whose ownerId is not myId) or monster it touches; a wall or the ground stops
/// it, and it is gone after destroyTime.
/// </summary>
public class NetHeavyMisile : MonoBehaviour
{
    public int myId;
    public int damage;

    public float moveSpeed = 23f;
    public float destroyTime = 2f;
    public GameObject hitFx;

    void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    void Update()
    {
        transform.Translate(0, 0, moveSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && other.GetComponent<NetPlayerData>().ownerId != myId)
            other.GetComponent<NetPlayerData>().ApplyDamage(damage);
        else if (other.tag == "Monster")
            other.GetComponent<NetBossProcess>().EnemySpecialDamage(damage);
        else if (other.tag != "Wall" && other.tag != "Ground")
            return;
        Instantiate(hitFx, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
