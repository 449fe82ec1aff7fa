/*
 * Lets the alchemist, once per day and while the bag holds a destroy item, mark the nearest
 * townsperson within two units for death. Each new-day action clears the daily flag. The component
 * also keeps a mark count through add and remove mark actions, which watchers send when they start
 * and stop seeing the alchemist.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Extensions;
using Framework.Debugging;
using Framework.InteractionSystem;

public class AlchemistDestroyAbility : CoreBehaviour 
{
    public class AddMarkAction : CoreAction
    {
    }

    public class RemoveMarkAction : CoreAction
    {
    }

	/// <summary>
	/// Never negative, because RemoveMark clamps it at zero.
	/// </summary>
	public int marks = 0;

	private bool usedToday = false;

	private AlchemistBag bag;

    public void UseDestroy()
	{
		if (bag.destroyCount > 0 && !usedToday)
		{
            float closestDistance = float.MaxValue;
            GameObject closestTownsfolk = null;

            // Only colliders within a 2-unit radius are candidates, and the closest one carrying
            // PersonResponsive wins.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 2f);

            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].GetComponent<PersonResponsive>() != null && Vector3.Distance(transform.position, hitColliders[i].transform.position)< closestDistance)
                {
                    closestDistance = Vector3.Distance(transform.position, hitColliders[i].transform.position);
                    closestTownsfolk = hitColliders[i].gameObject;
                }
            }

            // With no townsperson in range, nothing is spent and today's use stays available.
            if (closestTownsfolk != null)
            {
                closestTownsfolk.Interact(new PersonResponsive.MarkForDeathAction());
                bag.destroyCount--;
                usedToday = true;
            }
        }
	}

	protected override void InnerAwake()
    {
        AddActionHandler<AddMarkAction>(AddMark);
        AddActionHandler<RemoveMarkAction>(RemoveMark);
        AddGlobalActionHandler<DayDirector.NewDayAction>(this, action => { usedToday = false; });

        bag = GetComponent<AlchemistBag>();
    }

    protected override void InnerUpdate()
    {
	}

    private void AddMark(AddMarkAction action)
    {
        marks++;
    }

    private void RemoveMark(RemoveMarkAction action)
    {
        marks--;
        // A remove with no matching add leaves the count at zero.
        if (marks < 0)
        {
            marks = 0;
        }
    }
}
