using UnityEngine;

/// <summary>
/// Position and rotation only, eased every frame toward the last values received.
/// </summary>
public class SmoothMovement : Photon.MonoBehaviour
{
    // 보간법 적용시 적용 속도 조절 변수...
    public float smoothTime = 5f;

    // 강제로 동기화시키기 위한 실제 데이터 값
    Vector3 realPosition    = Vector3.zero;
    Quaternion realRotation = Quaternion.identity;

    // Start is called before the first frame update
    void Start()
    {
        realPosition = transform.position;
        realRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // 나일 경우 동기화 실행 X
        if (photonView.isMine)
        {
            return;
        }
        else
        {
            // Each frame covers Time.deltaTime * smoothTime of the remaining gap, for example 0.02
            // × 5 = 10% at 50 fps. The copy approaches the target without landing exactly.
            transform.position = Vector3.Lerp(transform.position, realPosition, Time.deltaTime * smoothTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, realRotation, Time.deltaTime * smoothTime);
        }
    }

    // 동기화 처리함수
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Send and receive order must match: position first, then rotation.
        if(stream.isWriting)
        {
            // 네트워크상에 전송할 데이터 지정하기...
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }
        else
        {
            // 네트워크 상대방 => 데이터 수신
            realPosition = (Vector3)stream.ReceiveNext();
            realRotation = (Quaternion)stream.ReceiveNext();
        }
    }
}
