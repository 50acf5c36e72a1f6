/*
 * Runs one timed area blast. Start launches a coroutine that plays the explosion animation and
 * waits one second. It then damages everything in range of boomfxPos, spawns the effect there and
 * destroys its own object. Every hit deals three times the damage field.
 */
using System.Collections;
using UnityEngine;

public class NetEliteBoom : MonoBehaviour
{
    public int myId;
    public int damage;

    public GameObject boomFx;
    public Animation _ani;

    public Transform boomfxPos;

    void Start()
    {
        StartCoroutine(BoomExplotion());
    }

    IEnumerator BoomExplotion()
    {
        // 폭발 애니 
        _ani.Play("EliteBoomAni");
        yield return new WaitForSeconds(1f);
        EnemySightProcessAttack();
        Instantiate(boomFx, boomfxPos.position, boomfxPos.rotation);
        Destroy(gameObject);
    }

    public void EnemySightProcessAttack()
    {
        // Player 데미지
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject target in players)
        {
            NetPlayerData pData = target.GetComponent<NetPlayerData>();

            // 자신제외
            if (pData.ownerId != myId)
            {
                Transform target2 = target.transform;
                float _distance = Vector3.Distance(boomfxPos.position, target2.transform.position);

                // Only distances strictly under 12 units count, so a target exactly 12 away is not
                // hit; with damage 20, each player hit takes 60.
                if (_distance < 12f)
                {
                    target2.GetComponent<NetPlayerData>().ApplyDamage(damage * 3);
                }
            }
        }

        // Monster들 데미지
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
        // Monsters get no owner check, so every Monster-tagged object within range takes the same
        // tripled damage through its NetBossProcess.
        foreach (GameObject target in monsters)
        {
            Transform target2 = target.transform;
            float _distance = Vector3.Distance(boomfxPos.position, target2.transform.position);

            if (_distance < 12f)
            {
                target2.GetComponent<NetBossProcess>().EnemySpecialDamage(damage * 3);
            }
        }
    }
}
