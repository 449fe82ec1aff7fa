/*
 * Contract for registering transitions to a target state keyed by spark type, optionally guarded
 * by a condition. Applying a spark returns the resulting states, and the enter and exit steps can
 * be invoked.
 */
namespace Framework.PlasmaStateSystem
{
    public interface Transitionable
    {
        void SetTransition<SparkType>(Statelike targetState) where SparkType : Sparklike;
        void SetTransition<SparkType>(Statelike targetState, TransitionCondition condition) where SparkType : Sparklike;

        Statelike[] Transition(Sparklike spark);

        void InvokeEnter();
        void InvokeExit();
    }
}
