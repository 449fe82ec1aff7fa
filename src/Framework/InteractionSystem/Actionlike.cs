namespace Framework.InteractionSystem
{
    /// <summary>
    /// Anything sent between interactables; it knows its sender.
    /// </summary>
    public interface Actionlike : Receivable
    {
    }
}
