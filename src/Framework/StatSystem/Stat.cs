/*
 * Number with a base value and a list of modifiers, optionally inheriting modifiers from a
 * superstat. GetValue rebuilds the result on every call: it starts from the base, applies the
 * superstat's modifiers and then its own, each receiving the stat and reading the value so far
 * through GetCurrentValue. The implicit conversions to float and int call GetValue, so using a
 * Stat as a number reflects the modifiers present at that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.StatSystem
{
    [Serializable]
    public class Stat : ModifiableVariable, Statlike
    {
        private string name;
        public float baseValue;
        private float currentValue;
        private List<Modifierlike> modifiers;
        private Statlike superstat;

        public Stat(float value)
        {
            this.baseValue = value;
            this.modifiers = new List<Modifierlike>();
        }
		
		public Stat(string name, float value) : this(value)
        {
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        public void SetSuperstat(Statlike superstat)
        {
            // Throws ArgumentException when given this same stat; otherwise replaces any earlier
            // superstat.
            if (superstat == this)
            {
                throw new ArgumentException("Superstat is the same as stat it was passed into, will cause an infinite loop!");
            }

            this.superstat = superstat;
        }

        public void AddModifier(Modifierlike modifier)
        {
            modifiers.Add(modifier);
        }

        public void RemoveModifier(Modifierlike modifier)
        {
            modifiers.Remove(modifier);
        }

        public void RemoveModifier<ModifierType>(float strength) where ModifierType : Modifierlike
        {
            // Removes only the first modifier whose exact runtime type is ModifierType and whose
            // strength equals strength; subclasses do not match, and nothing happens if none
            // matches.
            for (int i = 0; i < modifiers.Count; i++)
            {
                if(modifiers[i].GetType() == typeof(ModifierType) && modifiers[i].GetStrength() == strength)
                {
                    modifiers.RemoveAt(i);
                    return;
                }
            }
        }

        public List<Modifierlike> GetModifiers()
        {
            // Builds a new list on each call, superstat modifiers first, so callers can change the
            // list without touching this stat.
            List<Modifierlike> modifiersList = new List<Modifierlike>();
            if (superstat != null)
            {
                modifiersList.AddRange(superstat.GetModifiers());
            }
            modifiersList.AddRange(modifiers);
            return modifiersList;
        }

        public float GetBaseValue()
        {
            return baseValue;
        }

        public float GetCurrentValue()
        {
            return currentValue;
        }

        public float GetValue()
        {
            // currentValue is reset to base first because modifiers read it through
            // GetCurrentValue; base 10 with Shift(2) then Scale(1.5) goes 10, 12, then 12 + 5 =
            // 17.
            currentValue = baseValue;

            if (superstat != null)
            {
                // GetModifiers builds a fresh list on each pass, and for a Stat superstat it also
                // holds modifiers from further up its own chain.
                for(int i = 0; i < superstat.GetModifiers().Count; i++)
                {
                    currentValue = superstat.GetModifiers()[i].Apply(this);
                }
            }

            for (int i = 0; i < modifiers.Count; i++)
            {
                currentValue = modifiers[i].Apply(this);
            }

            return currentValue;
        }

        public static implicit operator float(Stat self)
        {
            return self.GetValue();
        }

        public static implicit operator int(Stat self)
        {
            // The cast truncates toward zero, so 2.9 converts to 2 and -1.5 to -1.
            return (int)self.GetValue();
        }
    }
}
