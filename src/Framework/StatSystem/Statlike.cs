/*
 * Named modifiable variable that can be linked to a parent stat.
 */
namespace Framework.StatSystem
{
    public interface Statlike : ModifiableVariable
    {
        string GetName();
        void SetSuperstat(Statlike stat);
    }
}
