/*
 * A tutorial waypoint. When a Player-tagged collider enters its trigger, it marks the move step
 * finished on the object named TutorialManager, spawns delfx at its own position and removes
 * itself.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour {
    public GameObject delfx;
    TutorialManager tmanager;
	// Use this for initialization
	void Start () {
        tmanager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
    }
	
	
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            tmanager.isFinishMove = true;
            Instantiate(delfx, transform.position, transform.rotation);
            Destroy(gameObject);
        }

    }
}
