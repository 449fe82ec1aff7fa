/*
 * Pickup that adds one to invDropCount in the sender's AlchemistBag and then sends itself
 * SetUsedAction to be hidden. Senders without a bag get no response.
 */
using UnityEngine;

public class DropResponsive : Responsive
{
    protected override void InnerAwake()
    {
        base.InnerAwake();
        if (displayName == string.Empty)
            displayName = "Smoky Feather";
    }

    protected override void InnerUpdate()
    {

    }

    protected override void Respond(RespondAction action)
    {
        AlchemistBag bag = action.GetSender().GetGameObject().GetComponent<AlchemistBag>();
        if (bag != null)
        {
            bag.invDropCount += 1;
            Interact(new PickUpDayCycleBehaviour.SetUsedAction());
        }
    }
}
