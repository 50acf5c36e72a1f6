/*
 * A bomb that detonates either 0.5 seconds after Start or on its first trigger contact with a
 * Monster, whichever comes first. Detonation turns off the trigger and damages every Stuff, Coal
 * and Monster object within 4.5 units through SendMessage. It then hides the mesh, plays the
 * camera animation, shows the effect, plays the sound and destroys boomRoot 1.5 seconds later.
 * Damage comes from PlayerData's totalBoomAttack plus a percentage bonus from CharacterPanel.
 */
using UnityEngine;

public class BoombExposion : MonoBehaviour
{
    public AudioClip aClip;
    AudioSource _aSource;
    public GameObject boomRoot;
    public GameObject boomFx;
    Animation _camAni;

    public GameObject boomMesh;
    SphereCollider _coll;

    /// <summary>
    /// This becomes true once anything is hit, so later AreaAttack calls do nothing. It is checked
    /// only at the top, so all three loops finish within one call.
    /// </summary>
    bool isBoomb = false;
	// Use this for initialization
	void Start ()
    {
        _aSource = GetComponent<AudioSource>();
        _coll = transform.GetComponent<SphereCollider>();
        _camAni = GameObject.Find("CameraRotate").transform.GetComponent<Animation>();
        // This is a fallback timer; OnTriggerEnter cancels it when a Monster is touched first.
        Invoke("SelfBoom", 0.5f);
	}

    void AreaAttack()
    {
        if (isBoomb == false)
        {
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Stuff"))
            {
                float dist = Vector3.Distance(transform.position, enemy.transform.position);

                // The comparison is strict and pivot to pivot: a target exactly 4.5 units away is
                // not hit.
                if (dist < 4.5f)
                {
                    enemy.SendMessage("HitDamage", BaseDamageAmount());
                    isBoomb = true;
                }
            }

            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Coal"))
            {
                float dist = Vector3.Distance(transform.position, enemy.transform.position);

                if (dist < 4.5f)
                {
                    enemy.SendMessage("HitDamage", BaseDamageAmount());
                    isBoomb = true;
                }
            }

            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Monster"))
            {
                float dist = Vector3.Distance(transform.position, enemy.transform.position);

                if (dist < 4.5f)
                {
                    // Monsters receive EnemyBulletDamage rather than HitDamage, which Stuff and
                    // Coal objects receive.
                    enemy.SendMessage("EnemyBulletDamage", BaseDamageAmount());
                    isBoomb = true;
                }
            }
        }
    }

    /// <summary>
    /// Example: totalBoomAttack 55 and optionBoomAttack 15 give 55 × 15 × 0.01 = 8.25, truncated to
    /// 8, so the method returns 63.
    /// </summary>
    int BaseDamageAmount()
    {
        int optionBonus = (int)((PlayerData.Instance.totalBoomAttack) * CharacterPanel.Instance.optionBoomAttack * 0.01f);
        return PlayerData.Instance.totalBoomAttack + optionBonus;
    }

    /// <summary>
    /// OnTriggerEnter runs this same sequence. The collider is disabled first so that no further
    /// trigger entry can start a second detonation.
    /// </summary>
    void SelfBoom()
    {
        _coll.enabled = false;
        AreaAttack();
        boomMesh.SetActive(false);
        _camAni.Play("CameraBigAttackMove");
        boomFx.SetActive(true);
        _aSource.PlayOneShot(aClip);
        Destroy(boomRoot, 1.5f);
        // Only this script's reference is cleared; the scheduled Destroy still runs.
        boomRoot = null;
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Monster")
        {
            _coll.enabled = false;
            // Cancelling the timer keeps SelfBoom from repeating the explosion half a second
            // later.
            CancelInvoke("SelfBoom");
            AreaAttack();
            boomMesh.SetActive(false);
            _camAni.Play("CameraBigAttackMove");
            boomFx.SetActive(true);
            _aSource.PlayOneShot(aClip);
            Destroy(boomRoot, 1.5f);
            boomRoot = null;
        }
    }
}
