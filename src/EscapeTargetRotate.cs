/*
 * Spins the object about its local Y axis at RotationSpeed times SpeedScale degrees per second,
 * reversing direction every maxTime seconds.
 */
using UnityEngine;

public class EscapeTargetRotate : MonoBehaviour 
{
    public float RotationSpeed = 0.5f;
    public float maxTime = 10.0f;

    private float coolTime;
    private int SpeedScale = 100;
    private bool isChangeDir = false;

    void Update () 
    {
        coolTime += Time.deltaTime;

        if (coolTime >= maxTime) 
        {
            coolTime = 0;

            if (!isChangeDir)
            {
                isChangeDir = true;
            }

            else if (isChangeDir)
            {
                isChangeDir = false;
            }
        }

        if (!isChangeDir) 
        {
            // With the defaults, 0.5 × 100 gives 50 degrees per second, turning one way for 10
            // seconds and then back.
            transform.Rotate(0f,-RotationSpeed * Time.deltaTime * SpeedScale,0f);
        }

        if (isChangeDir) 
        {
            transform.Rotate(0f,RotationSpeed * Time.deltaTime * SpeedScale,0f);
        }
    }
}
