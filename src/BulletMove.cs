/*
 * A projectile that moves along its local forward axis at moveSpeed, plays its sound on Start and
 * destroys itself after destroyTime. On touching a Monster, it turns off its trigger and damages
 * every Monster within 4 units, with stun and critical rolls and an effect chosen by
 * OptionLongSkillNum, then destroys itself. On touching a Wall, it only spawns the effect and
 * destroys itself.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    public AudioClip aClip;
    AudioSource _aSource;

    public GameObject[] bulletHitFx;
    public float moveSpeed = 23f;
    public float destroyTime = 2.0f;
    SphereCollider _coll;

    /// <summary>
    /// Components are cached in Awake so that Start can play the sound at once.
    /// </summary>
    void Awake()
    {
        _aSource = GetComponent<AudioSource>();
        _coll = transform.GetComponent<SphereCollider>();
    }

    void Start()
    {
        _aSource.PlayOneShot(aClip);
        Destroy(this.gameObject, destroyTime);
    }

    void Update()
    {
        // Translate defaults to local space, so the bullet flies along its own forward axis at a
        // speed independent of frame rate.
        transform.Translate(0f, 0f, moveSpeed * Time.deltaTime);
    }
    
    public void EnemySightProcessAttack()
    {
        // Both rolls happen once per hit and apply to every Monster in range, so all of them are
        // stunned or none are.
        int randomSturnNum = UnityEngine.Random.Range(0, 100);
        int randomCriticalNum = UnityEngine.Random.Range(0, 100);

        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Monster"))
        {
            float dist = Vector3.Distance(this.transform.position, enemy.transform.position);

            if (dist < 4f)
            {
                // The test is inclusive: with currentSturn 30, rolls 0 to 30 stun, which is 31 of
                // the 100 outcomes.
                if (CharacterPanel.Instance.currentSturn >= randomSturnNum)
                {
                    enemy.SendMessage("SturnProcess");
                }

                // The else-if test is the exact complement of this one, so each enemy takes
                // exactly one damage message.
                if (randomCriticalNum <= CharacterPanel.Instance.optionCritical + PlayerData.Instance.baseCritical)
                {
                    enemy.SendMessage("CriticalProcess");
                    enemy.SendMessage("EnemyBulletDamage", CriticalDamageAmount());
                }

                else if (randomCriticalNum > CharacterPanel.Instance.optionCritical + PlayerData.Instance.baseCritical)
                {
                    enemy.SendMessage("EnemyBulletDamage", BaseDamageAmount());
                }

                // Values 7 to 10 select bulletHitFx[0] to bulletHitFx[3], so the array needs four
                // entries; other values spawn nothing. One effect spawns per Monster in range.
                if (CharacterPanel.Instance.OptionLongSkillNum == 7)
                {
                    Instantiate(bulletHitFx[0], transform.position, transform.rotation);
                }

                if (CharacterPanel.Instance.OptionLongSkillNum == 8)
                {
                    Instantiate(bulletHitFx[1], transform.position, transform.rotation);
                }

                if (CharacterPanel.Instance.OptionLongSkillNum == 9)
                {
                    Instantiate(bulletHitFx[2], transform.position, transform.rotation);
                }

                if (CharacterPanel.Instance.OptionLongSkillNum == 10)
                {
                    Instantiate(bulletHitFx[3], transform.position, transform.rotation);
                }
            }
        }
    }

    int BaseDamageAmount()
    {
        int optionBonus = (int)((PlayerData.Instance.totalAttack) * CharacterPanel.Instance.optionAttack * 0.01f);
        int baseResultDamage = PlayerData.Instance.totalAttack + optionBonus;
        // Example: totalAttack 100 and optionAttack 20 give a base of 120. With a min and max of 5
        // and 10 the roll is 5 to 10; a roll of 7 gives (127 × 1.5) = 190.
        int optionDamage = UnityEngine.Random.Range(CharacterPanel.Instance.OptionLongMinAttack, CharacterPanel.Instance.OptionLongMaxAttack + 1);
        return (int)((baseResultDamage + optionDamage) * 1.5f);
    }

    /// <summary>
    /// Each call re-rolls the option damage, so each critical enemy gets its own roll, tripled.
    /// </summary>
    int CriticalDamageAmount()
    {
        return BaseDamageAmount() * 3;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Monster")
        {
            //사라지기 전에 Trigger를 꺼준다.
            _coll.enabled = false;

            // The splash also reaches Monsters other than the one touched, including this one.
            EnemySightProcessAttack();
            Destroy(gameObject);
        }

        // A Wall hit deals no damage; it only spawns the skill effect and removes the bullet.
        if (other.transform.tag == "Wall")
        {
            if (CharacterPanel.Instance.OptionLongSkillNum == 7)
            {
                Instantiate(bulletHitFx[0], transform.position, transform.rotation);
            }

            if (CharacterPanel.Instance.OptionLongSkillNum == 8)
            {
                Instantiate(bulletHitFx[1], transform.position, transform.rotation);
            }

            if (CharacterPanel.Instance.OptionLongSkillNum == 9)
            {
                Instantiate(bulletHitFx[2], transform.position, transform.rotation);
            }

            if (CharacterPanel.Instance.OptionLongSkillNum == 10)
            {
                Instantiate(bulletHitFx[3], transform.position, transform.rotation);
            }
            Destroy(gameObject);   
        }
    }
}
