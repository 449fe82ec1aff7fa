/*
 * When an object with AlchemistPlayerInput enters the trigger, this posts the first entry of a
 * named journal text and removes itself, but only once the current day has reached activationDay.
 * The day is taken from new-day actions, so it counts as 0 until the first one arrives.
 */
using Framework.Entities;
using UnityEngine;

public class JournalTrigger : CoreBehaviour 
{
    public string entryFile;

    private int actualDay = 0;
    public int activationDay = 0;


    protected override void InnerAwake()
    {
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
    }

    protected override void InnerUpdate()
    {
    }

    private void NewDay(DayDirector.NewDayAction action)
    {
        actualDay = action.dayNumber;
    }
    
    void OnTriggerEnter(Collider collider)
	{
        if (collider.GetComponent<AlchemistPlayerInput>() != null && actualDay >= activationDay)
        {
            Announce(new Journal.AddEntryAction(Journal.LoadText(entryFile)[0]));
            Destroy(gameObject);
        }
	}
}
