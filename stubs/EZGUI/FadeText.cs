// Stand-in for the EZ GUI asset's FadeText: fades a SpriteText's colour by a colour over time.
using UnityEngine;

public class FadeText : EZAnimation
{
	private SpriteText subject;

	private Color amount;

	private Color from;

	private Color to;

	// A text has one fade at a time: a new one replaces the running one. The game asks for no delay,
	// so the fade starts at once.
	public static FadeText Do(SpriteText text, ANIM_MODE mode, Color color, Interpolator interp, float duration, float delay, CompletionDelegate startDelegate, CompletionDelegate endDelegate)
	{
		FadeText fade = text.GetComponent<FadeText>();
		if (fade == null)
		{
			fade = text.gameObject.AddComponent<FadeText>();
		}
		fade.subject = text;
		fade.amount = color;
		fade.Begin(interp, duration, startDelegate, endDelegate);
		return fade;
	}

	protected override void OnStart()
	{
		from = subject.color;
		to = new Color(from.r + amount.r, from.g + amount.g, from.b + amount.b, from.a + amount.a);
	}

	protected override void Step(float time, float duration)
	{
		subject.SetColor(new Color(
			interpolator(time, from.r, to.r - from.r, duration),
			interpolator(time, from.g, to.g - from.g, duration),
			interpolator(time, from.b, to.b - from.b, duration),
			interpolator(time, from.a, to.a - from.a, duration)));
	}

	protected override void Finish()
	{
		subject.SetColor(to);
	}
}
