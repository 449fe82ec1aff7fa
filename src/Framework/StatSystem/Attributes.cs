/*
 * Keeps an actor's stats in a dictionary keyed by stat id, together with the stat effects applied
 * to it. InnerAwake creates the stats and registers handlers for modifier and effect actions;
 * InnerStart then sends an ExposeAttributes action to its own object; each update ticks every
 * effect so timed ones can expire. Lookups by id fall back to a new Stat that is not stored when
 * the id is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework.Entities;
using Framework.InteractionSystem;
using Assets.Framework.Classes.Experiments;

namespace Framework.StatSystem
{
    [AddComponentMenu("Scripts/Framework/Actor Components/Base/Attributes")]
    public class Attributes : CoreBehaviour
    {
        public Dictionary<StatType.Id, Statlike> stats;
        public List<StatEffect> statEffects;

        public Attributes()
        {
        }

        /// <summary>
        /// A missing id returns a new Stat with base 1 that is not stored, so modifiers added to it
        /// have no lasting effect.
        /// </summary>
        public Statlike GetStat(StatType.Id id)
        {
            if (stats.ContainsKey(id) == false)
            {
                return new Stat(1f);
            }

            return stats[id];
        }

        public Statlike GetStat(StatType.Id id, float defaultValue)
        {
            if (stats.ContainsKey(id) == false)
            {
                return new Stat(defaultValue);
            }

            return stats[id];
        }

        /// <summary>
        /// Tries id, then fallbackId, then a new unstored Stat of defaultValue; when only
        /// fallbackId exists, its stored stat is returned and shares any modifiers added through
        /// it.
        /// </summary>
        public Statlike GetStat(StatType.Id id, StatType.Id fallbackId, float defaultValue)
        {
            if (stats.ContainsKey(id) == false)
            {
                if(stats.ContainsKey(fallbackId) == false)
                {
                    return new Stat(defaultValue);
                }

                return stats[fallbackId];
            }

            return stats[id];
        }

        protected override void InnerAwake()
        {
            stats = new Dictionary<StatType.Id, Statlike>();
            stats.Add(StatType.Example, new Stat("Example", 5f));
            stats.Add(StatType.WalkSpeed, new Stat("Walk Speed", 1f));
            stats.Add(StatType.JumpHeight, new Stat("Jump Height", 1f));
            stats.Add(StatType.MaxJumpCount, new Stat("Jump Count", 1f));

            statEffects = new List<StatEffect>();

            AddActionHandler<SendModifier>(ApplyModifier);
            AddActionHandler<ApplyStatEffect>(AddStatEffect);
        }

        protected override void InnerStart()
        {
            SelfInteract(new ExposeAttributes(this));
        }

        protected override void InnerUpdate()
        {
            for(int i = 0; i < statEffects.Count; i++)
            {
                statEffects[i].Update();
            }
        }

        /// <summary>
        /// The stat id must be one created in InnerAwake; the dictionary indexer throws
        /// KeyNotFoundException otherwise, unlike GetStat.
        /// </summary>
        private void ApplyModifier(SendModifier action)
        {
            stats[action.GetStatId()].AddModifier(action.GetModifier());
        }

        private void AddStatEffect(ApplyStatEffect action)
        {
            // The effect is stored before Apply so the update loop will tick it; Apply then adds
            // its modifiers and starts its timer if it has one.
            statEffects.Add(action.GetStatEffect());
            action.GetStatEffect().Apply(this);
        }
    }
}
