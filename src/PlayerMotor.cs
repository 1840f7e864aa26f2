/*
 * Moves a CharacterController from a 2D input vector and applies gravity and jumping through a
 * stored vertical velocity. Update caches the grounded flag that ProcessMove and Jump read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMotor : MonoBehaviour
{
    private CharacterController controller;
    private Vector3 playerVelocity;

    public float speed = 5f;
    public float gravity = -9.8f;
    public float jump = 3f;
    private bool isGrounded;

    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        isGrounded = controller.isGrounded;
    }

    public void ProcessMove(Vector2 input)
    {
        Vector3 moveDirection = Vector3.zero;
        moveDirection.x = input.x;
        moveDirection.z = input.y;
        controller.Move(transform.TransformDirection(moveDirection) * speed * Time.deltaTime);
        playerVelocity.y += gravity * Time.deltaTime;
        // While grounded, downward speed is pinned at -2 so it does not build up, and the
        // controller stays pressed to the floor.
        if (isGrounded && playerVelocity.y < 0)
        {
            playerVelocity.y = -2f;
        }
        controller.Move(playerVelocity * Time.deltaTime);
    }

    public void Jump()
    {
        if (isGrounded)
        {
            // Take-off speed is sqrt(jump × -3 × gravity); with the defaults 3 and -9.8 that is
            // sqrt(88.2), about 9.39.
            playerVelocity.y = Mathf.Sqrt(jump * -3.0f * gravity); 
        }
    }

    public void Sprint()
    {

    }

                   
}
