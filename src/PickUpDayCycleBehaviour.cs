/*
 * Hides a pickup on SetUsedAction by moving it to a point 100 units below the world origin, and on
 * each global NewDayAction decides whether to bring it back. A used pickup returns to its start
 * position with chance about 0.67; otherwise it becomes spent. A spent pickup clears that flag
 * with chance 0.2 per new day, and on a later day it gets the return roll again.
 */
using UnityEngine;
using Framework.Entities;

public class PickUpDayCycleBehaviour : CoreBehaviour
{
    public class SetUsedAction : CoreAction { }

    Vector3 startPosition;
    bool used;
    bool spent;

    protected override void InnerAwake()
    {
        AddActionHandler<SetUsedAction>(SetUsed);
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
        // The start position is recorded once, in awake, and is where every return goes.
        startPosition = transform.position;
    }

    protected override void InnerUpdate()
    {

    }

    void SetUsed(SetUsedAction action)
    {
        transform.position = Vector3.down * 100;
        used = true;
    }

    void NewDay(DayDirector.NewDayAction action)
    {
        if (!spent && used)
        {
            if(Random.Range(0f, 1f) > 0.33f)
            {
                transform.position = startPosition;
                used = false;
            }
            else
                spent = true;
        }

        // This also runs on the day spent was just set, so a failed return can be cleared at once,
        // giving a fresh roll the next day.
        if (spent && Random.Range(0f, 1f) > 0.8f)
            spent = false;
    }
}
