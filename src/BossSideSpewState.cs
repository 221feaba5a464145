/*
 * The side boss's spew: plays larvspy, and if the clip runs out while the player is still in
 * sight (BossSideNotSeePlayerTransition leaves this state as soon as he is not) it hurts him by
 * EnemyDamage. Then it sets SpewedAll.
 */
using UnityEngine;

public class BossSideSpewState : FSMState
{
	Transform transform;
	PlayerInformation playerInformation;

	public override void LoadReferences()
	{
		base.LoadReferences();

		transform = gameObject.transform;
		playerInformation = LevelSpawnController.PlayerInformationInstance;
	}

	public override void Load()
	{
		Restart();

		MyKnowledgeBase.SpewedAll = false;
		enemyAnimation.Play("larvspy", PlayMode.StopAll);
	}

	public override void Update(float timeDelta)
	{
		if(MyKnowledgeBase.SpewedAll || enemyAnimation.IsPlaying("larvspy")) return;

		MyKnowledgeBase.SpewedAll = true;

		if(MyKnowledgeBase.SawPlayer)
		{
			playerInformation.TakeDamage(MyKnowledgeBase.EnemyDamage, playerInformation.transform.position - transform.position);
		}
	}
}
