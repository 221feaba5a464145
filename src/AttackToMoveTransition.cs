/*
 * Works like AttackOrMoveTransition in reverse: at most once a second it fires when
 * NavigationScript.Collision finds nothing on layer 8 within 25 units toward the player.
 */
using UnityEngine;

public class AttackToMoveTransition : FSMTransition
{
	float rayCastTimer = 1f;
	
	NavigationScript navigationScript;
	Transform transform;
	Transform targetTransform;
	int layerMask;
	
	public AttackToMoveTransition( string fromState, string toState ) : base(fromState, toState)
	{}
	
	public override void Startup()
	{
		Restart();
		navigationScript = LevelSpawnController.NavigationInstance;
		transform = this.gameObject.transform;
		layerMask = 0x1 << 8;
		

		targetTransform = LevelSpawnController.PlayerInformationInstance.transform;
	}
	
	public override void Restart()
	{
		// Starts at zero so the first check runs on the first Update rather than a second later.
		rayCastTimer = 0f;
	}
	public override bool Update(float timeDelta)
	{
		rayCastTimer -= timeDelta;
		if(rayCastTimer < 0)
		{
			if(myEnemyKnowledge.IsDead) return false;
			
			rayCastTimer = 1f;
			Vector3 testVector = (targetTransform.position - transform.position);
			testVector.y = 0f;
	
			// A zero-length offset, with the enemy exactly on the player, never fires, because it
			// cannot be normalized.
			if( (testVector.magnitude > 0) &&  !navigationScript.Collision(transform.position, testVector.normalized, 25.0f, layerMask) )
			{
				return true;
			}
		}
		
		return false;
	}
}
