/*
 * Pushes an enemy out of trigger volumes tagged ECollE or CB, unless its EnemyStatus reports it
 * dead. Every physics step it stays inside, the enemy moves horizontally away from the other
 * collider's origin.
 */
using System;
using UnityEngine;

/// <summary>
/// Hit collision controller
/// </summary>
public class EnemyHit : MonoBehaviour 
{
	Transform ourTransform;
	EnemyStatus enemyStatus;

	void Start () 
	{
		ourTransform = gameObject.transform;
		enemyStatus = gameObject.GetComponent<EnemyStatus>();
	}

	void OnTriggerStay(Collider collider)
	{
		if(enemyStatus.IsDead()) return;

		if(collider.tag == "ECollE")
		{
			Vector3 targetPosition = collider.gameObject.transform.position;
			Vector3 position = ourTransform.position;
			
			Vector3 hitVector = (targetPosition - position);
			// Normalizing before zeroing y means a vertical offset shortens the push: a 45-degree
			// offset moves about 0.71 units per second.
			hitVector.Normalize();
			hitVector.y = 0f;
			
			ourTransform.position -= hitVector * Time.deltaTime;
		}
		else if(collider.tag == "CB")
		{
			Vector3 targetPosition = collider.gameObject.transform.position;
			Vector3 position = ourTransform.position;
			
			
			Vector3 hitVector = (targetPosition - position);
			hitVector.Normalize();
			hitVector.y = 0f;
			
			ourTransform.position +=  -hitVector * Time.deltaTime;
		}
	}

}
