/*
 * Base of the transitions between two named states. The machine sets gameObject and
 * myEnemyKnowledge and calls Startup once, Restart each time the from-state is entered, and
 * Update after the state's update: true changes to toState.
 */
using UnityEngine;

public abstract class FSMTransition
{
	public GameObject gameObject;
	public FSMEnemyKnowledge myEnemyKnowledge;

	public string fromState;
	public string toState;

	public FSMTransition(string fromState, string toState)
	{
		this.fromState = fromState;
		this.toState = toState;
	}

	public virtual void Startup()
	{
	}

	public virtual void Restart()
	{
	}

	public abstract bool Update(float timeDelta);
}
