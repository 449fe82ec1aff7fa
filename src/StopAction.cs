using UnityEngine;
using Framework.Entities;

/// <summary>
/// Empty action asking a mover to stop.
/// </summary>
public class StopAction : CoreAction
{
}
