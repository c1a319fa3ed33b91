// Stand-in for Unity's Input System (UnityEngine.InputSystem), which can't be had here: there is no
// keyboard, so the host presses a key by its binding path, e.g. "<Keyboard>/space", and every enabled
// action bound to that path is performed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        internal readonly string binding;

        public InputAction(string name = null, string binding = null)
        {
            this.binding = binding;
        }

        public event Action<CallbackContext> performed;

        public void Enable()
        {
            if (!enabled.Contains(this))
            {
                enabled.Add(this);
            }
        }

        public void Disable() => enabled.Remove(this);

        // Releases the action: it is disabled and drops its handlers.
        public void Dispose()
        {
            Disable();
            performed = null;
        }

        internal void Perform() => performed?.Invoke(new CallbackContext());

        public struct CallbackContext { }
    }

    public class InputActionReference : ScriptableObject { }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        public static void Press(string path)
        {
            foreach (InputSystem.InputAction action in InputSystem.InputAction.enabled.Where(a => a.binding == path).ToList())
            {
                action.Perform();
            }
        }
    }
}
