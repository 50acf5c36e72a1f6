using UnityEngine;

/// <summary>
/// The tutorial's steps (object "TutorialManager"): each flag is set when its step is done.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public bool isFinishMove, isFinishMelee, isFinishBoom, isFinishCannon, isFinishBigBoom, isFinishSpin, isFinishTuto;
}
