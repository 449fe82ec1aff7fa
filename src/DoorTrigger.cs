/*
 * Moves whatever enters this trigger to the target transform's position. It moves the collider's
 * own GameObject, which may be a child rather than the root.
 */
using UnityEngine;
using Framework.Entities;

public class DoorTrigger : CoreBehaviour
{
    public Transform target;

    protected override void InnerAwake()
    {
    }

    protected override void InnerUpdate()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        collider.gameObject.transform.position = target.position;
    }
}
