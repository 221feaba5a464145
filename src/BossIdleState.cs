/*
 * The boss waits, looping its idle clip, until it sees the player or may spew.
 */
using UnityEngine;

public class BossIdleState : FSMState
{
	public override void Load()
	{
		Restart();

		enemyAnimation.CrossFade("idle", 0.3f);
	}

	public override void Update(float timeDelta)
	{
		if(!enemyAnimation.isPlaying)
		{
			enemyAnimation.Play("idle", PlayMode.StopAll);
		}
	}
}
