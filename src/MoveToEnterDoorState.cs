/*
 * Walks a newly spawned enemy in to its door. Load places it at a spawn point, heads for the
 * closest entry point and records that route's door. Update then steps through the start route.
 * Once the last node is returned it sets CompletedWalkIn and EnterDoor and stops moving.
 */
using UnityEngine;

/// <summary>
/// This enemy walks from its spawn point along the start route to its door
/// </summary>
public class MoveToEnterDoorState : FSMState
{
	Transform enemyTransform;


	NavigationScript navigation;
	Vector3 followPosition;

	int routeToFollowID = 0;
	int currentNode = 0;

	bool lastNode;

	public override void LoadReferences()
	{
		base.LoadReferences();

		navigation = LevelSpawnController.NavigationInstance;
		enemyTransform = gameObject.transform;
	}	

	/// <summary>
	/// Load calls this first, so each reuse of a pooled enemy starts at node 0 with lastNode false.
	/// </summary>
	public override void Restart ()
	{
		base.Restart ();

		currentNode = 0;
		routeToFollowID = 0;
		lastNode = false;
	}

	public override void Load()
	{
		Restart();

		// A routeID of -1 takes the GetSpawnPosition(bool) overload; any other value is passed as
		// the route.
		if(MyKnowledgeBase.routeID == -1)
		{
			enemyTransform.position = navigation.GetSpawnPosition(false);
		}
		else
		{
			enemyTransform.position = navigation.GetSpawnPosition(MyKnowledgeBase.routeID);
		}


		//closest entry point
		followPosition = navigation.GetClosestEntryPoint(enemyTransform.position, out routeToFollowID);
		followPosition.y = 0f;


		MyKnowledgeBase.MyDoor = navigation.GetActiveDoorScript(routeToFollowID);

		MyKnowledgeBase.HasSpawned = true;
		MyKnowledgeBase.IsDead = false;
	}

	public override void Update(float timeDelta)
	{
		base.Update(timeDelta);

		if(MyKnowledgeBase.IsDead) return;

		if(!(this.IsHit))
		{
			if(!lastNode)
			{
				Vector3 position = enemyTransform.position;
				position.y = 0f;
				
				float waypointDistance = (position - followPosition).magnitude;
				
				if(waypointDistance < 0.15f)
				{
					currentNode++;
			
					// The point just reached is kept as EnterDoorPosition. When lastNode comes
					// back, it therefore holds the point reached last, and the returned final
					// position is never walked to.
					MyKnowledgeBase.EnterDoorPosition = followPosition;
					followPosition = navigation.GetNextStartRoute(routeToFollowID, currentNode, out lastNode);
					followPosition.y = 0f;

					if(lastNode)
					{
						followPosition.y = 0f;
						MyKnowledgeBase.CompletedWalkIn = true;
						MyKnowledgeBase.EnterDoor = true;


						return;
					}
				}
				Vector3 waypointVector = (followPosition - position);
				
				UpdatePosition(waypointVector, timeDelta);
				enemyTransform.rotation = Quaternion.Slerp (enemyTransform.rotation, Quaternion.LookRotation(-waypointVector), turnSpeed);
				
				if(!enemyAnimation.isPlaying)
				{
					enemyAnimation.Play("walk", PlayMode.StopAll);
				}
			}
		}
		else
		{
			UpdateHit();
		}
	}
}
