using UnityEngine;

public class NetTestRPC : MonoBehaviour
{
    private PhotonView view;
    public UnityEngine.UI.Text textInformation;

    // Start is called before the first frame update
    void Start()
    {
        view = GetComponent<PhotonView>();
        // 함수 호출 
        view.RPC("AfficheMSG", PhotonTargets.Others, "안녕.");
    }

    [PunRPC]
    void AfficheMSG(string Message)
	{
        textInformation.text = Message;
	}
}
