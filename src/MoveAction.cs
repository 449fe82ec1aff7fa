using UnityEngine;
using Framework.Entities;

/// <summary>
/// Action carrying a Vector3 target position to move toward.
/// </summary>
public class MoveAction : CoreAction
{
    public Vector3 target;

    public MoveAction(Vector3 target)
    {
        this.target = target;
    }
}
