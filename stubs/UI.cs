// Stand-in for the Unity engine: UnityEngine.UI Text and Image as plain data, only what src/, the start and the tests call. Not the engine's code.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
