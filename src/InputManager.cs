/*
 * Connects the on-foot action map to the player's movement, look, aim, weapon swap, firing and
 * interaction components. Awake builds the action set and binds the button callbacks. FixedUpdate
 * feeds movement and refreshes the magazine and cock references from the gun anchor, and
 * LateUpdate feeds look after the frame's other updates. OnEnable and OnDisable switch the whole
 * map, so disabling this component silences every callback.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public class InputManager : MonoBehaviour
{
    private PlayerInput playerInput;
    private PlayerInput.OnFootActions onFoot;

    private PlayerMotor motor;
    private PlayerLook look;
    private Camswap ads;
    private WeaponSwap WS;
    private GunCheck GC;
    private MagSwap MagSwap;
    private FireNEWakm GunCock;
    public  GameObject GunAnchor;
    public WorkBenchInteract WorkBench;
    public MenuCamManager camManager;

    void Awake()
    {
        // Each manager builds its own PlayerInput, so enabling this map leaves maps owned by other
        // managers untouched.
        playerInput = new PlayerInput();
        onFoot = playerInput.OnFoot;
        motor = GetComponent<PlayerMotor>();
        look = GetComponent<PlayerLook>();
        ads = GetComponent<Camswap>();
        WS = GetComponent<WeaponSwap>();
        GC = GetComponent<GunCheck>();

        onFoot.ADS.performed += ctx => ads.functOnoffADS();
        onFoot.ADS.canceled += ctx => ads.functOnoffNoADS();
        // Press fires and release stops, so a held trigger keeps firing until the canceled
        // callback reaches FireStop.
        onFoot.FIRE.performed += ctx => GC._GunCheck();
        onFoot.FIRE.canceled += ctx => GC.FireStop();
        onFoot.Jump.performed += ctx => motor.Jump();
        onFoot.Weapon1.performed += ctx => WS.InputWeapon1();
        onFoot.Weapon2.performed += ctx => WS.InputWeapon2();
        onFoot.Weapon3.performed += ctx => WS.InputWeapon3();
        // MagSwap is only assigned in FixedUpdate, so a reload pressed before the first physics
        // step, or with no MagSwap on the gun in hand, does nothing.
        onFoot.ReloadMag.performed += ctx => { if (MagSwap != null) MagSwap.Reload(); };
        onFoot.CockGun.performed += ctx => GC._CockCheck();
        onFoot.Interact.performed += ctx => WorkBench.Interact();
        onFoot.Menu.performed += ctx => camManager.SwitchToMenu();
    }

    void FixedUpdate()
    {
        motor.ProcessMove(onFoot.Movement.ReadValue<Vector2>());
        // This is re-read every physics step so that reload follows the gun now under the anchor;
        // it is null when that gun has no MagSwap.
        MagSwap = GunAnchor.GetComponentInChildren<MagSwap>();
        GunCock = GunAnchor.GetComponentInChildren<FireNEWakm>();
    }

    void LateUpdate()
    {
        look.ProcessLook(onFoot.Look.ReadValue<Vector2>());
    }

    void OnEnable()
    {
        Debug.Log("OnFootOn");
        onFoot.Enable();
    }

    void OnDisable()
    {
        Debug.Log("OnFootOFF");
        onFoot.Disable();
    }
}
