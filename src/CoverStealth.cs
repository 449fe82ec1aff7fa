using UnityEngine;
using Framework.Entities;

/// <summary>
/// Empty component that requires an ActorClassifier on the same GameObject.
/// </summary>
[RequireComponent(typeof(ActorClassifier))]
public class CoverStealth : CoreBehaviour
{

    protected override void InnerAwake()
    {
    }

    protected override void InnerUpdate()
    {

    }
}
