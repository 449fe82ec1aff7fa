// Stand-in for the Unity engine: Resources and TextAsset, only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// The text file Resources/<name>.txt beside the program as a TextAsset, else the prefab registered under
        /// that name, else null.
        public static Object Load(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
            if (File.Exists(path))
                return new TextAsset(File.ReadAllText(path));
            GameObject prefab;
            if (prefabs.TryGetValue(name, out prefab))
                return prefab;
            return null;
        }

        public static T Load<T>(string name) where T : Object
        {
            return Load(name) as T;
        }

        /// Stand-in only: registers a prefab under a name, as the engine's asset store would hold it. The prefab (built
        /// inactive, its fields set) leaves the scene: it is never found, updated or stepped, and it counts as active
        /// for its clones.
        public static void Register(string name, GameObject prefab)
        {
            prefab.isPrefab = true;
            prefab.LeaveScene();
            prefabs[name] = prefab;
        }

        internal static void Clear()
        {
            prefabs.Clear();
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        internal TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }
}
