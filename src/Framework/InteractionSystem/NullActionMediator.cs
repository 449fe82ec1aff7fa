namespace Framework.InteractionSystem
{
    /// <summary>
    /// Adds nothing to ActionMediator; ServiceLocator hands it out when no mediator was provided.
    /// </summary>
    public class NullActionMediator : ActionMediator
    {
    }
}
