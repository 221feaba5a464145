/*
 * Plays larvspy and spews larvae toward the player, one every half second, until Boss.Spew finds
 * none free; every second one leaves health when it dies. Then it sets SpewedAll and starts the
 * spew cooldown with Boss.SpewDone, and BossHasSpewedAll waits for the clip to end.
 */
using UnityEngine;

public class BossSpewLarvaState : FSMState
{
	const float spewInterval = 0.5f;
	const float spewCooldown = 5f;

	Boss boss;
	Transform transform;
	Transform playerTransform;

	float spewTimer;
	int spewed;

	public override void LoadReferences()
	{
		base.LoadReferences();

		boss = gameObject.GetComponent<Boss>();
		transform = gameObject.transform;
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public override void Load()
	{
		Restart();

		spewTimer = spewInterval;
		spewed = 0;
		MyKnowledgeBase.SpewedAll = false;
		enemyAnimation.Play("larvspy", PlayMode.StopAll);
	}

	public override void Update(float timeDelta)
	{
		if(MyKnowledgeBase.SpewedAll) return;

		spewTimer -= timeDelta;
		if(spewTimer > 0f) return;

		spewTimer = spewInterval;

		if(boss != null && boss.Spew(playerTransform.position - transform.position, spewed % 2 == 1))
		{
			spewed++;
			return;
		}

		MyKnowledgeBase.SpewedAll = true;

		if(boss != null)
		{
			boss.SpewDone(spewCooldown);
		}
	}
}
