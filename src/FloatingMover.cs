/*
 * Moves a physics body so it hovers floatHeight above Scene-layer ground, and answers move, stop
 * and turn actions sent to its object. Each update casts a ray straight down and pulls the body
 * toward the hover point, harder the further it is off that height. A move target is first dropped
 * onto the Scene surface the same way, so the body heads for the point floatHeight above it.
 * Handlers are registered after the base InnerAwake has run.
 */
using Framework.ActorComponents;
using Framework.Entities;
using Framework.StatSystem;
using Framework.Debugging;
using UnityEngine;

public class FloatingMover : PhysicsMover
{
    public Stat moveSpeed = new Stat(1);
    public Stat turnSpeed = new Stat(1);
    public float moveForce = 1;
    public float stopForce = 1;
    public float floatHeight = 1;
    public float floatSpeed = 1;

    protected override void InnerAwake()
    {
        base.InnerAwake();
        AddActionHandler<MoveAction>(Move);
        AddActionHandler<StopAction>(Stop);
        AddActionHandler<TurnAction>(Turn);
    }

    protected override void InnerUpdate()
    {
        base.InnerUpdate();

        RaycastHit hit;
        if(Physics.Raycast(transform.position, Vector3.down, out hit, 100, 1 << LayerMask.NameToLayer("Scene")))
        {
            // The speed grows with the vertical gap: with floatSpeed 1, a body 0.5 units off the
            // hover height is pulled at speed 1.5.
            float distanceFromFloat = Mathf.Abs(hit.point.y + floatHeight - transform.position.y);
            MoveToward(hit.point + Vector3.up * floatHeight, floatSpeed + distanceFromFloat, moveForce * 10, new Vector3(0,1,0));
            Draw.Axis(hit.point + Vector3.up * floatHeight, Color.yellow);
        }
    }

    private void Move(MoveAction action)
    {
        RaycastHit hit;
        // The ray starts 50 units above the target and reaches 100 down, so only ground within 50
        // units of the target counts; with no hit the move is ignored.
        if (Physics.Raycast(action.target + Vector3.up * 50, Vector3.down, out hit, 100, 1 << LayerMask.NameToLayer("Scene")))
        {
            // Multiplying by 1f turns the Stat into a float through its implicit conversion, which
            // recomputes the value with its modifiers.
            MoveToward(hit.point + Vector3.up * floatHeight, moveSpeed * 1f, moveForce * 10);
        }
    }

    private void Stop(StopAction action)
    {
        Stop(stopForce * 10);
    }

    private void Turn(TurnAction action)
    {
        TurnToward(action.target, turnSpeed * 1f, new Vector3(1,0,1));
    }
}
