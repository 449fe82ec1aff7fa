/*
 * Turns a Health death into a slowed, colour-graded half-second pause. It then respawns the
 * alchemist at the spawn point, empties three raw ingredient counts in the bag, revives it,
 * restores normal time and ends the day. HandleDeath starts the sequence and InnerUpdate finishes
 * it once deathTimer completes, while the dead flag stops repeated death actions from restarting
 * it. On each new day the alchemist is also moved to the spawn point and revived.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Extensions;
using Framework.Utility;

public class AlchemistDeathHandler : CoreBehaviour 
{
    public Transform spawn = null;
    public AlchemistBag bag = null;

    public int lives = 3;

    private bool dead = false;
    public float slowMotionSpeed = 0.1f;

    /// <summary>
    /// Its end value also sets the length of the screen fade-in, so the fade and the pause finish
    /// together.
    /// </summary>
    private UnityTimer deathTimer = new UnityTimer(0.5f, false);

    public GameObject camera;

    protected override void InnerAwake()
    {
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
        AddActionHandler<Health.DeadAction>(HandleDeath);
        bag = GetComponent<AlchemistBag>();
    }

    protected override void InnerUpdate()
    {
        if (dead)
        {
            deathTimer.Advance();
            if (deathTimer.IsComplete())
            {
                // Placed one unit above the spawn point.
                transform.position = spawn.transform.position + Vector3.up;

                // Crafted items and banishGemCount survive a death; only these three ingredient
                // counts are lost.
                bag.medHerbsCount = 0;
                bag.invDropCount = 0;
                bag.destroyDustCount = 0;

                Interact(new Health.ReviveAction());
                dead = false;
                deathTimer.Reset();
                Time.timeScale = 1;
                // Restores the physics step that HandleDeath scaled down along with the time
                // scale.
                Time.fixedDeltaTime = 0.02f;
                camera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = false;
                // The day director answers this by ending the current day and starting the next.
                Announce(new DayDirector.EndDayAction());
                Announce(new Journal.AddEntryAction("It took me a whole day to recover from that Watcher attack."));
            }
        }
    }

    private void HandleDeath(Health.DeadAction action)
    {
        if (!dead)
        {
            dead = true;
            Time.timeScale = slowMotionSpeed;
            // The physics step shrinks with the time scale so physics keeps the same number of
            // steps per real second; at 0.1 the step becomes 0.002.
            Time.fixedDeltaTime = slowMotionSpeed * 0.02f;
            
            camera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>().enabled = true;

            Announce(new FadeDisplay.FadeInAction(deathTimer.GetEnd()));

            Debug.Log("DEAD");
        }
    }

    private void NewDay(DayDirector.NewDayAction action)
    {
        transform.position = spawn.transform.position + Vector3.up;
        Interact(new Health.ReviveAction());
    }
}
