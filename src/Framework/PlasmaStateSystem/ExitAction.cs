/*
 * Parameterless void delegate type, named for a state's exit step.
 */
namespace Framework.PlasmaStateSystem
{
    public delegate void ExitAction();
}
