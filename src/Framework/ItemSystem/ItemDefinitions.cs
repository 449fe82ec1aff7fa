namespace Framework.ItemSystem
{
    /// <summary>
    /// The item definitions service that ServiceProvider provides through ServiceLocator.
    /// </summary>
    public class ItemDefinitions
    {
    }
}
