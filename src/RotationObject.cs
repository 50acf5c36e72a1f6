using UnityEngine;

/// <summary>
/// Spins the object continuously around each enabled local axis.
/// </summary>
public class RotationObject : MonoBehaviour {

    public bool isRotationX;
    public bool isRotationY;
    public bool isRotationZ;

    public float RotationSpeed = 3.0f;
    int SpeedScale = 1000;

    private void Update()
    {

        if (isRotationX)
        {
            // Frame-rate independent. Degrees per second are RotationSpeed × SpeedScale, so the
            // default of 3 × 1000 gives 3000° per second.
            transform.Rotate(RotationSpeed * Time.deltaTime * SpeedScale, 0f, 0f);
        }
        if (isRotationY)
        {
            transform.Rotate(0f, RotationSpeed * Time.deltaTime * SpeedScale, 0f);
        }
        if (isRotationZ)
        {
            transform.Rotate(0f, 0f, RotationSpeed * Time.deltaTime * SpeedScale);
        }

    }
}
