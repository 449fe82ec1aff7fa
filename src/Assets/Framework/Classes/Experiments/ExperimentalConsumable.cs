/*
 * Pickups that apply a timed stat effect to whatever enters their trigger. On contact the
 * consumable asks every CoreBehaviour on the entering object to expose its handled action types to
 * it. It then sends an ApplyStatEffect through ExposedInteract, so only components that registered
 * a handler for ApplyStatEffect receive it. The pickup destroys itself only when at least one of
 * them accepted the action. SendModifier is a second action type that carries a stat id and a
 * single modifier.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Extensions;
using Framework.StatSystem;

namespace Assets.Framework.Classes.Experiments
{
    public class ApplyStatEffect : CoreAction
    {
        private StatEffect statEffect;

        public ApplyStatEffect(CoreBehaviour sender, StatEffect statEffect): base(sender)
        {
            this.statEffect = statEffect;
        }

        public StatEffect GetStatEffect()
        {
            return statEffect;
        }
    }

    public class SendModifier : CoreAction
    {
        private StatType.Id statId;
        private Modifierlike modifier;

        public SendModifier(CoreBehaviour sender, StatType.Id statId, Modifierlike modifier) : base(sender)
        {
            this.statId = statId;
            this.modifier = modifier;
        }

        public StatType.Id GetStatId()
        {
            return statId;
        }

        public Modifierlike GetModifier()
        {
            return modifier;
        }
    }

    public class ExperimentalConsumable : CoreBehaviour
    {
        /// <summary>
        /// false gives MaxJumpCount a shift of +1 for 5 s. true gives WalkSpeed a scale of 2 for
        /// 3 s.
        /// </summary>
        public bool type = false;

        protected void OnTriggerEnter(Collider collider)
        {
            // This must run before ExposedInteract. Without it the consumable's exposed map may
            // hold no receiver for ApplyStatEffect, and the effect would reach nobody.
            collider.gameObject.RequestExpose(this);
            bool consumed = false;

            if (type)
            {
                consumed = ExposedInteract(new ApplyStatEffect(this, new StatEffect(new StatModifiers { { StatType.WalkSpeed, new ScaleModifier(2f) } }, 3f)));
            }
            else
            {
                consumed = ExposedInteract(new ApplyStatEffect(this, new StatEffect(new StatModifiers { { StatType.MaxJumpCount, new ShiftModifier(1f) } }, 5f)));
            }

            if (consumed)
            {
                Destroy(gameObject);
            }
        }

        protected void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
