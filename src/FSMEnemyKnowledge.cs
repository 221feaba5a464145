/*
 * What one enemy knows, shared by its states and transitions. The owner sets the first group
 * once; Reset clears the second for a new life and leaves the first alone.
 */
using UnityEngine;

public class FSMEnemyKnowledge
{
	public float EnemySpeed;
	public int EnemyDamage;
	public float EnemyAttackTime;
	public string HitSound;
	public bool IsBoss;
	public bool IsBossSpawn;

	public bool IsDead;
	public bool HasSpawned;
	public bool SawPlayer;
	public bool CompletedWalkIn;
	public bool EnterDoor;
	public bool IsInside;
	public bool SpewedAll;

	/// <summary>
	/// Direction along the navigation path: 0 clockwise, 1 counter-clockwise.
	/// </summary>
	public int forwOrBack;
	/// <summary>
	/// Spawn position to start from; -1 takes a random one.
	/// </summary>
	public int routeID = -1;
	public int GrowlIndex = -1;

	public DoorScript MyDoor;
	public Vector3 EnterDoorPosition;

	public void Reset()
	{
		IsDead = false;
		HasSpawned = false;
		SawPlayer = false;
		CompletedWalkIn = false;
		EnterDoor = false;
		IsInside = false;
		SpewedAll = false;

		forwOrBack = 0;
		routeID = -1;
		GrowlIndex = -1;

		MyDoor = null;
		EnterDoorPosition = Vector3.zero;
	}
}
