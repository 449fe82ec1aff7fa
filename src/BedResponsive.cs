/*
 * Bed that, when used, freezes player input and starts a screen fade. After its 3-unit timer it
 * announces the end of the day, then lifts the freeze.
 */
using Framework.Utility;

public class BedResponsive : Responsive
{
    private UnityTimer respondTimer = new UnityTimer(3, false);
    private bool responding;

    protected override void InnerAwake()
    {
        base.InnerAwake();
        // The default name applies only when the inspector value is empty.
        if (displayName == string.Empty)
            displayName = "Bed";
    }

    protected override void InnerUpdate()
    {
        if (responding)
        {
            respondTimer.Advance();

            if (respondTimer.IsComplete())
            {
                // The day ends before input is unfrozen, so the player cannot act in between.
                Announce(new DayDirector.EndDayAction());
                respondTimer.Reset();
                responding = false;
                Announce(new AlchemistPlayerInput.UnfreezeAction());
            }
        }
    }

    protected override void Respond(RespondAction action)
    {
        responding = true;
        Announce(new AlchemistPlayerInput.FreezeAction());
        // The fade receives the timer's end value, so fade and freeze share one length.
        Announce(new FadeDisplay.FadeInAction(respondTimer.GetEnd()));
    }
}
