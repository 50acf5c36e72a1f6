using UnityEngine;

/// <summary>
/// The slot machine on the "CameraRoot"-tagged object; the chip shop reads whether its window
/// is open.
/// </summary>
public class VegasSlots : MonoBehaviour
{
    public bool isOpenWindow;
}
