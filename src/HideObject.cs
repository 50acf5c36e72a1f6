/*
 * Deactivates its game object hideTime seconds after every time it is enabled.
 */
using UnityEngine;

public class HideObject : MonoBehaviour
{
    public float hideTime;

    void OnEnable()
    {
        Invoke("HideObjectProcess", hideTime);
    }

    void HideObjectProcess()
    {
        gameObject.SetActive(false);
    }
}
