/*
 * Pickup that adds one to destroyDustCount in the sender's AlchemistBag and then sends itself
 * SetUsedAction. Senders without a bag are ignored.
 */
using UnityEngine;

public class GemsResponsive : Responsive
{
    protected override void InnerAwake()
    {
        base.InnerAwake();
        if (displayName == string.Empty)
            displayName = "Glowing Gems";
    }

    protected override void InnerUpdate()
    {

    }

    protected override void Respond(RespondAction action)
    {
        AlchemistBag bag = action.GetSender().GetGameObject().GetComponent<AlchemistBag>();
        if (bag != null)
        {
            bag.destroyDustCount += 1;
            Interact(new PickUpDayCycleBehaviour.SetUsedAction());
        }
    }
}
