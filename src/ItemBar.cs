using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The craft progress bar. isPlayBar is true while it plays: a craft or upgrade sets it, the bar
/// fills over playTime seconds and clears it, which opens the windows and buttons again.
/// </summary>
public class ItemBar : MonoBehaviour
{
    private static ItemBar _instance;

    public static ItemBar Instance
    {
        get { return _instance; }
    }

    public bool isPlayBar;
    public Image barImage;
    public float playTime = 1f;
    private float _playTimer;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (isPlayBar)
        {
            _playTimer += Time.deltaTime;
            barImage.fillAmount = _playTimer / playTime;
            if (_playTimer >= playTime)
            {
                _playTimer = 0f;
                isPlayBar = false;
            }
        }
    }
}
