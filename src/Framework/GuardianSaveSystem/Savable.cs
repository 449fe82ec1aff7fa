/*
 * Contract for writing state into an ObjectDataMap, returning it, and restoring from one.
 */
namespace Framework.GuardianSaveSystem
{
    public interface Savable
    {
        ObjectDataMap Save(ObjectDataMap data);
        void Load(ObjectDataMap data);
    }
}
