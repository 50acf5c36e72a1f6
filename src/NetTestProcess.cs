/*
 * Tests health sync. Only the client that owns this PhotonView reacts to a Bullet trigger: health
 * drops by 10 (100 becomes 90 on the first hit) and shows in Link_MyHealth. The new value goes by
 * RPC to the other clients, whose OtherHealth writes it into Link_OtherHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetTestProcess : MonoBehaviour
{
    private Text myhealthText;
    private Text otherhealthText;

    private PhotonView view;

    public int health = 100;

    // Start is called before the first frame update
    void Start()
    {
        myhealthText = GameObject.Find("Link_MyHealth").GetComponent<Text>();
        otherhealthText = GameObject.Find("Link_OtherHealth").GetComponent<Text>();

        view = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Bullet" && view.isMine)
        {
            Debug.Log("Hit");
            health -= 10;
            myhealthText.text = "My Health " + health + "%";

            view.RPC("OtherHealth", PhotonTargets.Others, health);
        }
    }

    [PunRPC]
    void OtherHealth(int helthNum)
    {
        otherhealthText.text = "Other Health " + helthNum + "%";
    }
}
