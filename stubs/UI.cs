// Stand-in for the Unity engine: UnityEngine.UI Text and Image as plain data, only what src/ calls. Not the engine's code.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string content = "";

        /// Stand-in only: raised when a Text's text changes value (the host shows those of active objects).
        public static event Action<Text> changed;

        public string text
        {
            get { return content; }
            set
            {
                if (content == value) return;
                content = value;
                Action<Text> handler = changed;
                if (handler != null) handler(this);
            }
        }
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
