/*
 * Fires while HasSpawned is true and does not clear the flag, so it keeps firing on every update
 * until the flag is reset.
 */
using UnityEngine;

public class HasSpawnedTransition : FSMTransition 
{
	public HasSpawnedTransition( string fromState, string toState ) : base( fromState, toState )
	{		
	}
	
	public override bool Update( float timeDelta )
	{
		return myEnemyKnowledge.HasSpawned;
	}
}
