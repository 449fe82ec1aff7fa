/*
 * Alchemy table: using it crafts from the sender's AlchemistBag. When anything was made, it
 * announces a journal entry listing the crafted names.
 */
using UnityEngine;
using Framework.Entities;
using System.Collections.Generic;

public class TableResponsive : Responsive
{
    public class RecoveredAction : CoreAction
    {

    }

    protected override void InnerAwake()
    {
        base.InnerAwake();
        if (displayName == string.Empty)
            displayName = "Alchemy Table";
    }

    protected override void InnerUpdate()
    {
    }

    protected override void Respond(RespondAction action)
    {
        AlchemistBag bag = action.GetSender().GetGameObject().GetComponent<AlchemistBag>();
        if (bag != null)
        {
            List<string> crafted = bag.Craft();
            // Only non-empty results are logged. Two results x and y give the text ending
            // "following: x, y."
            if (crafted.Count > 0)
                Announce(new Journal.AddEntryAction("It took some time, but I managed to craft the following: " + string.Join(", ", crafted.ToArray()) + "."));
        }
    }
}
