/*
 * Sets up the main boss as a state machine and ticks it each frame. StartupBoss registers Spawn,
 * Idle, SpitAttack and SpewAttack, starts in Spawn, and copies EnemyDamage into the shared
 * knowledge. From Spawn the boss goes to Idle once it has spawned. It moves to SpitAttack on
 * seeing the player and back to Idle when it does not see the player. After a random interval
 * bounded by 15 and 20, it switches from Idle or SpitAttack to SpewAttack. SpewAttack returns to
 * Idle once all is spewed or the player is not seen.
 */
using UnityEngine;

public class EnemyMovementBoss : MonoBehaviour 
{
	private FSMMachine fsm = new FSMMachine();
	private FSMEnemyKnowledge enemyKnowledge = new FSMEnemyKnowledge();
	
	private EnemyStatus enemyStatus;
	
	public Transform BossPosition;
	public int EnemyDamage;
	
	private GameObject go;
	private void StartupBoss(GameObject GO)
	{
		go = GO;
		// Disables this object, so Update stops until StartBoss turns it back on.
		go.SetActiveRecursively(false);
		enemyStatus = gameObject.GetComponent<EnemyStatus>();
		enemyStatus.Initialize();
		fsm.Setup(gameObject,enemyKnowledge);	
		
		
		fsm.AddState("Spawn", new BossSpawnState());
		fsm.AddState("Idle", new BossIdleState());
		fsm.AddState("SpitAttack", new BossSpitAttackState());
		fsm.AddState("SpewAttack", new BossSpewLarvaState());
		
		fsm.AddTransition("Spawn",		new HasSpawnedTransition("Spawn", "Idle" ));
		fsm.AddTransition("Idle",		new BossSeePlayerTransition("Idle", "SpitAttack"));
		fsm.AddTransition("SpitAttack", new BossNotSeePlayerTransition("SpitAttack", "Idle"));
		fsm.AddTransition("SpewAttack", new BossNotSeePlayerTransition("SpewAttack", "Idle"));
		
		fsm.AddTransition("Idle", new RandomIntervalTransition("Idle", "SpewAttack", 15.0f, 20.0f ));
		fsm.AddTransition("SpitAttack", new RandomIntervalTransition("SpitAttack", "SpewAttack", 15.0f, 20.0f ));
		fsm.AddTransition("SpewAttack", new BossHasSpewedAll("SpewAttack", "Idle" ));
		
		
		fsm.SetStartState("Spawn");
		
		enemyKnowledge.Reset();
		enemyKnowledge.EnemyDamage = EnemyDamage;
	}
	private void StartBoss()
	{
		go.SetActiveRecursively(true);	
	}
	
	public void StartupEnemy()
	{
		StartupBoss(this.gameObject);	
		enemyStatus.RestartEnemy();
		enemyKnowledge.Reset();
	}
	
    public void Start()
    {
		StartupEnemy();
	}
	public void Death()
	{
	}
	public void WasHit()
	{
	}	
	void Update () 
	{
       fsm.Update(Time.deltaTime);
	}
}
