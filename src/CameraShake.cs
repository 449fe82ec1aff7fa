/*
 * Jitters the camera sideways whenever a global shake action is posted, then returns it to its
 * starting local position once the 0.2 timer completes.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Utility;

public class CameraShake : CoreBehaviour 
{
	private bool shaking = false;

	private Vector3 localStartPosition;

	private UnityTimer shakeTimer = new UnityTimer(0.2f, false);

	protected override void InnerAwake()
	{
		AddGlobalActionHandler<ShakeAction>(this, Shake);
		localStartPosition = transform.localPosition;
	}

	protected override void InnerUpdate()
	{
		if (shaking)
		{
			// Each frame offsets by up to one unit along the camera's right axis from the stored
			// start, so offsets never accumulate.
			transform.localPosition = localStartPosition + transform.right * Random.Range(-1f, 1f);

			shakeTimer.Advance();
			if (shakeTimer.IsComplete())
			{
				transform.localPosition = localStartPosition;
				shaking = false;
				shakeTimer.Reset();
			}
		}
	}

	/// <summary>
	/// A shake posted during another only keeps the flag set; the timer is not restarted.
	/// </summary>
	private void Shake(ShakeAction action)
	{
		shaking = true;
	}

	public class ShakeAction : CoreAction
	{}

}
