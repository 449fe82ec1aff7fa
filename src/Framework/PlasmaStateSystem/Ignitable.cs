/*
 * Contract for objects that react to being given a Sparklike.
 */
namespace Framework.PlasmaStateSystem
{
    public interface Ignitable
    {
        void Ignite(Sparklike spark);
    }
}
