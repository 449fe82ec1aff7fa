/*
 * Keeps an integer health value that revive, hurt and heal actions sent to its object change. Hurt
 * subtracts damage and sends a DeadAction once health reaches zero or below; heal is capped at
 * maxHealth, and revive restores health to maxHealth.
 */
using Framework.Entities;
using UnityEngine;

public class Health : CoreBehaviour
{
    public int health;
    public int maxHealth;

    protected override void InnerAwake()
    {
        AddActionHandler<ReviveAction>(Revive);
        AddActionHandler<HurtAction>(Hurt);
        AddActionHandler<HealAction>(Heal);
    }

    protected override void InnerUpdate()
    {
    }

    public class ReviveAction : CoreAction
    {
        public ReviveAction() { }
    }

    public class DeadAction : CoreAction
    {
        public DeadAction(CoreBehaviour sender) : base(sender) { }
    }

    public class HurtAction : CoreAction
    {
        public int damage;
        public HurtAction(int damage)
        {
            this.damage = damage;
        }
    }

    public class HealAction : CoreAction
    {
        public int amount;
        public HealAction(int amount)
        {
            this.amount = amount;
        }
    }

    private void Revive(ReviveAction action)
    {
        health = maxHealth;
    }

    private void Hurt(HurtAction action)
    {
        // Only an object named exactly Player triggers the camera shake announcement.
        if (gameObject.name == "Player")
        {
            Announce(new CameraShake.ShakeAction());
        }

        health -= action.damage;

        // Health is not clamped at zero and this check runs on every hit, so each further hit at
        // or below zero sends another DeadAction.
        if (health <= 0)
        {
            Interact(new DeadAction(this));
        }
    }

    private void Heal(HealAction action)
    {
        health += action.amount;
        // For example, health 8 with max 10 healed by 5 reaches 13 and is capped to 10.
        if (health>maxHealth) { health = maxHealth; }
    }
}
