/*
 * Brings a boss in: Load clears the flags of its last life, the first Update marks it spawned and
 * alive, so HasSpawnedTransition moves on. Hits do nothing here.
 */
using UnityEngine;

public class BossSpawnState : FSMState
{
	public override void Load()
	{
		Restart();

		MyKnowledgeBase.HasSpawned = false;
		MyKnowledgeBase.IsDead = false;
		MyKnowledgeBase.SawPlayer = false;
		MyKnowledgeBase.SpewedAll = false;
	}

	public override void Hit()
	{}

	public override void Update(float timeDelta)
	{
		if(!MyKnowledgeBase.HasSpawned)
		{
			MyKnowledgeBase.HasSpawned = true;
			MyKnowledgeBase.IsDead = false;
		}
	}
}
