/*
 * Parameterless delegate that returns whether a transition may happen.
 */
namespace Framework.PlasmaStateSystem
{
    public delegate bool TransitionCondition();
}
