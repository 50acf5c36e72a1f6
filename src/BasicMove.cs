/*
 * Moves the object along its local z axis at speed units per second, halts it after four seconds,
 * and destroys it after ten.
 */
using UnityEngine;

public class BasicMove : MonoBehaviour
{
    #region Public Variables
    public float speed;
    #endregion

    #region Private Variables
    bool isStop = false;
    #endregion

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 10.0f);
        // Invoke finds CoinStop by its name string, so renaming that method would leave the object
        // moving.
        Invoke("CoinStop", 4f);
    }

    void Update()
    {
        if (isStop == false) {
            transform.Translate(0, 0, speed * Time.deltaTime);
        }
    }

    void CoinStop() {
        isStop = true;
    }
}
