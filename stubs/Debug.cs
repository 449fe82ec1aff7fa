// Stand-in for the Unity engine: Debug, only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// Stand-in only: a line drawn with DrawLine this frame.
        public readonly struct DrawnLine
        {
            public readonly Vector3 start, end;
            internal DrawnLine(Vector3 start, Vector3 end) { this.start = start; this.end = end; }
        }

        /// Stand-in only: the lines drawn this frame (cleared as each frame begins).
        public static readonly List<DrawnLine> drawnLines = new List<DrawnLine>();

        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Out.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { drawnLines.Add(new DrawnLine(start, end)); }

        internal static void BeginFrame() { drawnLines.Clear(); }
    }
}
