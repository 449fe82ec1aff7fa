/*
 * At each new day this removes existing watchers and, if any villagers remain, briefly enables one
 * spawner group chosen by threatLevel. Enabling and disabling a group in the same call makes each
 * active spawner under it run its OnEnable once, which spawns a watcher. Each traveller recovery
 * raises the threat level by one.
 */
using UnityEngine;
using Framework.Entities;

public class WatcherSpawnerDirector : CoreBehaviour 
{
	public GameObject lowThreatSpawners;
	public GameObject mediumThreatSpawners;
	public GameObject highThreatSpawners;

	public int threatLevel = 1;

	protected override void InnerAwake()
	{
		AddGlobalActionHandler<DayDirector.NewDayAction>(this, NewDay);
		AddGlobalActionHandler<TravellerResponsive.RecoveredAction>(this, TravellerRecovered);
	}

	protected override void InnerUpdate()
	{
	}

	private void TravellerRecovered(TravellerResponsive.RecoveredAction action)
	{
		threatLevel++;
	}

	private void NewDay(DayDirector.NewDayAction action)
	{
		// FindObjectsOfType returns active objects only, so inactive watchers are not removed.
		foreach (WatcherLogic watcher in FindObjectsOfType<WatcherLogic>())
		{
			Destroy(watcher.gameObject);
		}
		if (FindObjectsOfType<Villager>().Length > 0)
		{
			// Levels 1 and 2 are low, 3 to 5 medium and 6 upward high; below 1 nothing spawns.
			if (threatLevel >= 1 && threatLevel < 3)
			{
				Debug.Log("Low threat.");
				lowThreatSpawners.SetActive(true);
				// Disabled again at once so the next day's enable fires OnEnable afresh.
				lowThreatSpawners.SetActive(false);
			}
			else if (threatLevel >= 3 && threatLevel < 6)
			{
				Debug.Log("Medium threat.");
				mediumThreatSpawners.SetActive(true);
				mediumThreatSpawners.SetActive(false);
			}
			else if (threatLevel >= 6)
			{
				Debug.Log("High threat.");
				highThreatSpawners.SetActive(true);
				highThreatSpawners.SetActive(false);
			}
		}
	}
}
