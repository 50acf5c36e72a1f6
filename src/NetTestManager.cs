using UnityEngine;
using UnityEngine.UI;  // UI 사용을 위해서

public class NetTestManager : MonoBehaviour
{
    public Text textInfor;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		// The state is compared as text. PhotonNetwork.room is read only in the "Joined" state,
		// the only state where this client is inside a room.
		if (PhotonNetwork.connectionStateDetailed.ToString() != "Joined")
		{
			textInfor.text = PhotonNetwork.connectionStateDetailed.ToString();
		}
        else
		{
			textInfor.text = "Connected to the room" + PhotonNetwork.room.name + "  Player(s) OnLine:" + PhotonNetwork.room.playerCount + "  Master:" + PhotonNetwork.isMasterClient;
		}
    }
}
