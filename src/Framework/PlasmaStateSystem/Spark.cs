namespace Framework.PlasmaStateSystem
{
    /// <summary>
    /// Base for sparks that carry nothing but their type.
    /// </summary>
    public class Spark : Sparklike
    {
    }
}
