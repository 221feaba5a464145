/*
 * The zombie's state machine. A zombie walks from its spawn point to its door, hits the door
 * until it has fallen, then follows the navigation nodes inside and attacks the player while it
 * sees him; a mini-boss starts inside at a MiniBossSpawn point. When it dies its kill is counted,
 * it leaves its bound item or a random drop, and once the death clip and the fade are over its
 * slot goes back to the pool.
 */
using UnityEngine;

public class EnemyMovementFsm : MonoBehaviour
{
	public float EnemySpeed = 1f;
	public int EnemyDamage = 10;
	/// <summary>
	/// Least time between two hits on the player or on the door.
	/// </summary>
	public float EnemyAttackTime = 1f;
	public string HitSound = "ZombieHit";

	FSMMachine fsm;
	FSMEnemyKnowledge knowledge;

	EnemyStatus enemyStatus;
	ListObject listObject;
	LevelGlobalSettings globalSettings;

	float doorTimer;
	bool dying;
	float deathTimer;

	public void Initialize()
	{
		fsm = new FSMMachine();
		knowledge = new FSMEnemyKnowledge();
		knowledge.EnemySpeed = EnemySpeed;
		knowledge.EnemyAttackTime = EnemyAttackTime;
		knowledge.HitSound = HitSound;

		fsm.Setup(gameObject, knowledge);

		// The door state does nothing itself: Update hits the door while the enemy waits there.
		fsm.AddState("MoveToDoor", new MoveToEnterDoorState());
		fsm.AddState("EnterDoor", new FSMState());
		fsm.AddState("FollowPath", new FollowPathState());
		fsm.AddState("Attack", new AttackState());
		fsm.AddState("Death", new DeathState());

		fsm.AddTransition("MoveToDoor", new MoveToEnterDoorTransition("MoveToDoor", "EnterDoor"));
		fsm.AddTransition("EnterDoor", new EnterDoorTransition("EnterDoor", "FollowPath"));
		fsm.AddTransition("FollowPath", new AttackOrMoveTransition("FollowPath", "Attack"));
		fsm.AddTransition("Attack", new AttackToMoveTransition("Attack", "FollowPath"));

		enemyStatus = GetComponent<EnemyStatus>();
		listObject = GetComponent<ListObject>();
		globalSettings = LevelSpawnController.GlobalLevelInstance;
	}

	/// <summary>
	/// Puts the enemy at position with a clean knowledge and a stopped machine.
	/// </summary>
	public void StartNewEnemy(Vector3 position)
	{
		transform.position = position;
		knowledge.Reset();
		fsm.Restart();

		dying = false;
		doorTimer = 0f;
	}

	public void StartupEnemy(bool miniBoss)
	{
		StartNewEnemy(transform.position);
		knowledge.forwOrBack = Random.Range(0, (int)EnemyMovementDirection.Count);

		if(miniBoss)
		{
			transform.position = LevelSpawnController.NavigationInstance.GetSpawnPosition(true);
			knowledge.EnterDoor = true;
			knowledge.IsInside = true;
			StartEnemy("FollowPath");
		}
		else
		{
			StartEnemy("MoveToDoor");
		}
	}

	public void StartupEnemy(int route, int direction)
	{
		StartNewEnemy(transform.position);
		knowledge.routeID = route;
		knowledge.forwOrBack = direction;

		StartEnemy("MoveToDoor");
	}

	void StartEnemy(string state)
	{
		// Damage grows with the round as health does.
		knowledge.EnemyDamage = Mathf.RoundToInt(EnemyDamage * (Mathf.Log10(globalSettings.CurrentRound + 1) + 1));
		enemyStatus.RestartEnemy();
		fsm.ChangeState(state);
	}

	public void WasHit()
	{
		fsm.SetHit();
	}

	public void Death()
	{
		fsm.ChangeState("Death");
		dying = true;
		deathTimer = 0f;

		globalSettings.TotalKilled++;
		globalSettings.PlayerKills++;
		LevelSpawnController.WaveControllerInstance.AddKill();

		DropManager dropManager = LevelSpawnController.DropManagerInstance;
		if(listObject.DroppableItemType != DropTypes.None)
		{
			dropManager.ForceDrop(listObject.DroppableItemType, transform.position);
		}
		else
		{
			// Tougher types drop more often.
			dropManager.Drop(transform.position, listObject.Type + 1);
		}

		LevelSpawnController.AudioManagerInstance.PlayPackage("ZombieDeath", audio);
	}

	void UpdateDoor(float timeDelta)
	{
		DoorScript door = knowledge.MyDoor;

		if(!door.DoorActive)
		{
			// Unset, so EnterDoorTransition takes the enemy inside.
			knowledge.EnterDoor = false;
			return;
		}

		doorTimer -= timeDelta;

		if(doorTimer < 0f && !animation.IsPlaying("attack"))
		{
			doorTimer = knowledge.EnemyAttackTime;
			animation.CrossFade("attack", 0.3f);
			door.IsHitByEnemy();
		}
	}

	void Update()
	{
		float deltaTime = Time.deltaTime;

		fsm.Update(deltaTime);

		if(dying)
		{
			if(!animation.isPlaying)
			{
				deathTimer += deltaTime;
			}

			if(deathTimer >= DeathState.FadeTime)
			{
				dying = false;
				LevelSpawnController.EnemyManagerInstance.InactivateEnemy(listObject.Type, listObject.Index);
			}
		}
		else if(knowledge.EnterDoor && !knowledge.IsInside && !knowledge.CompletedWalkIn)
		{
			UpdateDoor(deltaTime);
		}
	}
}
