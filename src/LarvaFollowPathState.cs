/*
 * Follows the navigation graph node by node, the same way as the adult follow state, for larvae.
 * Load starts from the best node toward the player when SawPlayer is set. Otherwise it starts from
 * the closest node and derives the travel direction from that node's id. Update advances within
 * 0.1 units and steers toward the node, deferring to UpdateHit while hit.
 */
using UnityEngine;

/// <summary>
/// This enemy follows the navigation path node by node
/// </summary>
public class LarvaFollowPathState : FSMState
{

	NavigationScript navigation;

	int currentFollowNode = 0;

	Transform targetPlayer;
	Transform enemyTransform;

	//instance variables
	Vector3 position;
	Vector3 followPosition;

	public LarvaeController larvaController;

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
			// Direction comes from the parity of the node id: id 6 gives 0 and id 7 gives 1. The
			// SawPlayer branch gets it from GetBestNode instead.
			MyKnowledgeBase.forwOrBack = currentFollowNode % 2 == 0 ? 0 : 1;
		}
		followPosition.y = 0f;
		
		// Cleared so the next Load falls back to the closest node unless something sets it again.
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


			// Positions are flattened to y = 0 so a height difference never stops a node from
			// counting as reached.
			float nodeDistance = (position - followPosition).magnitude;

			//increment to next node if distance is close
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
