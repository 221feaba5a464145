/*
 * Moves an enemy along the navigation graph one node at a time. Load picks a start node: either
 * the best node toward the player, where NavigationScript also sets the travel direction, or
 * simply the closest node. It then clears SawPlayer. Each Update measures the flat distance to the
 * current node and asks for the next node in that direction once within 0.1 units. It then steers,
 * turns and loops the walk animation, and while hit it only runs UpdateHit.
 */
using UnityEngine;

/// <summary>
/// This enemy follows the navigation path node by node
/// </summary>
public class FollowPathState : FSMState
{
	NavigationScript navigation;

	/// <summary>
	/// Id of the node being walked toward; it is passed back to GetNextNode to advance.
	/// </summary>
	int currentFollowNode = 0;
	Transform targetPlayer;
	Transform enemyTransform;

	//instance variables
	Vector3 position;
	Vector3 followPosition;

	public override void LoadReferences()
	{
		base.LoadReferences();

		targetPlayer = LevelSpawnController.PlayerInformationInstance.transform;
		enemyTransform = this.gameObject.transform;
		navigation = LevelSpawnController.NavigationInstance;
	}	


	public override void Load()
	{
		Restart();
		
		position = enemyTransform.position;
		position.y = 0f;

		//initial find target position to route
		if(MyKnowledgeBase.SawPlayer)
		{
			// forwOrBack is passed by ref, so GetBestNode can set the direction that GetNextNode
			// uses on every later step.
			NavigationNode node = navigation.GetBestNode(targetPlayer.position, position , ref MyKnowledgeBase.forwOrBack );
			currentFollowNode = node.id;

			followPosition = node.position;
		}
		else
		{
			//otherwise, get the closest node to this enemy and go to the next node
			NavigationNode node = navigation.GetClosestNode(position);
			currentFollowNode = node.id;
			followPosition = node.position;
		}
		followPosition.y = 0f;
		
		MyKnowledgeBase.SawPlayer = false;
	}

	public override void Update(float timeDelta)
	{
		base.Update(timeDelta);

		if(MyKnowledgeBase.IsDead) return;

		if(!(this.IsHit))
		{

			position = enemyTransform.position;
			position.y = 0f;
			
			float nodeDistance = (position - followPosition).magnitude;

			if(nodeDistance < 0.1f)
			{
				NavigationNode node = navigation.GetNextNode(currentFollowNode, MyKnowledgeBase.forwOrBack);
				currentFollowNode = node.id;
				followPosition = node.position;
				followPosition.y = 0f;
			}


			Vector3 nodeVector = (followPosition - position);
			
			UpdatePosition(nodeVector, timeDelta);
			enemyTransform.rotation = Quaternion.Slerp (enemyTransform.rotation, Quaternion.LookRotation(-nodeVector), turnSpeed);
			
			if(enemyAnimation != null && !enemyAnimation.isPlaying)
			{
				enemyAnimation.Play("walk", PlayMode.StopAll);
			}
		}
		else
		{
			UpdateHit();
		}
	}
}
