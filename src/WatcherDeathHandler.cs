using UnityEngine;
using Framework.Entities;

public class WatcherDeathHandler : CoreBehaviour
{
    protected override void InnerAwake()
    {
        // Only this object's own Health sends it here, so only a watcher that died is destroyed.
        AddActionHandler<Health.DeadAction>(HandleDeath);
    }

    protected override void InnerUpdate()
    {
    }

    private void HandleDeath(Health.DeadAction action)
    {
        Destroy(gameObject);
    }
}
