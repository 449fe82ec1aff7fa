/*
 * Holds the alchemist's raw ingredient counts and crafted item counts, and turns ingredients into
 * items at fixed per-item costs. Craft converts as many of each of three item kinds as the stock
 * allows. It posts a journal entry the first time each kind is made and returns one description
 * line per kind produced. CraftMedicine and CraftShadow make a single item each, and other
 * components read and change these public counts directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework.Entities;

public class AlchemistBag : CoreBehaviour 
{
	// Medicine
	public int medicineCount = 0;
	/// <summary>
	/// Herbs consumed per bowl of medicine, both by Craft and by CraftMedicine.
	/// </summary>
	public int medicineCost = 3;

	// Invisibility
	public int invisibilityCount = 0;
	public int shadowCost = 2;

	// Destroy
	public int destroyCount = 0;
	public int destroyCost = 4;

	// Banishment
	public int banishmentCount = 0;

	// Resources
	public int medHerbsCount = 0;
	public int invDropCount = 0;
	public int destroyDustCount = 0;
	public int banishGemCount = 0;

	/// <summary>
	/// Each flag stays true until Craft first makes that kind, so its intro journal entry is posted
	/// once per component instance; the single-item methods leave these flags untouched.
	/// </summary>
	private bool firstMed = true;
	private bool firstShadow = true;
	private bool firstMark = true;


	protected override void InnerAwake()
	{
	}

	protected override void InnerUpdate()
	{
	}

	public List<string> Craft()
	{
		int medsCraftedAmount = 0;
		int shadowCraftedAmount = 0;
		int destroyCraftedAmount = 0;

		if (medHerbsCount >= medicineCost)
		{
			// Only whole items are made: with 7 herbs and a cost of 3, two bowls are crafted and 1
			// herb is left over.
			medsCraftedAmount = Mathf.FloorToInt((float)medHerbsCount / medicineCost);
			medHerbsCount -= medicineCost * medsCraftedAmount;
			medicineCount += medsCraftedAmount;

			if (firstMed)
			{
				// LoadText yields a list, and only its first entry is posted.
				Announce(new Journal.AddEntryAction(Journal.LoadText("MedIntro")[0]));
				firstMed = false;
			}
		}
		if (invDropCount >= shadowCost)
		{
			shadowCraftedAmount = Mathf.FloorToInt((float)invDropCount / shadowCost);
			invDropCount -= shadowCost * shadowCraftedAmount;
			invisibilityCount += shadowCraftedAmount;

			if (firstShadow)
			{
				Announce(new Journal.AddEntryAction(Journal.LoadText("ShadowIntro")[0]));
				firstShadow = false;
			}
		}
		if (destroyDustCount >= destroyCost)
		{
			destroyCraftedAmount = Mathf.FloorToInt((float)destroyDustCount / destroyCost);
			destroyDustCount -= destroyCost * destroyCraftedAmount;
			destroyCount += destroyCraftedAmount;

			if (firstMark)
			{
				Announce(new Journal.AddEntryAction(Journal.LoadText("MarkIntro")[0]));
				firstMark = false;
			}
		}
		// Kinds that produced nothing are left out, so the list is empty when nothing was crafted.
		List<string> returnStrings = new List<string>();
		if (medsCraftedAmount > 0) returnStrings.Add(medsCraftedAmount + " bowl(s) of medicine");
		if (shadowCraftedAmount > 0) returnStrings.Add(shadowCraftedAmount + " vial(s) of cloaking potion");
		if (destroyCraftedAmount > 0) returnStrings.Add(destroyCraftedAmount + " death shard(s)");

		return returnStrings;
	}

	public void CraftMedicine()
	{
		if (medHerbsCount >= medicineCost)
		{
			medHerbsCount -= medicineCost;
			medicineCount++;
		}
	}

	public void CraftShadow()
	{
		if (invDropCount >= shadowCost)
		{
			invDropCount -= shadowCost;
			invisibilityCount++;
		}
	}

}
