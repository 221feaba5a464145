/*
 * Fires once each time CompletedWalkIn is set.
 */
using UnityEngine;

public class MoveToEnterDoorTransition : FSMTransition 
{
	public MoveToEnterDoorTransition( string fromState, string toState) : base( fromState, toState )
	{		
	}
	
	public override void Startup ()
	{
	}

	public override bool Update( float timeDelta )
	{
		if( myEnemyKnowledge.CompletedWalkIn )
		{
			// Consuming the flag stops repeat firing until the walk-in completes again.
			myEnemyKnowledge.CompletedWalkIn = false;
			return true;
		}
		
		return false;
	}

	
	
}
