// Stand-in for the Unity engine: Input and KeyCode, only what src/, the start and the tests call. Not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        E, F, J, N, Q, LeftShift
    }

    /// Answers what the host set for the frame.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        static readonly HashSet<string> pressedButtons = new HashSet<string>();

        /// The value last set with SetAxis, else 0.
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => pressedButtons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => pressedKeys.Contains(key);
        public static bool GetKey(KeyCode key) => pressedKeys.Contains(key);

        /// Stand-in only: holds the axis at value until set again.
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// Stand-in only: GetKeyDown and GetKey are true during the next frame only.
        public static void PressKey(KeyCode key) { pressedKeys.Add(key); }
        /// Stand-in only: GetButtonDown is true during the next frame only.
        public static void PressButton(string name) { pressedButtons.Add(name); }

        internal static void EndFrame() { pressedKeys.Clear(); pressedButtons.Clear(); }
        internal static void Reset() { axes.Clear(); EndFrame(); }
    }
}
