using UnityEngine;
using Framework.Entities;

public class WatcherDeathHandler : CoreBehaviour
{
    protected override void InnerAwake()
    {
        // This is global, so any DeadAction, from whatever health component, destroys this object.
        AddGlobalActionHandler<Health.DeadAction>(this, HandleDeath);
    }

    protected override void InnerUpdate()
    {
    }

    private void HandleDeath(Health.DeadAction action)
    {
        Destroy(gameObject);
    }
}
