/*
 * Fires on the first update while EnterDoor is unset, and marks the enemy as inside.
 */
using UnityEngine;

public class EnterDoorTransition : FSMTransition 
{
	public EnterDoorTransition( string fromState, string toState ) : base( fromState, toState )
	{		
	}
	
	public override void Startup ()
	{
	}

	public override bool Update( float timeDelta )
	{
		if( ! myEnemyKnowledge.EnterDoor )
		{
			// Setting this flag stops later updates from firing again.
			myEnemyKnowledge.EnterDoor	= true;
			myEnemyKnowledge.IsInside	= true;
			return true;
		}
		
		return false;
	}
}
