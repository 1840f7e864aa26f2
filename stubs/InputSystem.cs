// Stand-in for Unity's Input System package (action maps, actions, composite bindings), written
// from the calls the scripts make; not the package's code. Actions read the key state that the
// host feeds through StandIn.EngineHost.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();
        public string name { get; }

        public InputActionMap(string name = null) { this.name = name; }

        public InputAction AddAction(string name, InputActionType type = default, string binding = null)
        {
            var action = new InputAction(name);
            if (binding != null) action.bindings.Add((null, binding));
            actions.Add(action);
            return action;
        }

        public void Enable() { foreach (InputAction a in actions) a.Enable(); }
        public void Disable() { foreach (InputAction a in actions) a.Disable(); }
    }

    /// <summary>
    /// Performed when a bound control goes down and canceled when it goes up, only while enabled, and
    /// only for presses made while enabled.
    /// </summary>
    public class InputAction
    {
        internal readonly List<(string part, string path)> bindings = new List<(string, string)>();
        bool pressed;

        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null) { this.name = name; }

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            pressed = false;
            Engine.enabledActions.Add(this);
        }

        public void Disable()
        {
            enabled = false;
            Engine.enabledActions.Remove(this);
        }

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        static string Control(string path) => path.Substring(path.LastIndexOf('/') + 1);

        internal bool Controls(string key) => bindings.Any(b => Control(b.path) == key);

        internal void Dispatch(bool down)
        {
            if (!enabled || down == pressed) return;
            pressed = down;
            (down ? performed : canceled)?.Invoke(new CallbackContext { action = this });
        }

        /// <summary>A Vector2 from a 2DVector composite, or from "&lt;Mouse&gt;/delta".</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            if (!enabled || typeof(TValue) != typeof(Vector2)) return default;
            if (bindings.Any(b => Control(b.path) == "delta")) return (TValue)(object)Engine.mouseDelta;
            float Held(string part) => bindings.Any(b => b.part == part && Engine.held.Contains(Control(b.path))) ? 1 : 0;
            var v = new Vector3(Held("right") - Held("left"), Held("up") - Held("down"), 0);
            if (v.magnitude > 1) v = v.normalized;
            return (TValue)(object)new Vector2(v.x, v.y);
        }

        public struct CallbackContext
        {
            public InputAction action;
        }

        public struct CompositeSyntax
        {
            readonly InputAction action;
            internal CompositeSyntax(InputAction action) { this.action = action; }

            public CompositeSyntax With(string name, string binding)
            {
                action.bindings.Add((name.ToLowerInvariant(), binding));
                return this;
            }
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    /// <summary>Stands in for the package's controls namespace, which the scripts import but do not call.</summary>
    public class ButtonControl { }
}
