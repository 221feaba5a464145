/*
 * Wraps one pooled enemy object with its status and movement components. Init sets both up, tags
 * the status with type and pool index, parks the object far off at (-1000, 1000, 1000) and
 * disables it. Activate enables it and starts movement either with the mini-boss flag or on a
 * route and direction. Inactivate parks and disables it again. IsActive reports the wrapper's own
 * flag, not the object's.
 */
using UnityEngine;

public class Enemy
{
	public GameObject enemyObject;
	
	private EnemyStatus enemyStatus;
	private EnemyMovementFsm enemyMovement;
	
	private bool isActive;
	private bool initialized;
	
	public void Init(GameObject myObj, int enemyType, int index)
	{
		enemyObject = myObj;
		enemyStatus = enemyObject.GetComponent<EnemyStatus>();
		enemyStatus.Initialize();
		enemyStatus.SetListIndex(enemyType, index);
		enemyMovement = enemyObject.GetComponent<EnemyMovementFsm>();
		enemyMovement.Initialize();
		enemyMovement.StartNewEnemy(new Vector3(-1000.0f, 1000.0f, 1000.0f));		
		enemyObject.SetActiveRecursively(false);
		
		isActive = false;
		initialized = true;
	}
	
	public void EquipDroppableItem(DropTypes itemType)
	{
		enemyStatus.SetDroppableItemType(itemType);
	}
		
	public EnemyStatus EnemyStatus
	{
		get
		{
			return enemyStatus;
		}
	}
	
	public bool Initialized()
	{
		return initialized;	
	}
	
	public void Activate(bool miniBoss)
	{
		enemyObject.SetActiveRecursively(true);
		enemyMovement.StartupEnemy(miniBoss);
		isActive = true;
	}

	public void Activate(int startRoute, int direction)
	{
		enemyObject.SetActiveRecursively(true);
		enemyMovement.StartupEnemy(startRoute, direction);

		isActive = true;
	}
	
	public bool IsActive()
	{
		return isActive;
	}
	
	public void Inactivate()
	{
		enemyObject.transform.position = new Vector3(-1000.0f, 1000.0f, 1000.0f);
		enemyObject.SetActiveRecursively(false);
		isActive = false;	
	}

}
