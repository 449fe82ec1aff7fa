/*
 * Modifier that adds a fixed amount to the value computed so far.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class ShiftModifier : Modifierlike
    {
        private float ammount;

        public ShiftModifier(float ammount)
        {
            this.ammount = ammount;
        }

        public float GetStrength()
        {
            return ammount;
        }

        public float Apply(ModifiableVariable stat)
        {
            // For example, ammount -2 turns a current value of 7 into 5.
            return stat.GetCurrentValue() + ammount;
        }
    }
}
