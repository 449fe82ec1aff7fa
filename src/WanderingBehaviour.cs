/*
 * Makes an actor wander around the spot where it woke up. Each update while moving sends a
 * MoveAction and a TurnAction toward the current target to its own object, and picks a new random
 * target once within half a unit of it, comparing positions after projecting them with targetMask.
 * Start and stop actions switch the moving flag.
 */
using Framework.Entities;
using Framework.ActorComponents;
using Framework.InteractionSystem;
using UnityEngine;
using Framework.Extensions;
using Framework.Debugging;

public class WanderingBehaviour : CoreBehaviour
{
    /// <summary>
    /// Recorded once in InnerAwake; every target is chosen around it, not around the current
    /// position.
    /// </summary>
    Vector3 startPosition;
    public Vector3 targetPosition;
    public bool moving = true;
    public Vector3 targetMask = new Vector3(1, 0, 1);

    public class StartAutoMoveAction : CoreAction { public StartAutoMoveAction() { } }
    public class StopAutoMoveAction : CoreAction { public StopAutoMoveAction() { } }

    protected override void InnerAwake()
    {
        AddActionHandler<StartAutoMoveAction>(action => { moving = true; });
        AddActionHandler<StopAutoMoveAction>(action => { moving = false; });

        startPosition = transform.position;
        SetRandomTargetPosition();
    }

    protected override void InnerUpdate()
    {
        if (moving)
        {
            if (Vector3.Distance(transform.position.ProjectRelative(transform, targetMask), targetPosition.ProjectRelative(transform, targetMask)) < 0.5f)
            {
                SetRandomTargetPosition();
            }

            Draw.Axis(targetPosition, Color.blue);

            Interact(new MoveAction(targetPosition));
            Interact(new TurnAction(targetPosition));
        }
    }

    private void SetRandomTargetPosition()
    {
        RaycastHit hit;
        // Random.Range with ints excludes the upper bound, so offsets are whole numbers from -5 to
        // 4 on x and z; the ray starts 50 up and reaches 100 down.
        Vector3 rayOrigin = startPosition + new Vector3(Random.Range(-5,5), 50, Random.Range(-5, 5));
        // If the ray hits nothing, the previous target is kept; no layer mask is given here,
        // unlike the Scene-only casts in FloatingMover.
        if (Physics.Raycast(rayOrigin, Vector3.down, out hit, 100))
        {
            targetPosition = hit.point;
        }
    }
}
