/*
 * Bundle of stat modifiers that Attributes applies to an actor and that can be removed again after
 * a set time. Apply remembers the Attributes and adds each modifier to its stat; Update, called
 * every frame by Attributes, advances the timer while it runs and, once it completes, takes the
 * same modifier objects off the remembered Attributes. An effect built without a time is not
 * removed by Update.
 */
using System;
using Framework.Entities;
using Framework.Utility;

namespace Framework.StatSystem
{
    [Serializable]
    public class StatEffect : StatEffectlike
    {
        public bool timerOn;
        private StatModifiers statModifiers;
        private UnityTimer effectTimer;
        private Attributes attributes;
        
        public StatEffect(StatModifiers statModifiers)
        {
            timerOn = false;
            this.statModifiers = statModifiers;
        }

        public StatEffect(StatModifiers statModifiers, float time) : this(statModifiers)
        {
            // The timer starts at zero and not complete; it runs only once Apply switches timerOn
            // on.
            effectTimer = new UnityTimer(time, false);
        }

        /// <summary>
        /// Seconds left: the full duration before Apply and again after expiry, since the timer is
        /// then reset; 0 for an effect without a timer.
        /// </summary>
        public float TimeRemaining()
        {
            if (effectTimer != null)
            {
                return effectTimer.GetEnd() - effectTimer.GetCurrent();
            }
            else
            {
                return 0;
            }
        }

        public void Apply(Attributes attributes)
        {
            this.attributes = attributes;

            if(effectTimer != null)
            {
                timerOn = true;
            }

            for (int i = 0; i < statModifiers.Count; i++)
            {
                // GetStat returns an unstored Stat for an unknown id, so a modifier for a stat the
                // actor lacks has no effect.
                attributes.GetStat(statModifiers[i].id).AddModifier(statModifiers[i].modifier);
            }
        }

        /// <summary>
        /// Removes the same modifier objects Apply added, but from the Attributes passed in rather
        /// than the remembered one.
        /// </summary>
        public void Remove(Attributes attributes)
        {
            for (int i = 0; i < statModifiers.Count; i++)
            {
                attributes.GetStat(statModifiers[i].id).RemoveModifier(statModifiers[i].modifier);
            }
        }

        public void Update()
        {
            if(effectTimer != null && timerOn)
            {
                effectTimer.Advance();
                if (effectTimer.IsComplete())
                {
                    timerOn = false;
                    // Modifiers come off before the timer resets; the reset lets a later Apply run
                    // the full duration again.
                    Remove();
                    effectTimer.Reset();
                }
            }
        }

        private void Remove()
        {
            for (int i = 0; i < statModifiers.Count; i++)
            {
                attributes.GetStat(statModifiers[i].id).RemoveModifier(statModifiers[i].modifier);
            }
        }
    }
}
