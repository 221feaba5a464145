/*
 * Fires after SpewedAll is set and the larvspy animation has stopped playing.
 */
using UnityEngine;

public class BossHasSpewedAll : FSMTransition 
{
	
	public BossHasSpewedAll( string fromState, string toState ) : base( fromState, toState )
	{		
	}
	
	public override bool Update( float dt )
	{
		if( myEnemyKnowledge.SpewedAll && !gameObject.animation.IsPlaying("larvspy") )
		{
			// Clearing the flag means the next spew cycle fires only once.
			myEnemyKnowledge.SpewedAll = false;
			return true;
		}
		
		return false;
	}
}
