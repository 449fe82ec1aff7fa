// Stand-in for the Unity engine: Random, only what src/, the start and the tests call. Not the engine's code.

namespace UnityEngine
{
    /// Seeded and repeatable: InitState(seed) restarts the sequence (the first one is seed 0).
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        internal static void InitState(int seed) { rng = new System.Random(seed); }
        /// min to maxExclusive - 1; min when the range is empty.
        public static int Range(int min, int maxExclusive) => maxExclusive <= min ? min : rng.Next(min, maxExclusive);
        /// min to max, both included.
        public static float Range(float min, float max)
        {
            double t = rng.Next() / (double)(int.MaxValue - 1);
            return (float)(min + (max - (double)min) * t);
        }
    }
}
