// Stand-in for the Unity engine: Input and KeyCode, only what src/ calls. Not the engine's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Escape, LeftShift
    }

    /// Answers what the host set for the frame.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        static readonly HashSet<string> pressedButtons = new HashSet<string>();

        /// The value last set with SetAxis, else 0.
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => pressedButtons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => pressedKeys.Contains(key);
        public static bool GetKey(KeyCode key) => heldKeys.Contains(key) || pressedKeys.Contains(key);

        /// Stand-in only: holds the axis at value until set again.
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// Stand-in only: GetKeyDown and GetKey are true during the next frame only.
        public static void PressKey(KeyCode key) { pressedKeys.Add(key); }
        /// Stand-in only: GetKey is true while held.
        public static void SetKey(KeyCode key, bool held) { if (held) heldKeys.Add(key); else heldKeys.Remove(key); }
        /// Stand-in only: GetButtonDown is true during the next frame only.
        public static void PressButton(string name) { pressedButtons.Add(name); }

        internal static void EndFrame() { pressedKeys.Clear(); pressedButtons.Clear(); }
        internal static void Reset() { axes.Clear(); heldKeys.Clear(); EndFrame(); }
    }
}
