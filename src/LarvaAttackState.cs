/*
 * Chases and bites the nearest player for a larva. Load caches every object tagged Player, and
 * each Update picks the closest one by squared distance, flattens the offset and turns toward it.
 * Beyond 1.8 units the larva walks, blending the target direction with the LarvaeController
 * avoidance vector. Within range it restarts the attack clip and deals damage.
 */
using UnityEngine;

//a dumb state that just follows a target
public class LarvaAttackState : FSMState
{
	//instance variables
	Transform transform;
	Transform[] targetTransforms;
	PlayerInformation playerInformation;

	float soundTimer;

	public LarvaeController larvaController;

	public override void Load()
	{
		Restart();

		soundTimer = 0.3f;
		
		transform = this.gameObject.transform;
		
		var players = GameObject.FindGameObjectsWithTag("Player");
		targetTransforms = new Transform[players.Length];

		for(int i = 0; i < players.Length; ++i)
		{
			targetTransforms[i] = players[i].transform;
		}
		
		playerInformation = LevelSpawnController.PlayerInformationInstance;

		// Marks the player as seen, so a path state loaded after this one routes with GetBestNode
		// instead of the closest node.
		MyKnowledgeBase.GrowlIndex = -1;
		MyKnowledgeBase.SawPlayer = true;
	}

	public override void Update(float timeDelta)
	{
		if(!(this.IsHit))
		{
			//find player
			Vector3 playerVector = new Vector3(float.MaxValue,float.MaxValue,float.MaxValue);
			float playerDistanceSquare = float.MaxValue;
			
			for(int i = 0; i < targetTransforms.Length; ++i)
			{
				Transform target = targetTransforms[i];

				// Squared distance skips a square root per target and keeps the same ordering.
				float tmpPlayerDistanceSquare = (target.position - transform.position).sqrMagnitude;
				if(tmpPlayerDistanceSquare < playerDistanceSquare)
				{
					playerDistanceSquare = tmpPlayerDistanceSquare;
					playerVector = target.position - transform.position;
				}
			}
			
			playerVector.y = 0f;
			
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(-playerVector), turnSpeed);

			if(playerVector.magnitude > 1.8f)
			{
				soundTimer -= timeDelta;

				// Weights pursuit against avoidance 10 to 5, e.g. a target 3 units away
				// contributes 30 units before the avoidance term is added.
				playerVector *= 10.0f;
				playerVector += larvaController.GetAvoidanceVector(this.gameObject) * 5;
				
				UpdatePosition(playerVector, timeDelta);
				
				if (soundTimer < 0)
				{
					soundTimer = 2.5f;
				}

				if (!enemyAnimation.isPlaying)
				{
					enemyAnimation.CrossFade("walk", 0.3f);
				}
			}
			else
			{
				// Damage is dealt only when the attack clip is not already playing, so each bite
				// applies once per clip rather than every frame.
				if (!enemyAnimation.IsPlaying("attack"))
				{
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
		else
		{
			UpdateHit();
		}
	}
}
