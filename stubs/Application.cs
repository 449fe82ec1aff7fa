// Stand-in for the Unity engine: Application, only what src/, the start and the tests call. Not the engine's code.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// The program's base directory, without a trailing separator.
        public static string dataPath =>
            AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
    }
}
