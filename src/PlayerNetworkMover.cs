/*
 * Syncs a networked player's position, rotation and animation state. On the owning client
 * OnPhotonSerializeView sends them. On other clients it records the current position as start and
 * the received one as target. FixedUpdate then moves those remote copies toward the target, or
 * jumps there when the gap is over three units.
 */
using UnityEngine;

public class PlayerNetworkMover : Photon.MonoBehaviour   // PunBehaviour
{
    float offsetTime;
    bool isSinch;

    private Vector3 oldPos = Vector3.zero;
    private Vector3 newPos = Vector3.zero;

    private NetPlayerBase nBase;

    // Start is called before the first frame update
    void Start()
    {
        nBase = GetComponent<NetPlayerBase>();
    }

    void FixedUpdate()
    {
        if (photonView.isMine)
        {
        }
        else
        {
            if (isSinch == true)
            {
                // 한계치를 넘으면 바로 이동
                if (Vector3.Distance(oldPos, newPos) > 3f)
                {
                    // 동기화 초기화
                    transform.position = oldPos = newPos;
                }
                else
                {
                    nBase.AniPlay();

                    // 동기화 처리 => Lerp
                    offsetTime += Time.deltaTime * 9f;
                    transform.position = Vector3.Lerp(oldPos, newPos, offsetTime);

                }
            }
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        Vector3 new_position    = transform.position;
        Quaternion new_rotation = transform.rotation;
        int new_State           = (int)nBase.aniState;

        // Serialize writes these values on the sender and overwrites them on receivers, so the
        // three calls must keep this order on both ends.
        stream.Serialize(ref new_position);
        stream.Serialize(ref new_rotation);
        stream.Serialize(ref new_State);

        if (stream.isReading)
        {
            //네트워크 상대의 움직임
            oldPos = transform.position;    // 지금 위치
            newPos = new_position;          // 새로 받은 위치

            //time의 변수화
            offsetTime = 0;
            // 동기화 처리 완료
            isSinch = true;

            // rotation 처리
            transform.rotation = new_rotation;

            nBase.aniState = (AniState)new_State;
        }
    }
}
