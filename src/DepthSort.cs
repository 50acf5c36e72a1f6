using UnityEngine;

// Sets transparent depth sorting automatically when the object
// awakes.
[RequireComponent(typeof(Camera))]
public class DepthSort : MonoBehaviour {
	void Awake() {
		// Orthographic mode orders transparent objects by depth along the view axis, not by
		// distance from the camera.
		GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
	}
}
