/*
 * Clears the player's _isZoomInOut flag once, delayTime seconds after this object starts, through
 * a name-based Invoke of ZoomInOut.
 */
using UnityEngine;

public class ZoomOnOff : MonoBehaviour
{
    PlayerBase pBase;
    public float delayTime = 0.5f;

    void Awake()
    {
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
    }

    // Use this for initialization
    void Start()
    {
        Invoke("ZoomInOut", delayTime);
    }

    void ZoomInOut()
    {       
        pBase._isZoomInOut = false;
    }
}
