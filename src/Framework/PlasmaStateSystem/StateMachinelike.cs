namespace Framework.PlasmaStateSystem
{
    /// <summary>
    /// Holds current states, moves between them on sparks and updates them.
    /// </summary>
    public interface StateMachinelike : Statable, Ignitable, Updatable
    {
    }
}
