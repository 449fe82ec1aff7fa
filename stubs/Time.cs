// Stand-in for the Unity engine: Time, only what src/, the start and the tests call. Not the engine's code.

namespace UnityEngine
{
    /// The frame loop (Stage.Frame) sets deltaTime, smoothDeltaTime and time.
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            deltaTime = 0f; smoothDeltaTime = 0f; time = 0f;
            timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
