/*
 * Sways the object back and forth around sinDirection on a sine wave, relative to its starting
 * rotation in local or world space.
 */
using UnityEngine;

/// <summary>
/// Rotate the transform on its axe by using a sinusoidale
/// </summary>
public class RotationOffset : MonoBehaviour
{
    public float Amplitude = 15f;   
    public Vector3 sinDirection = Vector3.up;   
    public float Speed = 1f;   
    public Space space = Space.Self;
    public float Offset;

    private Quaternion _initialRotation;
    
    // Start is called before the first frame update
    private void Start()
    {
        // Captured once, so the sway always centres on the start pose.
        _initialRotation = space == Space.Self? transform.localRotation : transform.rotation;
    }

    // Update is called once per frame
    private void Update()
    {
        // Amplitude 15 gives -15 to +15 degrees, Speed 1 repeats every 2π seconds, and Offset
        // shifts the phase so copies sway out of step.
        var offset = Quaternion.AngleAxis(Amplitude * Mathf.Sin(Time.time * Speed + Offset),sinDirection);
        if (space == Space.Self)
            transform.localRotation = _initialRotation * offset;
        else
            transform.rotation = _initialRotation * offset;
    }
    
}
