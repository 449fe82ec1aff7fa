namespace Framework.PlasmaStateSystem
{
    /// <summary>
    /// Fires transitions; its runtime type picks the transition.
    /// </summary>
    public interface Sparklike
    {
    }
}
