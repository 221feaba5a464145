/*
 * Tests every frame, not on a timer, whether NavigationScript.Collision hits on layer 8 within 25
 * units from the boss toward the first Player-tagged object. The result, false included, is
 * written to SawPlayer, and nothing is tested before spawn or after death.
 */
using UnityEngine;

public class BossSeePlayerTransition : FSMTransition
{
	Transform playerTransform;

	BossViewArea[] areas;

	int layerMask = 0x1 << 8;
		
	public BossSeePlayerTransition(string fromState, string toState) : base (fromState ,toState) 
	{
	}
	
	public override void Startup()
	{		
		GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
		playerTransform = playerObj.transform;
	}
	
	public override bool Update(float timeDelta)
	{
		if(myEnemyKnowledge.IsDead || !myEnemyKnowledge.HasSpawned) return false;

		Vector3 targetPosition = this.playerTransform.position;
		Vector3 currentPosition = this.gameObject.transform.position;
		currentPosition.y = 1.8f;

		Vector3 testVector = (targetPosition - currentPosition);
		testVector.y = 0;

		bool found = false;
		
		if(testVector.magnitude > 0)
		{
			found = LevelSpawnController.NavigationInstance.Collision(currentPosition, (testVector).normalized , 25.0f, layerMask);
		}
		
		
		myEnemyKnowledge.SawPlayer = found;
		
		return found;
	}
}
