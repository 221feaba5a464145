/*
 * Sets up the side boss as a smaller state machine with Spawn, Idle and SpewAttack, and ticks it
 * each frame. It goes from Spawn to Idle once it has spawned, and from Idle to SpewAttack after a
 * random interval bounded by 15 and 20. It returns to Idle when all is spewed or the player is not
 * seen. Unlike the main boss, it has no spit attack and no transition out of Idle on seeing the
 * player.
 */
using UnityEngine;

public class EnemyMovementBossSideBoy : MonoBehaviour 
{
	private FSMMachine fsm = new FSMMachine();
	private FSMEnemyKnowledge enemyKnowledge = new FSMEnemyKnowledge();
	private EnemyStatus enemyStatus;
	public Transform BossPosition;
	public int EnemyDamage;
	
	private GameObject go;
	public void StartupBoss(GameObject GO)
	{
		go = GO;
		go.SetActiveRecursively(false);
		enemyStatus = gameObject.GetComponent<EnemyStatus>();
		enemyStatus.Initialize();
		fsm.Setup(gameObject,enemyKnowledge);	
		
		fsm.AddState("Spawn", new BossSpawnState());
		fsm.AddState("Idle", new BossSideIdleState());
		fsm.AddState("SpewAttack", new BossSideSpewState());
		
		
		fsm.AddTransition("Spawn",		new HasSpawnedTransition("Spawn", "Idle" ));
		fsm.AddTransition("SpewAttack", new BossSideNotSeePlayerTransition("SpewAttack", "Idle"));
		
		fsm.AddTransition("Idle", new RandomIntervalTransition("Idle", "SpewAttack", 15.0f, 20.0f ));
		fsm.AddTransition("SpewAttack", new BossHasSpewedAll("SpewAttack", "Idle" ));
		
		fsm.SetStartState("Spawn");
		
		enemyKnowledge.Reset();
		enemyKnowledge.EnemyDamage = EnemyDamage;
	}
	public void StartBoss()
	{
		go.SetActiveRecursively(true);	
	}
	
	public void StartupEnemy()
	{
		StartupBoss(this.gameObject);
		enemyStatus.RestartEnemy();
		enemyKnowledge.Reset();
	}
	
    void Start()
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
