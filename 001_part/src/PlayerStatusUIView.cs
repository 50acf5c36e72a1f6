using UnityEngine;

/// <summary>
/// The battle status UI on the "Canvas"-tagged object.
/// </summary>
public class PlayerStatusUIView : MonoBehaviour {
}
