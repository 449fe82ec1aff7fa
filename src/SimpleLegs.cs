/*
 * PhysicsMover that handles MoveAction and StopAction on its entity by calling the base MoveToward
 * and Stop. The inspector forces are multiplied by 10 before use, and speed comes from the
 * moveSpeed stat.
 */
using UnityEngine;
using Framework.StatSystem;
using Framework.ActorComponents;

public class SimpleLegs : PhysicsMover
{
    public Stat moveSpeed = new Stat(1);
    public float moveForce = 1.0f;
    public float stopForce = 1.0f;

    protected override void InnerAwake()
    {
        base.InnerAwake();
        AddActionHandler<MoveAction>(Move);
        AddActionHandler<StopAction>(Stop);
    }

    protected override void InnerUpdate()
    {
        base.InnerUpdate();
    }

    private void Move(MoveAction action)
    {
        // Uses the Stat's float conversion for speed. With the default moveForce of 1, the force
        // argument is 10.
        MoveToward(action.target, (float)moveSpeed * 1.0f, moveForce * 10, new Vector3(1, 0, 1));
    }

    private void Stop(StopAction action)
    {
        Stop(stopForce * 10, new Vector3(1, 0, 1));
    }
}
