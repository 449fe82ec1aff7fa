namespace Framework.ItemSystem
{
    /// <summary>
    /// Adds nothing to ItemDefinitions; ServiceLocator hands it out when none was provided.
    /// </summary>
    public class NullItemDefinitions : ItemDefinitions
    {
    }
}
