/*
 * Pickup that adds one to medHerbsCount in the sender's AlchemistBag and then sends itself
 * SetUsedAction. It does nothing for senders without a bag.
 */
using UnityEngine;

public class HerbsResponsive : Responsive
{
    protected override void InnerAwake()
    {
        base.InnerAwake();
        if (displayName == string.Empty)
            displayName = "Crimson Herbs";
    }

    protected override void InnerUpdate()
    {
    }

    protected override void Respond(RespondAction action)
    {
        AlchemistBag bag = action.GetSender().GetGameObject().GetComponent<AlchemistBag>();
        if (bag != null)
        {
            bag.medHerbsCount += 1;
            Interact(new PickUpDayCycleBehaviour.SetUsedAction());
        }
    }
}
