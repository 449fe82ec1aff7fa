/*
 * Shows a dialog box's text in its child named Text and hides the box after five timer units of
 * being active. Refresh must be called after text changes for the new text to appear.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.Extensions;
using Framework.Entities;
using Framework.Utility;

public class DialogBehaviour : CoreBehaviour 
{

	public string text;

	private UnityTimer timer = new UnityTimer(5, false);

	public void Refresh()
	{
		transform.RecursivelyFindChild("Text").GetComponent<Text>().text = text;
	}

	protected override void InnerAwake () 
	{
	}

	protected override void InnerUpdate()
	{
		timer.Advance();
		if (timer.IsComplete())
		{
			// Resetting before deactivation gives the next activation the full five units again.
			timer.Reset();
			gameObject.SetActive(false);
		}
	}

}
