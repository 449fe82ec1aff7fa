/*
 * Contract for objects with a parameterless Update method.
 */
namespace Framework.PlasmaStateSystem
{
    public interface Updatable
    {
        void Update();
    }
}
