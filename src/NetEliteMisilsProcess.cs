/*
 * Fires a timed volley of five missiles and then removes itself. The coroutine waits 0.5 seconds,
 * then spawns a copy of bullet at each of bulletPos[0] to bulletPos[4], 0.2 seconds apart. Each
 * new NetHeavyMisile gets the launcher's MisileId and misileDamage. The launcher object is
 * destroyed 0.2 seconds after the last shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetEliteMisilsProcess : MonoBehaviour
{
    public int MisileId;
    public int misileDamage;

    public GameObject bullet;
    /// <summary>
    /// Needs at least five entries; only indices 0 to 4 are read, in that order.
    /// </summary>
    public Transform[] bulletPos;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BulletsSoot());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator BulletsSoot()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject missile = Instantiate(bullet, bulletPos[0].position, bulletPos[0].rotation) as GameObject;
        NetHeavyMisile bulletScript = missile.GetComponent<NetHeavyMisile>();
        // The id and damage are read from this launcher at the moment each missile spawns, so a
        // change to these fields before a shot reaches that missile.
        bulletScript.myId = MisileId;
        bulletScript.damage = misileDamage;

        yield return new WaitForSeconds(0.2f);
        GameObject missile02 = Instantiate(bullet, bulletPos[1].position, bulletPos[1].rotation) as GameObject;
        NetHeavyMisile bulletScript02 = missile02.GetComponent<NetHeavyMisile>();
        bulletScript02.myId = MisileId;
        bulletScript02.damage = misileDamage;

        yield return new WaitForSeconds(0.2f);
        GameObject missile03 = Instantiate(bullet, bulletPos[2].position, bulletPos[2].rotation) as GameObject;
        NetHeavyMisile bulletScript03 = missile03.GetComponent<NetHeavyMisile>();
        bulletScript03.myId = MisileId;
        bulletScript03.damage = misileDamage;

        yield return new WaitForSeconds(0.2f);
        GameObject missile04 = Instantiate(bullet, bulletPos[3].position, bulletPos[3].rotation) as GameObject;
        NetHeavyMisile bulletScript04 = missile04.GetComponent<NetHeavyMisile>();
        bulletScript04.myId = MisileId;
        bulletScript04.damage = misileDamage;

        yield return new WaitForSeconds(0.2f);
        GameObject missile05 = Instantiate(bullet, bulletPos[4].position, bulletPos[4].rotation) as GameObject;
        NetHeavyMisile bulletScript05 = missile05.GetComponent<NetHeavyMisile>();
        bulletScript05.myId = MisileId;
        bulletScript05.damage = misileDamage;

        // Shots go out at 0.5, 0.7, 0.9, 1.1 and 1.3 seconds, and this last wait puts the
        // launcher's removal at 1.5 seconds; the missiles were spawned without a parent, so they
        // are not destroyed with it.
        yield return new WaitForSeconds(0.2f);

        Destroy(gameObject);
    }
}
