/*
 * Inverts the boss sight check, firing on every update where the base see-player transition would
 * not fire.
 */
using UnityEngine;

public class BossNotSeePlayerTransition : BossSeePlayerTransition 
{
	
	public BossNotSeePlayerTransition( string fromState, string toState )
		: base(fromState, toState)
	{
		
	}
	
	public override bool Update( float timeDelta )
	{
		return !base.Update( timeDelta );
	}
}
