/*
 * State node contract: a named Transitionable that tests substate relations, picks a handler state
 * for a spark, lists leaf states, sets initial substates and runs its update.
 */
namespace Framework.PlasmaStateSystem
{
    public interface Statelike : Transitionable
    {
        string GetName();
        bool IsSubstate(Statelike superstate);
        Statelike GetHandler(Sparklike spark);

        Statelike[] GetLeafStates();

        void SetInitialStates(params Statelike[] initialStates);

        void InvokeUpdate();
    }
}
