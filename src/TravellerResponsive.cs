/*
 * Runs the traveller's treatment: when the player talks to it with enough medicine, it takes
 * healRequirement portions, writes a journal entry, freezes the player and starts a fade. After a
 * three-second timer it announces the end of the day, recovery and unfreezing. Each treatment
 * raises a heal counter, and on the NewDay where the counter equals healCountReq the traveller is
 * destroyed and a Maro object is spawned in its place.
 */
using UnityEngine;
using Framework.Entities;
using Framework.InteractionSystem;
using Framework.Sharing;
using Framework.Debugging;
using Framework.Utility;

public class TravellerResponsive : Responsive
{
    /// <summary>
    /// Number of treatments so far, compared with healCountReq on each NewDay; -1 after the swap.
    /// </summary>
    int currentHealCount;
    bool responding;
    public int healRequirement = 3;
    public int healCountReq = 7;
    /// <summary>
    /// Three seconds of frame time between starting a treatment and ending the day; its end is also
    /// passed to the fade.
    /// </summary>
    UnityTimer respondTimer = new UnityTimer(3, false);

    public class RecoveredAction : CoreAction { public RecoveredAction() { } }

    protected override void InnerAwake()
    {
        base.InnerAwake();
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
        if (displayName == string.Empty)
        {
            displayName = "The Traveller";
        }
    }

    protected override void InnerUpdate()
    {
        if (responding)
        {
            respondTimer.Advance();
            if (respondTimer.IsComplete())
            {
                // The timer is reset before the announcements so the next treatment starts from
                // zero.
                respondTimer.Reset();
                responding = false;
                Announce(new DayDirector.EndDayAction());
                Announce(new RecoveredAction());
                Announce(new AlchemistPlayerInput.UnfreezeAction());
            }
        }
    }

    void NewDay(DayDirector.NewDayAction action)
    {
        // The swap happens only on a NewDay where the count equals healCountReq exactly; setting
        // it to -1 keeps it from firing twice. A NewDay during a treatment waits for the
        // treatment's own, so its timer still frees the player.
        if(currentHealCount == healCountReq && !responding)
        {
            currentHealCount = -1;
            Destroy(gameObject);
            Instantiate(Resources.Load("Maro"), transform.position, Quaternion.Euler(0,-45,0));
        }
    }

    protected override void Respond(RespondAction action)
    {
        AlchemistBag bag = action.GetSender().GetGameObject().GetComponent<AlchemistBag>();
        if (bag != null)
        {
            // Nothing happens without an AlchemistBag or with fewer than healRequirement
            // medicines; 5 medicines with requirement 3 leaves 2.
            if (bag.medicineCount >= healRequirement)
            {
                bag.medicineCount -= healRequirement;
                // The count is read before it is incremented, so the special entries appear on the
                // third, fifth and seventh treatments and every other one gets the generic entry.
                if (currentHealCount==2)
                {
                    Announce(new Journal.AddEntryAction("The traveller is less feverish, but still weak."));
                }
                else if (currentHealCount == 4)
                {
                    Announce(new Journal.AddEntryAction("The traveller's condition has become more stable, but not perfect."));
                }
                else if (currentHealCount == 6)
                {
                    Announce(new Journal.AddEntryAction("The traveller has nearly recovered fully!"));
                }
                else { Announce(new Journal.AddEntryAction("I carefully fed the traveller 3 portions of the medicine and then went to bed.")); }

                responding = true;
                Announce(new AlchemistPlayerInput.FreezeAction());
                // The fade receives the timer's end, three seconds, as its argument.
                Announce(new FadeDisplay.FadeInAction(respondTimer.GetEnd()));
                currentHealCount++;
            }
        }

        
    }
}
