// Stand-in for the Unity engine: Input, fed by the host (keys, axes, buttons, mouse).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set gives 0 here, unlike Unity, which throws an
            // ArgumentException for an axis not set up in the Input Manager.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown.Contains(button);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            buttonsDown.Clear();
            mouseDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
            buttons.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Holds only a few of Unity's key codes, with the same numbers Unity gives them.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        C = 99,
        V = 118
    }
}
