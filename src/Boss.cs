/*
 * Drives a boss enemy through a finite-state machine with states for spawning, idling, spitting
 * projectiles, spewing larvae and dying. Init must run before Restart, Spawn or Update, because it
 * creates the machine, the knowledge object, the pooled projectile and the larva pool that those
 * methods use. Restart parks the boss inactive and flagged dead, and Spawn reactivates it at the
 * position captured in Awake and enters "Spawn". Spit, SpitTarget, Spew and SpewDone expose the
 * projectile and larva pools to outside callers. Update ticks the machine, the projectile pool and
 * the larva cooldown each frame.
 */
using UnityEngine;

public class Boss : BossBase
{
	public GameObject ProjectileSystem;
	/// <summary>
	/// Pool for the spit projectiles; Init adds a single instance, so every shot reuses that one
	/// object.
	/// </summary>
	private BossSpitProjectile.Controller projectileController = new BossSpitProjectile.Controller();
	public GameObject Larva;
	private LarvaeController larvaeController;
	
	private FSMMachine fsm;
	private EnemyStatus enemyStatus;
	private AudioManager audioManager;
	private FSMEnemyKnowledge knowledge;
	private AddSpawnController addSpawnController;
	
	private PlayerInformation player;
	private int invisibleHitCount; //counter for hits while he doesn't see the player
	private int invisibleHitCap; // max. hits for spawning adds
	/// <summary>
	/// Recorded in Awake; Spawn moves the boss back here on every respawn.
	/// </summary>
	private Vector3 startPos;
	
	/// <summary>
	/// Counts frames since death, not seconds, so the 120 and 300 thresholds in Update depend on
	/// frame rate; capped at 9000.
	/// </summary>
	private int deathCounter;
	
	public override void Awake()
	{
		base.Awake();
		startPos = transform.position;


		// Startpose
		animation.Play("idle");
	}

	public override void Init ()
	{
		// Found by searching the scene. It is initialized here before Restart calls its Restart.
		addSpawnController = FindObjectOfType(typeof(AddSpawnController)) as AddSpawnController;
		addSpawnController.Initialize();
		
		player = LevelSpawnController.PlayerInformationInstance;
		
		fsm = new FSMMachine();
		knowledge = new FSMEnemyKnowledge();
		larvaeController = new LarvaeController (Larva);
		
		knowledge.HitSound = "BossHit";
		knowledge.IsBoss = true;
		
		animation["idle"].layer = 0;
		animation["idle"].wrapMode = WrapMode.Loop;

		fsm.Setup (gameObject, knowledge);
		fsm.AddState ("Spawn", new BossSpawnState());
		fsm.AddState ("Idle", new BossIdleState());
		fsm.AddState ("SpitAttack", new BossSpitAttackState());
		fsm.AddState ("SpewAttack", new BossSpewLarvaState());
		fsm.AddState ("Death", new DeathState());
		
		// BlockActions
		TransitionBlockade idleTrans = new TransitionBlockade("Idle", "SpewAttack", 
			new TransitionBlockade.BlockDelegate(CanSpewlarva), 
			new RandomIntervalTransition("Idle", "SpewAttack", 5f, 8f));
			
		// CanSpewlarva is the block delegate in both blockades, which ties the random 5 to 8
		// second switch into "SpewAttack" to LarvaeController's free-slot and cooldown check.
		TransitionBlockade attackTrans = new TransitionBlockade("SpitAttack", "SpewAttack", 
			new TransitionBlockade.BlockDelegate(CanSpewlarva), 
			new RandomIntervalTransition("SpitAttack", "SpewAttack", 5f, 8f));
		
		
		// Spawn leads to Idle. Idle and SpitAttack swap as the player is seen or lost, and both
		// can go to SpewAttack, which returns to Idle. No transition leads into Death; only the
		// ChangeState call in Death reaches it.
		fsm.AddTransition ("Spawn", new HasSpawnedTransition("Spawn", "Idle"));
		fsm.AddTransition ("Idle", new BossSeePlayerTransition("Idle", "SpitAttack"));
		fsm.AddTransition ("Idle", idleTrans);
		fsm.AddTransition ("SpitAttack", new BossNotSeePlayerTransition("SpitAttack", "Idle"));
		fsm.AddTransition ("SpitAttack", attackTrans);
		fsm.AddTransition ("SpewAttack", new BossHasSpewedAll("SpewAttack", "Idle"));

		// Init projectiles
		projectileController.Add(Instantiate(ProjectileSystem) as GameObject);

		// generic
		enemyStatus = GetComponent<EnemyStatus>();
		enemyStatus.Initialize();
		
		audioManager = FindObjectOfType(typeof(AudioManager)) as AudioManager;
	}

	public override void Restart ()
	{
		if (gameObject.rigidbody != null)
		{
			gameObject.rigidbody.Sleep();
		}
		
		knowledge.HasSpawned = false;
		// Restart leaves the boss flagged dead, so Alive reports false until something clears
		// IsDead.
		knowledge.IsDead = true;
		invisibleHitCount = 0;
		// The int overload of Random.Range excludes the upper bound, so the cap is 4 or 5 hits.
		invisibleHitCap = Random.Range (4,6);
		deathCounter = 0;
		
		enemyStatus.RestartEnemy();
		fsm.Restart ();
		addSpawnController.Restart ();
		larvaeController.Restart ();
		projectileController.Restart();
		// Unity does not call Update on an inactive object, so the boss stays idle until Spawn
		// reactivates it.
		gameObject.SetActiveRecursively(false);
	}
	
	public void Spit(Vector3 direction)
	{
		Vector3 spawnPos = gameObject.transform.position;
		// A fixed height of 1.1 makes shots leave at the same level whatever the boss transform's
		// y is.
		spawnPos.y = 1.1f;
		projectileController.ActivateNext(spawnPos, direction, 1f);
	}
	
	public void SpitTarget(Vector3 target)
	{
		Vector3 spawnPos = gameObject.transform.position;
		spawnPos.y = 1.1f;
		projectileController.ActivateNextTarget(spawnPos, target);
	}
	
	public void SpewDone(float time)
	{
		// Starts the larva cooldown. CanSpewlarva stays false until LarvaeController.Update has
		// counted this time down to zero.
		larvaeController.SetTimer(time);
	}
	
	public bool CanSpewlarva()
	{
		return larvaeController.CanSpewLarva();
	}
	
	public bool Spew(Vector3 direction, bool dropHealth)
	{
		Vector3 position = gameObject.transform.position;
		// Returns false when no larva slot is free, so the caller knows nothing was spawned.
		return larvaeController.SpawnLarva(position, direction, dropHealth);
	}
	
	public override void Spawn ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = startPos;
		animation.Play("idle");
		enemyStatus.RestartEnemy();
		fsm.ChangeState ("Spawn");
	}
	
	public override bool Alive()
	{
		return !knowledge.IsDead;
	}
	
	public void WasHit()
	{
		if (knowledge.SawPlayer)
		{
			invisibleHitCount = 0; //we saw the player, so let's not add up this hit to the invisible hit count
		} else {
			invisibleHitCount++;
		}

		// Example: with a cap of 4, three unseen hits followed by a seen hit reset the count to 0.
		// Four unseen hits in a row spawn two rounds of 0 or 1 enemies in the player's room and
		// draw a fresh cap.
		if (invisibleHitCount >= invisibleHitCap)
		{
			//let's spawn adds!
			addSpawnController.SpawnEnemy(UnityEngine.Random.Range(0,2), player.InRoom); //spawn 0 or 1 glock zombies
			addSpawnController.SpawnEnemy(UnityEngine.Random.Range(0,2), player.InRoom); //spawn 0 or 1 glock zombies
			invisibleHitCount = 0;
			invisibleHitCap = Random.Range (4,6); //set new invisible hit cap in case we run into a stalemate
		}

		// Forwarded to the machine on every hit, whether or not adds were spawned.
		fsm.SetHit ();
	}
	
	public void Death()
	{
		// Enters the death state, records a kill with the wave controller, plays the death sound
		// package and has the player speak a line.
		fsm.ChangeState("Death");
		LevelSpawnController.WaveControllerInstance.AddKill();
		audioManager.PlayPackage("BossDeath", audio);
		LevelSpawnController.PlayerInformationInstance.SpeakFrase("GOT THAT BASTARD!");
	}
	
	public override void Update ()
	{
		float deltaTime = Time.deltaTime;
		
		// While dead, the machine keeps updating so the death state can run. After 300 dead frames
		// the object is deactivated.
		if (knowledge.IsDead && deathCounter < 9000)
		{
			deathCounter ++;
			if (deathCounter > 300)
			{
				Debug.Log("Dactivate my boss body");
				gameObject.SetActiveRecursively(false);
			}
			fsm.Update(deltaTime);
		}
		
		
		if (!knowledge.IsDead)
		{
			fsm.Update(deltaTime);
			projectileController.Update(deltaTime);
		} else {
			// Second deactivation path. It fires from 120 dead frames on, earlier than the
			// 300-frame check above.
			if (!Alive() && deathCounter >= 120)
			{
				gameObject.SetActiveRecursively(false);
			}
		}
		
		// Runs whether the boss is dead or alive, so the spew cooldown keeps falling and the
		// living-larva count stays current.
		larvaeController.Update(deltaTime);
	}

}
