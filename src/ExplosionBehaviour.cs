/*
 * Hurts everything inside its sphere once on start, except its creator. It then fades its material
 * out over half a timer unit and destroys itself.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Extensions;
using Framework.Utility;

public class ExplosionBehaviour : CoreBehaviour 
{
	public UnityTimer timer = new UnityTimer(0.5f, false);

	private MeshRenderer renderer;

	public GameObject creator;

	private Color startColour;

	protected override void InnerAwake()
	{
		renderer = GetComponent<MeshRenderer>();
		startColour = renderer.material.color;
	}

	protected override void InnerStart()
	{
		// The radius is half the x scale, so a scale of 4 hurts within 2 units.
		Collider[] collisions = Physics.OverlapSphere(transform.position, transform.localScale.x/2);

		for (int i = 0; i < collisions.Length; i++)
		{
			if (collisions[i].gameObject != creator)
			{
				// Every collider found is hurt separately, so an object with two colliders in
				// range takes 25 twice.
				collisions[i].gameObject.Interact(new Health.HurtAction(25));
			}
		}
	}

	protected override void InnerUpdate()
	{
		timer.Advance();

		// Alpha falls from 1 to 0 as the timer runs; at 0.25 of 0.5 it is 0.5.
		renderer.material.color = new Color(startColour.r, startColour.g, startColour.b, 1 - timer.GetCurrent()/timer.GetEnd());

		if (timer.IsComplete())
		{
			Destroy(gameObject);
		}
	}



}
