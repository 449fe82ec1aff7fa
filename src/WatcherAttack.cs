/*
 * Handles an AttackAction by spawning a WatcherBolt missile one unit from the watcher toward the
 * target and giving it the target position and a force of 20.
 */
using UnityEngine;
using Framework.Entities;

public class WatcherAttack : CoreBehaviour
{
    public class AttackAction : CoreAction
    {
        public Vector3 target;
        public AttackAction(Vector3 target) { this.target = target; }
    }

    protected override void InnerAwake()
    {
        AddActionHandler<AttackAction>(Attack);
    }

    protected override void InnerUpdate()
    {
    }

    private void Attack(AttackAction action)
    {
        // If the target is the watcher's own position, the normalized offset is zero and the bolt
        // spawns at the watcher itself.
        GameObject obj = (GameObject)Instantiate(Resources.Load("WatcherBolt"), transform.position + (action.target - transform.position).normalized, new Quaternion());
        MissileBehaviour missile = obj.GetComponent<MissileBehaviour>();
        missile.targetPosition = action.target;
        missile.force = 20;
    }
}
