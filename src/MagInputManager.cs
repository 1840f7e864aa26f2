/*
 * Builds its own on-foot action map and enables or disables it together with this component; no
 * callbacks are bound here, and OnHoldPerformed only logs a message.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public class MagInputManager : MonoBehaviour
{
    private PlayerInput playerInput;
    private PlayerInput.OnFootActions onFoot;

    private PlayerMotor motor;
    private PlayerLook look;

    void Awake()
    {
        playerInput = new PlayerInput();
        onFoot = playerInput.OnFoot;
    }

    void FixedUpdate()
    {
    }

    void LateUpdate()
    {
    }

    void OnEnable()
    {
        onFoot.Enable();
    }

    void OnDisable()
    {
        onFoot.Disable();
    }

    private void OnHoldPerformed(InputAction.CallbackContext context)
    {
        Debug.Log("Button held");
    }
}
