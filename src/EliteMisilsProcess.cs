/*
 * Fires a timed volley when the object starts: after half a second, one bullet prefab spawns at
 * each of the first five bulletPos transforms, 0.2 seconds apart, and the object destroys itself
 * 0.2 seconds after the last shot. bulletPos therefore needs at least five entries, or the
 * coroutine stops with an exception partway through.
 */
using System.Collections;
using UnityEngine;

public class EliteMisilsProcess : MonoBehaviour
{
    public GameObject bullet;
    public Transform[] bulletPos;


    void Start()
    {
        StartCoroutine(BulletsSoot());
    }

    void Update()
    {
    }

    IEnumerator BulletsSoot()
    {
        yield return new WaitForSeconds(0.5f);
        Instantiate(bullet, bulletPos[0].position, bulletPos[0].rotation);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bullet, bulletPos[1].position, bulletPos[1].rotation);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bullet, bulletPos[2].position, bulletPos[2].rotation);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bullet, bulletPos[3].position, bulletPos[3].rotation);
        yield return new WaitForSeconds(0.2f);
        Instantiate(bullet, bulletPos[4].position, bulletPos[4].rotation);
        yield return new WaitForSeconds(0.2f);
        Destroy(this.gameObject);
    }
}
