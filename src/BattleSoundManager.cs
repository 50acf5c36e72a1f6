using UnityEngine;

/// <summary>
/// The battle scene's sound player (on the "BGMManager" object).
/// </summary>
public class BattleSoundManager : MonoBehaviour
{
    public AudioSource _aSource;
    public AudioClip[] aClips;
}
