/*
 * Fades a screen image panel in to opaque or out to transparent, over a time given by global fade
 * actions. Both fades share one timer. A fade-out overrides a running fade-in and restarts the
 * timer, while a fade-in is ignored while either fade is running. The RGB comes from the panel's
 * colour read in Awake, and only alpha changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.Entities;
using Framework.Utility;

public class FadeDisplay : CoreBehaviour
{
	public UnityTimer fadeTimer = new UnityTimer(1, false);

	public Image panel;

	private Color color;

	private bool fadeIn = false;
	private bool fadeOut = false;

	protected override void InnerAwake()
	{
		AddGlobalActionHandler<FadeInAction>(this, FadeIn);
		AddGlobalActionHandler<FadeOutAction>(this, FadeOut);
		panel = GetComponent<Image>();
		color = panel.color;
	}

	protected override void InnerUpdate()
	{
		// The fadeOut check keeps a fade-in from advancing the shared timer while a fade-out runs.
		if (fadeIn && fadeOut == false)
		{
			fadeTimer.Advance();
			// Alpha rises with the elapsed share, for example 0.5 after 1 of 2 units.
			panel.color = new Color(color.r, color.g, color.b, fadeTimer.GetCurrent() / fadeTimer.GetEnd());
			if (fadeTimer.IsComplete())
			{
				fadeTimer.Reset();
				fadeIn = false;
			}
		}
		if (fadeOut)
		{
			fadeTimer.Advance();
			// Alpha falls from 1 to 0 as the timer runs.
			panel.color = new Color(color.r, color.g, color.b, 1f - (fadeTimer.GetCurrent() / fadeTimer.GetEnd()));
			if (fadeTimer.IsComplete())
			{
				fadeTimer.Reset();
				fadeOut = false;
			}
		}
	}

	private void FadeIn(FadeInAction action)
	{
		if (fadeIn == false && fadeOut == false)
		{
			// No reset is needed, because a fade-in only starts when idle and each completed fade
			// has already reset the timer.
			fadeTimer.SetEnd(action.time);
			fadeIn = true;
			fadeOut = false;
		}
	}

	private void FadeOut(FadeOutAction action)
	{
		if (fadeOut == false)
		{
			// Reset because a fade-out may cut in partway through a fade-in.
			fadeTimer.Reset();
			fadeTimer.SetEnd(action.time);
			fadeOut = true;
			fadeIn = false;
		}
	}

	public class FadeInAction : CoreAction
	{
		public float time = 0f;

		public FadeInAction(float time)
		{
			this.time = time;
		}
	}

	public class FadeOutAction : CoreAction
	{
		public float time = 0f;

		public FadeOutAction(float time)
		{
			this.time = time;
		}
	}
}
