/*
 * The side boss's sight: it sees the player while he is inside any BossViewArea. The result is
 * written to SawPlayer, and the transition fires on every update where he is in none of them.
 * Nothing is tested before spawn or after death.
 */
using UnityEngine;

public class BossSideNotSeePlayerTransition : FSMTransition
{
	BossViewArea[] areas;

	public BossSideNotSeePlayerTransition( string fromState, string toState ) : base( fromState, toState )
	{
	}

	public override void Startup()
	{
		areas = Object.FindObjectsOfType(typeof(BossViewArea)) as BossViewArea[];
	}

	public override bool Update( float timeDelta )
	{
		if(myEnemyKnowledge.IsDead || !myEnemyKnowledge.HasSpawned) return false;

		bool found = false;

		for(int i = 0; i < areas.Length; ++i)
		{
			found |= areas[i].PlayerInside;
		}

		myEnemyKnowledge.SawPlayer = found;

		return !found;
	}
}
