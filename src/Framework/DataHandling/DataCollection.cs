namespace Framework.DataHandling
{
    /// <summary>
    /// Adds nothing to ObjectDataMap.
    /// </summary>
    public class DataCollection : GuardianSaveSystem.ObjectDataMap
    {
    }
}
