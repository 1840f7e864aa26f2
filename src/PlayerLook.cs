using Cinemachine;
using UnityEngine;

public class PlayerLook : MonoBehaviour
{
   public CinemachineVirtualCamera cam;

    private float xRotation;

    public float xSensitivity;
    public float ySensitivity;

    public float lookSensitivity;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Applies look input: pitch goes to the camera and yaw rotates the whole player.
    /// </summary>
    public void ProcessLook(Vector2 input)
    {
        float mouseX = input.x;
        float mouseY = input.y;
        //calculate camera rotation for looking up and down
        xRotation -= (mouseY * Time.deltaTime) * ySensitivity;
        // Pitch is held to within 80 degrees up or down to stop the view flipping over.
        xRotation = Mathf.Clamp(xRotation, -80f, 80f);
        cam.transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        //rotate player to look left and right
        transform.Rotate(Vector3.up * (mouseX * Time.deltaTime) * xSensitivity);
    }
}
