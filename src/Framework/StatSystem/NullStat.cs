/*
 * Statlike with a fixed value: it ignores superstats and modifiers, reports no modifiers, and
 * returns the same number as its base, current and computed value. The float conversion lets it be
 * used where a number is expected.
 */
using System;
using System.Collections.Generic;

namespace Framework.StatSystem
{
    [Obsolete("Not currently required")]
    public class NullStat : ModifiableVariable, Statlike
    {
        private float value;

        public NullStat()
        {
            // Defaults to 1, the same value Attributes.GetStat gives a missing stat.
            value = 1;
        }

        public NullStat(float value)
        {
            this.value = value;
        }

        public string GetName()
        {
            return "Null";
        }

        public void SetSuperstat(Statlike superstat)
        {
        }

        public void AddModifier(Modifierlike modifier)
        {
        }

        public void RemoveModifier(Modifierlike modifier)
        {
        }

        public void RemoveModifier<ModifierType>(float strength) where ModifierType : Modifierlike
        {
        }

        /// <summary>
        /// Returns a new empty list on each call, so a Stat using this as its superstat gains no
        /// modifiers from it.
        /// </summary>
        public List<Modifierlike> GetModifiers()
        {
            return new List<Modifierlike>();
        }

        public float GetValue()
        {
            return value;
        }

        public float GetCurrentValue()
        {
            return value;
        }

        public float GetBaseValue()
        {
            return value;
        }

        public static implicit operator float(NullStat self)
        {
            return self.GetValue();
        }
    }
}
