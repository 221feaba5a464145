/*
 * Fires at most once a second, when NavigationScript.Collision reports a hit on layer 8 only,
 * within 25 units from the enemy toward the player. Dead enemies skip the check.
 */
using UnityEngine;

public class AttackOrMoveTransition : FSMTransition
{
	float rayCastTimer = 1f;

	NavigationScript navigationScript;
	Transform transform;
	int layerMask;
	GameObject testTarget;

	public AttackOrMoveTransition( string fromState, string toState ) : base(fromState, toState)
	{}

	public override void Startup()
	{
		Restart();
		navigationScript = LevelSpawnController.NavigationInstance;
		transform = this.gameObject.transform;
		layerMask = 0x1 << 8;


		testTarget = LevelSpawnController.PlayerInformationInstance.gameObject;

	}
	
	public override void Restart()
	{
		// Zero, not 1, so the first Update after Startup or Restart tests at once.
		rayCastTimer = 0f;
	}
	public override bool Update(float timeDelta)
	{
		rayCastTimer -= timeDelta;
		if(rayCastTimer < 0)
		{
			if(myEnemyKnowledge.IsDead) return false;
			
			rayCastTimer = 1f;
			Vector3 testVector = testTarget.transform.position - transform.position;
			// Height is dropped so the test runs horizontally.
			testVector.y = 0;
			
			if(  (testVector.magnitude > 0) &&  navigationScript.Collision(transform.position, testVector.normalized , 25.0f, layerMask) )
			{
				return true;
			}
		}
		
		return false;
	}
}
