/*
 * Drives one pooled larva enemy through the spawn, path-following, attack and death states of a
 * finite-state machine. Initialize must run once before Spawn: it builds the machine, sets speed,
 * attack time and hit sound, and stores the pool slot as the list index. Spawn reactivates the
 * object, wires the controller into the path and attack states, and sets damage from the current
 * round. Death clears the alive flag, records the kill and drops an item chosen by that index.
 */
using UnityEngine;


public class Larva : MonoBehaviour 
{
	private FSMMachine fsm;
	private bool alive;
	private FSMEnemyKnowledge MyKnowledge;
	private EnemyStatus enemyStatus;
	private ListObject listObject;

	public LarvaeController controller;

	private LarvaFollowPathState followPathState;
	private LarvaAttackState attackState;

	private AudioManager audioManager;
	private LevelGlobalSettings globalSettings;

	public void Show(bool show)
	{
		// Only renderers on this object itself are toggled, not those on children.
		Renderer[] list = gameObject.GetComponents<Renderer>();
		
		foreach(Renderer r in list)
		{
			r.enabled = show;
		}
	}


	public void Awake()
	{
		Show(false);
	}
	
	
	public void Initialize(int index)
	{
		fsm = new FSMMachine();
		MyKnowledge = new FSMEnemyKnowledge();
		MyKnowledge.IsBossSpawn = true;
		MyKnowledge.EnemySpeed = 0.4f;
		MyKnowledge.HitSound = "LarvaHit";
		MyKnowledge.EnemyAttackTime  = 0.2f;
		
		fsm.Setup (gameObject, MyKnowledge);
				
		followPathState = new LarvaFollowPathState();
		attackState = new LarvaAttackState();
		
		fsm.AddState ("Spawn", new LarvaSpawn());
		fsm.AddState ("FollowPath", followPathState);
		fsm.AddState ("Attack", attackState);
		fsm.AddState ("Death", new DeathState());
		
		// No transition leaves Death; only the ChangeState call in Death reaches it.
		fsm.AddTransition("Spawn", new AnimationNotPlayingTransition("Spawn", "FollowPath", null));
		fsm.AddTransition("FollowPath", new AttackOrMoveTransition("FollowPath", "Attack"));
		fsm.AddTransition("Attack", new AttackToMoveTransition("Attack", "FollowPath"));
			
		enemyStatus = GetComponent<EnemyStatus>();
		enemyStatus.Initialize();
			
		listObject = GetComponent<ListObject>();
		// This starts as the pool slot, but LarvaeController overwrites it with 0 or 1 on each
		// spawn, and that value is what Death reads.
		listObject.Index = index;
		
		Physics.IgnoreCollision(gameObject.collider, LevelSpawnController.PlayerInformationInstance.collider);
		
		audioManager = LevelSpawnController.AudioManagerInstance;
		globalSettings = LevelSpawnController.GlobalLevelInstance;
		
		// Starting false makes the controller treat every freshly initialized larva as free.
		alive = false;

	}
	
	public bool Alive
	{
		get { return alive; }
	}
	
	
	public void Spawn()
	{
		gameObject.SetActiveRecursively(true);
		// Assigned on each spawn, because the controller reference is set only after Initialize
		// has run.
		followPathState.larvaController = attackState.larvaController = controller;
		fsm.ChangeState ("Spawn");
		alive = true;
		enemyStatus.RestartEnemy();
		// Example: round 0 gives 50 × (log10 1 + 1) = 50, and round 9 gives 50 × (1 + 1) = 100.
		MyKnowledge.EnemyDamage = Mathf.RoundToInt (50 * (Mathf.Log10(globalSettings.CurrentRound + 1) + 1));
	}

	public void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");

		Vector3 look = player.transform.position - transform.position;
		look.y = 0;
	}

	public void WasHit()
	{
		fsm.SetHit();
	}
	
	public void Death()
	{
		fsm.ChangeState("Death");
		alive = false;
		LevelSpawnController.WaveControllerInstance.AddKill();
		
		//disable collider when Larva dies. This eliminates stopping of spit projectiles before Larva animation has ended
		this.collider.isTrigger = true;

		// Drop item
		if (listObject.Index == 0)
		{
			// Random.Range(0, 100) yields 0 to 99, so the ammo split is 30%, 30% and 40%.
			int random = Random.Range(0, 100);
			if (random < 30)
			{
				LevelSpawnController.DropManagerInstance.ForceDrop(DropTypes.AmmoGlock, transform.position);
			}
			else if (random < 60)
			{
				LevelSpawnController.DropManagerInstance.ForceDrop(DropTypes.AmmoNailgun, transform.position);
			}
			else
			{
				LevelSpawnController.DropManagerInstance.ForceDrop(DropTypes.AmmoRifle, transform.position);
			}
		}
		else if (listObject.Index == 1)
		{
			// Index 1 means the spew asked for a health drop; any other index drops nothing.
			LevelSpawnController.DropManagerInstance.ForceDrop(DropTypes.Health, transform.position);
		}

		// play sound
		audioManager.PlayPackage("LarvaDeath", audio);
	}

	public void Update()
	{
		float deltaTime = Time.deltaTime;
		fsm.Update(deltaTime);
	}
}
