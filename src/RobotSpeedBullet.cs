using UnityEngine;
using System.Collections;

/// <summary>
/// Area bullet: particle parts switch on in sequence, then it deletes itself about 1.5 s after
/// Start; meanwhile every monster within attackRange takes damage every attackTime seconds.
/// </summary>
public class RobotSpeedBullet : MonoBehaviour {

    public GameObject _ring;                // 총알의 머리 부분
    public GameObject _Glow;                // 총알의 메인 부분
    public GameObject _fireTraile;      // 트레일 이펙트
    public GameObject _spark;               // 총알의 꼬리 부분
    public GameObject delFx;                // 소멸시 이펙트

    public GameObject hitFx;                // 피격시 이펙트

    public float attackTime = 0.5f;         // 데미지 딜레이
    public float attackRange = 20f;         // 총알 데미지 범위

    void Start()
    {
        StartCoroutine(BulletProcess());        // 총알 애니메이션 코루틴
        // The first hit comes 0.2 s after spawn; with the 1.5 s lifetime and attackTime 0.5, that
        // gives hits at 0.2, 0.7 and 1.2 s, three in total.
        InvokeRepeating("AreaAttack", 0.2f, attackTime);        // 데미지 연산 딜레이
    }

    // 총알의 순차적인 파티클 시스템 활성화 진행 코루틴 로직
    IEnumerator BulletProcess()
    {
        _spark.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        _ring.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        _Glow.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        _fireTraile.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        Instantiate(delFx, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    void AreaAttack()
    {
        // One roll per tick, so all monsters hit in the same tick are either all critical or all
        // normal. Range gives 0..99; with a summed critical value of 10, rolls 0..10 are critical,
        // which is 11 out of 100.
        int roll = Random.Range(0, 100);

        foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster"))
        {
            float dist = Vector3.Distance(transform.position, monster.transform.position);

            if (dist < attackRange)
            {
                if (roll <= (CharacterPanel.Instance.optionCritical + PlayerData.Instance.baseCritical))
                {
                    monster.SendMessage("EnemyDamage", CriticalDamageAmount());
                    monster.SendMessage("CriticalProcess");
                    Instantiate(hitFx, monster.transform.position, monster.transform.rotation);
                }
                else if (monster.gameObject != null)
                {
                    monster.SendMessage("EnemyDamage", BaseDamageAmount());
                    Instantiate(hitFx, monster.transform.position, monster.transform.rotation);
                }
            }
        }
    }

    int BaseDamageAmount()
    {
        // Random.Range with ints excludes its upper bound, so one is added to roll
        // OptionLongMaxAttack too.
        int optionDamage = Random.Range(CharacterPanel.Instance.OptionLongMinAttack, CharacterPanel.Instance.OptionLongMaxAttack + 1);
        float totalDamage = PlayerData.Instance.totalAttack + optionDamage;

        return (int)totalDamage;
    }

    int CriticalDamageAmount()
    {
        // A critical rolls its own base damage and multiplies it by 4, e.g. totalAttack 30 plus a
        // roll of 5 gives 35, so 140.
        return (int)(BaseDamageAmount() * 4.0f);
    }
}
