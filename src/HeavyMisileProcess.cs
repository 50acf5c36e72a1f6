/*
 * Homing missile that moves forward at moveSpeed every frame and turns toward the nearest
 * Monster-tagged object once any monster is within 40 units. On touching a Monster it damages
 * every Monster within 6 units for 2.2 times a rolled attack; hitting a Wall or the Ground only
 * plays hitFx. If nothing is hit, SelfBoom plays delFx and removes it after destroyTime seconds.
 */
using UnityEngine;

public class HeavyMisileProcess : MonoBehaviour {

    public float moveSpeed=23f;
    public float destroyTime = 2.0f;
    public Transform hitPos;

    public GameObject hitFx;
    public GameObject delFx;

    bool _isClosest;

    SphereCollider _coll;

    // Use this for initialization
    void Start () {
        _coll = GetComponent<SphereCollider>();
        // If a hit destroys the missile first, the pending SelfBoom call is dropped along with it.
        Invoke("SelfBoom", destroyTime);
    }
	
	// Update is called once per frame
	void Update () {
        FindClosestMonster();
        transform.Translate(0, 0, moveSpeed * Time.deltaTime);
    }

    void FindClosestMonster()
    {


        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Monster"))
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            // The turn below runs once for each monster inside 40 units, so several nearby
            // monsters turn it further in that frame. Squared distances are compared to find the
            // nearest monster without square roots.
            if (distanceToEnemy < 40f)
            {
                if (GameObject.FindGameObjectWithTag("Monster") != null)
                {
                    GameObject[] allMonsters = GameObject.FindGameObjectsWithTag("Monster");
                    GameObject closestMonster = null;

                    float closestDistanceSqr = Mathf.Infinity;
                    Vector3 currentPosition = transform.position;
                    foreach (GameObject monster in allMonsters)
                    {
                        Vector3 directionToTarget = monster.transform.position - currentPosition;
                        float dSqrToTarget = directionToTarget.sqrMagnitude;
                        if (dSqrToTarget < closestDistanceSqr)
                        {
                            closestDistanceSqr = dSqrToTarget;
                            closestMonster = monster;
                        }
                    }
                    if (_isClosest == false)
                    {
                        Quaternion rot = Quaternion.LookRotation(closestMonster.transform.position - transform.position);
                        // Each step covers Time.deltaTime * 2 of the remaining angle, about 3
                        // percent at 60 frames per second, so the missile curves rather than
                        // snapping.
                        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2);
                    }
                }
                else
                {
                    return;
                }
            }
        }
        
    }

    public void EnemySightProcessAttack()
    {

        // 2.2 times the base, truncated to an int: a base of 220 gives 484.
        int enemySightDamageTemp = (int)(BaseDamageAmount() * 2.2f);

        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Monster"))
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);

            
            if (distanceToEnemy < 6f)
            {
                enemy.SendMessage("EnemySpecialDamage", enemySightDamageTemp);
            }
        }
    }

    int BaseDamageAmount()
    {
        // Attack plus its optionAttack percent, plus a random bonus from OptionMinAttack to
        // OptionMaxAttack. totalAttack 200 with optionAttack 10 gives 220 before the
        // bonus.
        int attack = PlayerData.Instance.totalAttack + (int)(PlayerData.Instance.totalAttack * CharacterPanel.Instance.optionAttack * 0.01f);
        // The int overload of Random.Range excludes its upper bound, hence the +1: a minimum of 5
        // and a maximum of 10 roll 5 to 10.
        int bonus = UnityEngine.Random.Range(CharacterPanel.Instance.OptionMinAttack, CharacterPanel.Instance.OptionMaxAttack + 1);


        return attack + bonus;
    }


    int CriticalDamageAmount()
    {
        // Four times a fresh base roll, so a base of 220 gives 880.
        return (int)(BaseDamageAmount() * 4.0f);
    }

    void SelfBoom()
    {
        Instantiate(delFx, hitPos.position, hitPos.rotation);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Monster")
        {
            // Disabled before Destroy, which only takes effect at the end of the frame, so another
            // Monster contact cannot repeat the area damage.
            _coll.enabled = false;
            EnemySightProcessAttack();
            Instantiate(hitFx, hitPos.position, hitPos.rotation);
            Destroy(gameObject);
        }
        if (other.transform.tag == "Wall")
        {
            Instantiate(hitFx, hitPos.position, hitPos.rotation);
            Destroy(gameObject);
        }

        if (other.transform.tag == "Ground")
        {
            Instantiate(hitFx, hitPos.position, hitPos.rotation);
            Destroy(gameObject);
        }
    }
}
