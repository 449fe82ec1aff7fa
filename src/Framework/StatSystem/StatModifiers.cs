/*
 * List of StatModifier entries; its extra Add builds an entry from an id and a modifier in one
 * call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework.StatSystem
{
    public class StatModifiers : List<StatModifier>
    {
        public void Add(StatType.Id id, Modifierlike modifier)
        {
            Add(new StatModifier(id, modifier));
        }
    }
}
