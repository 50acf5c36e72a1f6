using UnityEngine;

/// <summary>
/// The cannon soldier's bullet: it flies straight on and hits the player it
/// touches, unless the player is in a big attack; it blows up by itself after selfBoomTime.
/// </summary>
public class AllBulletShoot : MonoBehaviour
{
    public int mLevel = 1;
    public int attackPerDivi = 10;
    public float selfBoomTime = 4f;
    public float bulletspeed = 10f;

    public GameObject BulletHitTypeFx;
    public GameObject groundFxPrefab;

    PlayerBase pBase;
    float boomTime;

    void Awake()
    {
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
    }

    void Update()
    {
        transform.Translate(0, 0, bulletspeed * Time.deltaTime);
        boomTime += Time.deltaTime;
        if (boomTime >= selfBoomTime)
            BoomSelf();
    }

    /// <summary>
    /// Damage is 2 to 2.2 times the player's base health divided by attackPerDivi, plus 0 to
    /// mLevel-1: base health 100 and divisor 10 give 20 to 22.
    /// </summary>
    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Player" && !pBase._isBigAttacking)
        {
            int plusValue = Random.Range(0, mLevel);
            int calcValue = PlayerData.Instance.baseHealth + (int)Random.Range(PlayerData.Instance.baseHealth, PlayerData.Instance.baseHealth * 1.2f);
            Instantiate(BulletHitTypeFx, transform.position, transform.rotation);
            Other.SendMessage("PlayerDamage", calcValue / attackPerDivi + plusValue);
            Destroy(gameObject);
        }
        if (Other.tag == "Wall" || Other.tag == "Ground")
            BoomSelf();
    }

    void BoomSelf()
    {
        Instantiate(groundFxPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
