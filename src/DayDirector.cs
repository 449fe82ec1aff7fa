/*
 * Counts days and drives the day cycle. The first day starts in InnerStart. Each end-day action
 * destroys the object that first reported being spoken to and starts the next day. Starting a day
 * writes a journal entry with the number of days passed, increments dayNumber and posts a new-day
 * action plus a two-unit fade-out, which other components use to reset their daily state. Pressing
 * N runs the same transition.
 */
using Framework.Entities;
using UnityEngine;

public class DayDirector : CoreBehaviour 
{
	public int dayNumber = 0;

	public GameObject spokenToTarget = null;

	public class NewDayAction : CoreAction
	{
		public int dayNumber = 0;

		public NewDayAction(int dayNumber)
		{
			this.dayNumber = dayNumber;
		}
	}

	public class EndDayAction : CoreAction
	{
		public EndDayAction()
		{ }
	}

	protected override void InnerAwake()
	{
		AddGlobalActionHandler<PersonResponsive.ReportSpokenToAction>(this, RecordSpokenTo);
		AddGlobalActionHandler<EndDayAction>(this, EndDay);
	}

	protected override void InnerStart()
	{
		StartNewDay();
	}

	protected override void InnerUpdate()
	{
		// DEBUG
		if (Input.GetKeyDown(KeyCode.N))
		{
			EndOldDay();
			StartNewDay();
		}
	}

	/// <summary>
	/// Ends the current day.
	/// </summary>
	private void EndOldDay()
	{
		// After destruction spokenToTarget compares equal to null, so RecordSpokenTo accepts a new
		// target on the next day.
		Object.DestroyImmediate(spokenToTarget);
	}

	/// <summary>
	/// Starts a new day.
	/// </summary>
	private void StartNewDay()
	{
		// The first day, when dayNumber is still 0, gets no journal entry.
		if (dayNumber != 0)
		{
			Announce(new Journal.AddEntryAction(dayNumber + " day(s) have passed since the traveller arrived."));
		}
		dayNumber++;
		Announce(new NewDayAction(dayNumber));
		Announce(new FadeDisplay.FadeOutAction(2));
	}

	/// <summary>
	/// Ends the day.
	/// </summary>
	/// <param name="action">Action.</param>
	private void EndDay(EndDayAction action)
	{
		EndOldDay();
		StartNewDay();
	}

	/// <summary>
	/// Records the spoken to target.
	/// </summary>
	/// <param name="action">Action.</param>
	private void RecordSpokenTo(PersonResponsive.ReportSpokenToAction action)
	{
		// Only the first report since the last reset is kept.
		if (spokenToTarget == null)
		{
			spokenToTarget = action.GetSender().GetGameObject();
		}
	}
}
