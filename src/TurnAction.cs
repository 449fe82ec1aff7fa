using UnityEngine;
using Framework.Entities;

/// <summary>
/// Action carrying a Vector3 target to turn toward.
/// </summary>
public class TurnAction : CoreAction
{
    public Vector3 target;

    public TurnAction(Vector3 target)
    {
        this.target = target;
    }
}
