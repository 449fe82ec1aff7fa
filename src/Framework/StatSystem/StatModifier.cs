/*
 * Pairs a stat id with the modifier to attach to the stat of that id, as StatEffect uses it.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class StatModifier
    {
        public StatType.Id id;
        public Modifierlike modifier;

        public StatModifier(StatType.Id id, Modifierlike modifier)
        {
            this.id = id;
            this.modifier = modifier;
        }
    }
}
