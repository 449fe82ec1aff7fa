/*
 * Modifier that scales a stat's base value by factor and adds the resulting change onto the value
 * computed so far.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class ScaleModifier : Modifierlike
    {
        public float factor;
        
        public ScaleModifier(float factor)
        {
            this.factor = factor;
        }

        public float GetStrength()
        {
            return factor;
        }

        public float Apply(ModifiableVariable stat)
        {
            // With base 10 and factor 1.5, a current 12 becomes 12 + (15 - 10) = 17; factor 1
            // changes nothing.
            return stat.GetCurrentValue() + ((stat.GetBaseValue() * factor) - stat.GetBaseValue());
        }
    }
}
