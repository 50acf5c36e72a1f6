using UnityEngine;

/// <summary>
/// The speed robot's option drone in the battle scenes: for lifeTime it turns to the nearest
/// opponent (a player whose ownerId is not misileId) or monster within 40 units and fires a
/// NetHeavyMisile at it every coolTime, with its owner's id and damage.
/// </summary>
public class NetSpeedOpteon : MonoBehaviour
{
    public int misileId;
    public int misileDamage;

    public GameObject bullet;
    public Transform bulletPos;
    public float coolTime = 3f;
    public float lifeTime = 10f;
    float fireTimer;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    void Update()
    {
        fireTimer += Time.deltaTime;
        Transform target = null;
        float nearest = 40f;
        foreach (string tag in new[] { "Player", "Monster" })
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                float distance = Vector3.Distance(transform.position, go.transform.position);
                if (distance < nearest && (tag == "Monster" || go.GetComponent<NetPlayerData>().ownerId != misileId))
                {
                    nearest = distance;
                    target = go.transform;
                }
            }
        if (target == null || fireTimer < coolTime)
            return;
        transform.rotation = Quaternion.LookRotation(target.position - transform.position);
        GameObject misile = Instantiate(bullet, bulletPos.position, bulletPos.rotation) as GameObject;
        misile.GetComponent<NetHeavyMisile>().myId = misileId;
        misile.GetComponent<NetHeavyMisile>().damage = misileDamage;
        fireTimer = 0;
    }
}
