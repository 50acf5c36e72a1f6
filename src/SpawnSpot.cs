using UnityEngine;

// MonoBehaviour, Photon.MonoBehaviour
// 직접 작성할 경우 Empty는 MonoBehaviour 해야함.
public class SpawnSpot : MonoBehaviour
{
	/// <summary>
	/// Data only; this component has no behaviour of its own.
	/// </summary>
	public int teamId;
}
