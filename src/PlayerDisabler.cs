/*
 * Turns the player on or off as a whole by toggling its movement, input, look, controller, swap,
 * gun-check and renderer components and the three gun objects together. Start looks the components
 * up on this object and then disables the player, so the player starts inactive until
 * PlayerEnabled is called.
 */
using UnityEngine;

public class PlayerDisabler : MonoBehaviour
{
    public PlayerMotor PlayerMotor;
    private InputManager InputManager;
    private PlayerLook PlayerLook;
    private CharacterController CharacterController;
    private WeaponSwap WeaponSwap;
    private GunCheck GunCheck;
    private MeshRenderer MeshRenderer;

    public GameObject AKM;
    public GameObject Mak;
    public GameObject KS;
    
    
    void Start()
    {
        PlayerMotor = GetComponent<PlayerMotor>();
        InputManager = GetComponent<InputManager>();
        PlayerLook = GetComponent<PlayerLook>();
        CharacterController = GetComponent<CharacterController>();
        WeaponSwap = GetComponent<WeaponSwap>();
        GunCheck = GetComponent<GunCheck>();
        MeshRenderer = GetComponent<MeshRenderer>();
        // This runs after the lookups above; if any of those components is missing from this
        // object, the toggles throw.
        PlayerDisabled();
    }

    public void PlayerDisabled()
    {
        PlayerMotor.enabled = false;
        InputManager.enabled = false;
        PlayerLook.enabled = false;
        CharacterController.enabled = false;
        WeaponSwap.enabled = false;
        GunCheck.enabled = false;
        MeshRenderer.enabled = false;

        AKM.active = false;
        Mak.active = false;
        KS.active = false;
    }
    public void PlayerEnabled()
    {
        PlayerMotor.enabled = true;
        InputManager.enabled = true;
        PlayerLook.enabled = true;
        CharacterController.enabled = true;
        WeaponSwap.enabled = true;
        GunCheck.enabled = true;
        MeshRenderer.enabled = true;
        AKM.active = true;
        Mak.active = true;
        KS.active = true;
    }
}
