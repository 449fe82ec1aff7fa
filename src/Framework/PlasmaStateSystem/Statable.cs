/*
 * Contract for holding Statelike states: set initial ones, read them, test membership.
 */
namespace Framework.PlasmaStateSystem
{
    public interface Statable
    {
        void SetInitialState(params Statelike[] state);
        Statelike[] GetState();
        bool HasState(Statelike state);
    }
}
