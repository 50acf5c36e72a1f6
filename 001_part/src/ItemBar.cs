using UnityEngine;

/// <summary>
/// The craft progress bar. isPlayBar is true while it plays.
/// </summary>
public class ItemBar : MonoBehaviour
{
    private static ItemBar _instance;

    public static ItemBar Instance
    {
        get { return _instance; }
    }

    public bool isPlayBar;

    void Awake()
    {
        _instance = this;
    }
}
