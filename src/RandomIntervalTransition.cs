/*
 * Fires after a random delay between timeMin and timeMax, assuming timeMax is larger.
 */
using UnityEngine;

/// <summary>
/// Class for a transition between two states... triggerd by an random intervall based on time
/// </summary>
public class RandomIntervalTransition : FSMTransition
{
	private float timeMin;
	private float timeMax;
	private float timeElapsed;
	
	// ------------------------------------------------------------------
	// Name : RandomIntervalTransition
	// Desc : creats a new RandomIntervalTransition
	// ------------------------------------------------------------------
	public RandomIntervalTransition(string fromState, string toState,float timemin, float timemax) : base (fromState ,toState) 
	{
		this.timeMin = timemin;
		this.timeMax = timemax;
		this.Restart();
	}
	// ------------------------------------------------------------------
	// Name : Restart
	// Desc : restarts the transtion
	// ------------------------------------------------------------------

	public override void Restart()
	{
		timeElapsed=0f;
	}

	public override bool Update(float timeDelta)
	{
		timeElapsed += timeDelta;
		// Past timeMin the chance grows each frame. With min 2, max 4 and 3 seconds elapsed,
		// dpercent is 0.5 and dTest 0.25, so a rand in 0..0.5 passes half the time. From timeMax
		// on, dTest is 0 or less and the test always passes.
		if(timeElapsed >= timeMin)
		{
			float dRange = timeMax - timeMin;
			float dIntervall = timeElapsed - timeMin;
			
			float dpercent = dIntervall/dRange;
			float dTest = (dIntervall - (dIntervall*dpercent))/dRange;
			float rand = UnityEngine.Random.Range(0.0f, dpercent);
			
			if(rand >= dTest)
			{	
				// Reset on success so the next interval starts from zero.
				timeElapsed = 0f;
				return true;
			}
			
		}	
		return false;	
	}
}
