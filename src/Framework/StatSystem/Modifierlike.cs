/*
 * Modifier contract: a strength and a function computing a value from a variable.
 */
namespace Framework.StatSystem
{
    public interface Modifierlike
    {
        float GetStrength();
        float Apply(ModifiableVariable variable);
    }
}
