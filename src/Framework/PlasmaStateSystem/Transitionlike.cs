/*
 * Transition contract: a target state, an optional condition, and a passes check.
 */
namespace Framework.PlasmaStateSystem
{
    public interface Transitionlike
    {
        Statelike GetState();
        TransitionCondition GetCondition();
        bool IsConditional();
        bool Passes();
    }
}
