/*
 * The zombie's attack on the player, entered while it sees him. Each Update turns it toward the
 * player; beyond 1.8 units it walks at him, within range it bites when the attack clip is not
 * playing and EnemyAttackTime has passed since the last bite, dealing EnemyDamage once a bite.
 */
using UnityEngine;

public class AttackState : FSMState
{
	const float attackRange = 1.8f;

	Transform transform;
	Transform targetTransform;
	PlayerInformation playerInformation;

	float attackTimer;

	public override void LoadReferences()
	{
		base.LoadReferences();

		transform = gameObject.transform;
		playerInformation = LevelSpawnController.PlayerInformationInstance;
		targetTransform = playerInformation.transform;
	}

	public override void Load()
	{
		Restart();

		attackTimer = 0f;

		// A path state loaded after this one routes toward the player with GetBestNode.
		MyKnowledgeBase.SawPlayer = true;
	}

	public override void Update(float timeDelta)
	{
		if(MyKnowledgeBase.IsDead) return;

		if(this.IsHit)
		{
			UpdateHit();
			return;
		}

		attackTimer -= timeDelta;

		Vector3 playerVector = targetTransform.position - transform.position;
		playerVector.y = 0f;

		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-playerVector), turnSpeed);

		if(playerVector.magnitude > attackRange)
		{
			UpdatePosition(playerVector, timeDelta);

			if(!enemyAnimation.isPlaying)
			{
				enemyAnimation.Play("walk", PlayMode.StopAll);
			}
		}
		else if(attackTimer < 0f && !enemyAnimation.IsPlaying("attack"))
		{
			attackTimer = MyKnowledgeBase.EnemyAttackTime;
			enemyAnimation.CrossFade("attack", 0.3f);

			if(playerInformation.GetCurrentHealth() > 0)
			{
				gameObject.audio.Stop();
				audioManager.PlayPackage(MyKnowledgeBase.HitSound, gameObject.audio);
				playerInformation.TakeDamage(MyKnowledgeBase.EnemyDamage, playerVector);
			}
		}
	}
}
