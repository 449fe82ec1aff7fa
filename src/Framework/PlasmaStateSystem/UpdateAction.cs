/*
 * Parameterless void delegate type for per-update callbacks.
 */
namespace Framework.PlasmaStateSystem
{
    public delegate void UpdateAction();
}
