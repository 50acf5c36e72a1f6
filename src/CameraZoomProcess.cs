/*
 * Cross-fades the camera's Animation every frame, toward the zoom-in or zoom-out clip as the
 * player's zoom flag says.
 */
using UnityEngine;

public class CameraZoomProcess : MonoBehaviour {

	/******************************************
     * 카메라 줌아웃/줌인 처리
	/*****************************************/
    private Animation _ani;
    private PlayerBase pBase;
	private void Start () {
        _ani = GetComponent<Animation>();
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
	}
	
	
	private void Update () {
        // The two checks are exclusive, so exactly one clip is requested each frame.
        if (pBase._isZoomInOut)
            _ani.CrossFade("CamZoomIn");
        if (!pBase._isZoomInOut)
            _ani.CrossFade("CamZoomOut");
    }
}
