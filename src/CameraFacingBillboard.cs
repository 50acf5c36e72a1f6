/*
 * Keeps this object's rotation equal to the main camera's each frame, so its face stays parallel
 * to the screen.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {
    /*********************************************
     * 카메라를 바라보게 함
    /******************************************/
    private Camera m_Camera;

    private void Start() {
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    private void Update() {
        // Passing the camera's up vector keeps the camera's roll aligned as well.
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
                         m_Camera.transform.rotation * Vector3.up);
    }
}
