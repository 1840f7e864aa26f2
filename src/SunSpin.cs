/*
 * Spins the object every frame by rotationSpeed degrees per second, scaled by frame time.
 */
using UnityEngine;

public class SunSpin : MonoBehaviour
{
    public Vector3 rotationSpeed = new Vector3(0, 1, 0); // Rotation speed (degrees per second)

    void Update()
    {
        transform.Rotate(rotationSpeed * Time.deltaTime); // Rotate the object
    }
}
