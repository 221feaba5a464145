/*
 * While the boss sees the player it spits a projectile at him every two seconds, the first at
 * once, playing its spit clip, and idles in between. Without a Boss on the object there is
 * nothing to spit.
 */
using UnityEngine;

public class BossSpitAttackState : FSMState
{
	const float spitInterval = 2f;

	Boss boss;
	Transform playerTransform;

	float spitTimer;

	public override void LoadReferences()
	{
		base.LoadReferences();

		boss = gameObject.GetComponent<Boss>();
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public override void Load()
	{
		Restart();

		spitTimer = 0f;
	}

	public override void Update(float timeDelta)
	{
		spitTimer -= timeDelta;

		if(spitTimer <= 0f)
		{
			spitTimer = spitInterval;
			enemyAnimation.CrossFade("spit", 0.3f);

			if(boss != null)
			{
				boss.SpitTarget(playerTransform.position);
			}
		}
		else if(!enemyAnimation.isPlaying)
		{
			enemyAnimation.Play("idle", PlayMode.StopAll);
		}
	}
}
