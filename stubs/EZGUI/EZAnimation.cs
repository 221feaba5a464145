// Stand-in for the EZ GUI asset's EZAnimation: a timed animation run frame by frame on its subject's object.
using System;
using UnityEngine;

public abstract class EZAnimation : MonoBehaviour
{
	public enum ANIM_MODE
	{
		By
	}

	public enum EASING_TYPE
	{
		Linear
	}

	// The value at a time, from start moving by delta over duration.
	public delegate float Interpolator(float time, float start, float delta, float duration);

	public delegate void CompletionDelegate(EZAnimation anim);

	protected Interpolator interpolator;

	private float duration;

	private float elapsed;

	// A copy made by Instantiate does not go on with the original's fade.
	[NonSerialized]
	private bool running;

	private CompletionDelegate endDelegate;

	public static Interpolator GetInterpolator(EASING_TYPE type)
	{
		return Linear;
	}

	private static float Linear(float time, float start, float delta, float duration)
	{
		return start + delta * (time / duration);
	}

	// Starts at once (the game asks for no delay and gives both delegates).
	protected void Begin(Interpolator interp, float duration, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		interpolator = interp;
		this.duration = duration;
		endDelegate = endDel;
		elapsed = 0f;
		running = true;
		enabled = true;
		OnStart();
		startDel(this);
	}

	protected void Update()
	{
		if (!running)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < duration)
		{
			Step(elapsed, duration);
			return;
		}
		running = false;
		enabled = false;
		Finish();
		endDelegate(this);
	}

	// Captures the start values.
	protected abstract void OnStart();

	// Applies the values at a time before the end.
	protected abstract void Step(float time, float duration);

	// Applies the end values.
	protected abstract void Finish();
}
