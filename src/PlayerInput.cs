/*
 * The project's input actions: an OnFoot map for walking, looking, aiming, firing, swapping,
 * reloading, cocking, the workbench and the menu, and an InWorkBench map for the workbench menu.
 * Each instance owns its own actions, so every input manager enables and disables its own copy.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The OnFoot and InWorkBench maps share keys: e is both Interact and Exit, and a and d drive both
/// Movement and the workbench switching. If both maps are enabled at once, one press reaches both.
/// </summary>
public class PlayerInput
{
    public OnFootActions OnFoot { get; } = new OnFootActions();
    public InWorkBenchActions InWorkBench { get; } = new InWorkBenchActions();

    public class OnFootActions
    {
        /// <summary>
        /// Each OnFootActions has its own map, so enabling one input manager's copy does not enable
        /// another's.
        /// </summary>
        private readonly InputActionMap map = new InputActionMap("OnFoot");

        public InputAction Movement { get; }
        public InputAction Look { get; }
        public InputAction Jump { get; }
        public InputAction ADS { get; }
        public InputAction FIRE { get; }
        public InputAction Weapon1 { get; }
        public InputAction Weapon2 { get; }
        public InputAction Weapon3 { get; }
        public InputAction ReloadMag { get; }
        public InputAction CockGun { get; }
        public InputAction Interact { get; }
        public InputAction Menu { get; }

        public OnFootActions()
        {
            Movement = map.AddAction("Movement", InputActionType.Value);
            // The composite gives up and down the y axis from w and s, and left and right the x
            // axis from a and d.
            Movement.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
            // A Value action that reads the mouse's movement since the last frame, not its
            // position.
            Look = map.AddAction("Look", InputActionType.Value, "<Mouse>/delta");
            Jump = map.AddAction("Jump", InputActionType.Button, "<Keyboard>/space");
            // Right mouse aims and left mouse fires; every other action in this map is on the
            // keyboard.
            ADS = map.AddAction("ADS", InputActionType.Button, "<Mouse>/rightButton");
            FIRE = map.AddAction("FIRE", InputActionType.Button, "<Mouse>/leftButton");
            Weapon1 = map.AddAction("Weapon1", InputActionType.Button, "<Keyboard>/1");
            Weapon2 = map.AddAction("Weapon2", InputActionType.Button, "<Keyboard>/2");
            Weapon3 = map.AddAction("Weapon3", InputActionType.Button, "<Keyboard>/3");
            ReloadMag = map.AddAction("ReloadMag", InputActionType.Button, "<Keyboard>/r");
            CockGun = map.AddAction("CockGun", InputActionType.Button, "<Keyboard>/f");
            Interact = map.AddAction("Interact", InputActionType.Button, "<Keyboard>/e");
            Menu = map.AddAction("Menu", InputActionType.Button, "<Keyboard>/escape");
        }

        /// <summary>
        /// Enabling or disabling the map switches all of its actions at once.
        /// </summary>
        public void Enable() => map.Enable();
        public void Disable() => map.Disable();
    }

    public class InWorkBenchActions
    {
        /// <summary>
        /// A separate map from OnFoot, so the two can be switched on and off independently.
        /// </summary>
        private readonly InputActionMap map = new InputActionMap("InWorkBench");

        public InputAction Exit { get; }
        public InputAction SwitchRight { get; }
        public InputAction SwitchLeft { get; }
        public InputAction Select { get; }
        public InputAction Back { get; }

        public InWorkBenchActions()
        {
            // The same e key as OnFoot's Interact.
            Exit = map.AddAction("Exit", InputActionType.Button, "<Keyboard>/e");
            SwitchRight = map.AddAction("SwitchRight", InputActionType.Button, "<Keyboard>/d");
            SwitchLeft = map.AddAction("SwitchLeft", InputActionType.Button, "<Keyboard>/a");
            // Select is on enter and Back on backspace.
            Select = map.AddAction("Select", InputActionType.Button, "<Keyboard>/enter");
            Back = map.AddAction("Back", InputActionType.Button, "<Keyboard>/backspace");
        }

        public void Enable() => map.Enable();
        public void Disable() => map.Disable();
    }
}
