/*
 * Parameterless void delegate type, named for a state's enter step.
 */
namespace Framework.PlasmaStateSystem
{
    public delegate void EnterAction();
}
