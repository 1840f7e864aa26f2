/*
 * Binds the workbench action map to exit, menu paging and weapon selection, and enables it only
 * while this component is enabled. Awake replaces the inspector's WorkBenchInteract with the one
 * on this object. MenuManager and WeaponSelect are never looked up here, so they must be set in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public class WorkBenchIntputManager : MonoBehaviour
{
    private PlayerInput playerInput;
    private PlayerInput.InWorkBenchActions InWorkBench;
    public WorkBenchInteract WorkBenchInteract;
    public WeaponSelect WeaponSelect;
    public MenuManager MenuManager;

    void Awake()
    {
        playerInput = new PlayerInput();
        InWorkBench = playerInput.InWorkBench;
        WorkBenchInteract = GetComponent<WorkBenchInteract>();

        InWorkBench.Exit.performed += ctx => WorkBenchInteract.Interact();
        InWorkBench.SwitchRight.performed += ctx => MenuManager.Right();
        InWorkBench.SwitchLeft.performed += ctx => MenuManager.Left();
        InWorkBench.Select.performed += ctx => WeaponSelect.Select();
        InWorkBench.Back.performed += ctx => WeaponSelect.Back();

    }

    void OnEnable()
    {
        InWorkBench.Enable();
    }

    void OnDisable()
    {
        InWorkBench.Disable();
    }
}
