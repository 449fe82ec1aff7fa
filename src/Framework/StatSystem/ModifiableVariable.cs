/*
 * Contract for a value with a base and a list of modifiers. Modifiers can be added, removed by
 * instance or by type and strength, and listed, and the value can be read as base, current or
 * overall.
 */
using System.Collections.Generic;

namespace Framework.StatSystem
{
    public interface ModifiableVariable
    {
        void AddModifier(Modifierlike modifier);
        void RemoveModifier(Modifierlike modifier);
        void RemoveModifier<ModifierType>(float strength) where ModifierType : Modifierlike;
        List<Modifierlike> GetModifiers();
        float GetValue();
        float GetCurrentValue();
        float GetBaseValue();
    }
}
