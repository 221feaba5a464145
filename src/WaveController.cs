/*
 * Runs a level's enemy waves and the on-screen wave text. WaveController waits until the
 * LevelSpawnController instances exist and the story and loading screens are gone. It then builds
 * ten waves and, on each physics step, counts down a randomized timer and asks the current wave
 * for its next enemy. The enemy is activated through the enemy manager, or parked in a 20-slot
 * ring queue when the active cap is reached or the spawn is refused; queued enemies are retried
 * first on every step. When a wave runs empty, NextWave is polled until the wave is done and the
 * queue is drained. NextWave then advances with wraparound, bumps the round, and saves progress.
 * WaveUIHandler fades the wave title in and out and shows the kill counter.
 */
using System;
using UnityEngine;

/// <summary>
/// Init must run before Restart, SetText or Update, because they use the two SpriteText references
/// it fetches.
/// </summary>
public class WaveUIHandler
{
	private enum State
	{
		Idle,
		FadeIn,
		FadeOut
	};

	/// <summary>
	/// Holds the text's colour as captured by SetText; only its alpha is rewritten on each Update.
	/// </summary>
	private Color startColor;
	private float alpha;
	private float fadeTimer;
	private SpriteText waveText;
	private SpriteText waveTotalKilled;
	private State state;

	public WaveUIHandler()
	{
	}

	public void Init()
	{
		this.waveText = LevelSpawnController.EZContentLoader.WaveText;
		this.waveTotalKilled = LevelSpawnController.EZContentLoader.WaveTotalKilled;
	}

	public void Restart()
	{
		this.state = State.Idle;
		this.waveText.Hide(true);
		// StartWaves replaces this with the current wave's own maximum right after the reset.
		this.waveTotalKilled.Text = "KILLS\n0/20";
	}

	public void SetKilledText(int kills, int maxKills)
	{
		this.waveTotalKilled.Text = "KILLS\n"+kills+"/"+maxKills;
	}

	/// <summary>
	/// Restarts the fade from alpha 0 even if a previous fade is still running.
	/// </summary>
	public void SetText(string text)
	{
		this.state = State.FadeIn;
		this.waveText.Hide(false);
		this.alpha = 0;
		this.startColor = this.waveText.color;
		this.startColor.a = this.alpha;
		this.waveText.SetColor(this.startColor);
		this.fadeTimer = 0;

		this.waveText.Text = text;
	}

	public void Update(float timeDelta)
	{
		switch(this.state)
		{
			case State.FadeIn:
				this.fadeTimer += timeDelta;
				this.alpha = this.fadeTimer / 2.0f; // fade the normal wave length i.e 2 secs (but dont run into that wave immediately)
				// The 0.8 scale puts the colour alpha at 0.8 when 2 s have passed and at 1.0 at
				// 2.5 s, the switch point below.
				this.startColor.a = this.alpha * 0.8f;
				this.waveText.SetColor(this.startColor);

				if(this.fadeTimer > 2.5f)
				{
					this.state = State.FadeOut;
					// Sets the timer to exactly 2.5 and drops the overshoot: 2.52 becomes 2.5, so
					// the fade-out starts at alpha 1.0 and lasts 2.5 s.
					this.fadeTimer -= this.fadeTimer - 2.5f;
				}
				break;

			case State.FadeOut:
				this.fadeTimer -= timeDelta;
				this.alpha = this.fadeTimer / 2.0f;
				this.startColor.a = this.alpha * 0.8f;
				this.waveText.SetColor(this.startColor);

				if(this.fadeTimer <= 0)
				{
					// Idle stops further colour writes, and the text stays hidden until the next
					// SetText.
					this.waveText.Hide(true);
					this.fadeTimer = 0;
					this.state = State.Idle;
				}

				break;
		}
	}
}

public class WaveController : MonoBehaviour
{
	private bool _initialized = false;
	private bool _alive = false;
	/// <summary>
	/// Set when the current wave reports empty. FixedUpdate then calls NextWave on every step
	/// instead of spawning, until NextWave clears the flag.
	/// </summary>
	private bool _goToNextWave = false;
	private Wave[] _waves;
	private int _currentWave = 0;
	/// <summary>
	/// Ring buffer of enemies that could not spawn yet. _queueStart is the next write slot, and
	/// _queuedEnemies counts the pending entries behind it.
	/// </summary>
	private WaveEnemySpawnData[] _enemyQueue;
	private int _queueStart = 0;
	private int _queuedEnemies = 0;
	private int _kills = 0;
	private float _spawnTimer = 0.0f;
	/// <summary>
	/// Extra enemies added to the displayed kill target by AddOneToMaxText; cleared on reset and on
	/// each new wave.
	/// </summary>
	private int _maxChange = 0;
	private WaveEnemySpawnData _enemyData;
	private EnemyManager _enemyManager;
	private PlayerInformation _playerInformation;
	private DropManager _dropManager;
	private LevelGlobalSettings _levelGlobalSettings;
	/// <summary>
	/// Maximum number of active enemies before new spawns are queued; StartWaves sets 4 on
	/// difficulty 0, otherwise 6.
	/// </summary>
	private int _enemyCap = 6;
	private bool _shouldDropLargeHealth = true;

	/// <summary>
	/// Bounds in seconds of the randomized spawn interval used in FixedUpdate.
	/// </summary>
	public float spawnMin = 3.5f;
	public float spawnMax = 4.5f;
	public GameObject boss;

	private WaveUIHandler uiHandler = new WaveUIHandler();

	public WaveController()
	{
	}

	public void Awake()
	{
	}

	/// <summary>
	/// Can be called repeatedly. The lookup is retried while the enemy manager is still null, and
	/// the waves are generated only once it exists.
	/// </summary>
	public bool Init()
	{
		if(this._initialized == false)
		{
			this._enemyManager = LevelSpawnController.EnemyManagerInstance;
			this._initialized = _enemyManager != null; //if false, not initiated yet by the level spawn controller

			this._playerInformation = LevelSpawnController.PlayerInformationInstance;
			this._dropManager = LevelSpawnController.DropManagerInstance;
			this.uiHandler.Init();
			this._levelGlobalSettings = LevelSpawnController.GlobalLevelInstance;

			// Short-circuits, so the waves are not built while the enemy manager is missing.
			this._initialized = this._initialized && GenerateWaves();
		}

		// Reset returns at once until _waves has been generated.
		Reset();

		return this._initialized;
	}

	/// <summary>
	/// Resumes at the global wave counter modulo the wave count: counter 12 with 10 waves resumes
	/// at list index 2. The queue contents are left in place but ignored, because the count goes to
	/// zero.
	/// </summary>
	public void Reset()
	{
		if(this._waves == null)
			return;

		this._currentWave = this._levelGlobalSettings.CurrentWave % this._waves.Length;
		this._kills = 0;
		this._alive = false;
		this._goToNextWave = false;
		this._spawnTimer = 0.0f;
		this._queueStart = 0;
		this._queuedEnemies = 0;
		this._shouldDropLargeHealth = true;
		this._maxChange = 0;

		foreach(Wave wave in _waves)
			wave.Restart();

		this.uiHandler.Restart();
	}

	public void Restart()
	{
		Reset();
	}

	public void Start()
	{

	}

	/// <summary>
	/// Reset runs first, so calling this again restarts the current wave from scratch.
	/// </summary>
	public void StartWaves()
	{
		if(this._initialized == false)
			return;

		Reset();

		this._alive = true;
		this._enemyCap = ((this._levelGlobalSettings.Difficulty == 0) ? 4 : 6);

		Wave wave = this._waves[this._currentWave];
		wave.Start();
		// The wave number is shown 1-based: counter 0 is displayed as 1.
		this.uiHandler.SetText(wave.GetText(this._levelGlobalSettings.CurrentWave+1));
		this.uiHandler.SetKilledText(this._kills, wave.GetMaxEnemies());

	}

	/// <summary>
	/// Drops all pending spawns and the queue, applies the manager and wave cheats, and hands out
	/// specials.
	/// </summary>
	public void Cheat()
	{
		this._enemyManager.Cheat();

		Wave wave = this._waves[this._currentWave % this._waves.Length];
		wave.Cheat();
		this._spawnTimer = 0;
		this._maxChange = 0;
		this._queueStart = 0;
		this._queuedEnemies = 0;

		// Matches GenerateWavesLevel1, where wave index 2 binds the key to its mini-boss.
		if(this._currentWave == 2)
			this._playerInformation.AddSpecial((int)DropTypes.DropKey);

		for(int i = 0; i < 10; i++)
			this._playerInformation.AddSpecial((int)DropTypes.DropGlockSpecial);
	}

	public void AddOneToMaxText()
	{
		// The pre-increment raises the target by one more on each call: with max 20, calls show
		// 21, then 22.
		this.uiHandler.SetKilledText(this._kills, this._waves[this._currentWave].GetMaxEnemies()+(++this._maxChange));
	}

	/// <summary>
	/// Returns early while the wave is not done or queued enemies remain. FixedUpdate keeps calling
	/// it while _goToNextWave is set, so it is polled until both conditions clear.
	/// </summary>
	public void NextWave()
	{
		Wave wave = this._waves[this._currentWave];

		if(wave.Done() == false || this._queuedEnemies > 0)
			return;

		wave.End();

		if(this._shouldDropLargeHealth)
			this._dropManager.SpawnLargeHealth();

		this._kills = 0;
		this._maxChange = 0;
		this._levelGlobalSettings.MooseHeadUsed = false;

		// Wraps after the boss wave, so index 9 goes back to 0.
		this._currentWave = (++this._currentWave) % this._waves.Length;

		wave = this._waves[this._currentWave];
		wave.Start();
		this.uiHandler.SetKilledText(this._kills, wave.GetMaxEnemies());
		// Pre-increments the global counter, then shows it 1-based: counter 3 becomes 4 and is
		// displayed as 5.
		this.uiHandler.SetText(wave.GetText(++this._levelGlobalSettings.CurrentWave+1));

		// Index 0 after the wrap means all ten waves finished, so a new round begins.
		if(this._currentWave == 0)
		{
			this._levelGlobalSettings.CurrentRound ++;
			this._dropManager.RestartWaves();
		}

		// Saves only past the first wave, and only when the counter differs from
		// SaveData.levelCurrentWave.
		if(this._levelGlobalSettings.CurrentWave > 0 && SaveData.levelCurrentWave != this._levelGlobalSettings.CurrentWave)
		{
			this._playerInformation.StoreDataInSave();
			this._levelGlobalSettings.StoreDataInSave();
			SaveData.Save();
		}

		// Cleared last, so an early return above leaves the flag set and the check repeats on the
		// next step.
		this._goToNextWave = false;
	}

	/// <summary>
	/// Any level name other than Level2 uses the Level1 layout. It always returns true, so Init's
	/// result depends only on the enemy manager.
	/// </summary>
	public bool GenerateWaves()
	{
		string levelName = LevelSpawnController.LevelName;

		if(levelName == "Level1")
		{
			GenerateWavesLevel1();
		}
		else if(levelName == "Level2")
		{
			GenerateWavesLevel2();
		}
		else
		{
			GenerateWavesLevel1();
		}

		return true;
	}


	/// <summary>
	/// Nine regular waves of 20 plus a boss wave at index 9. Each wave's percentages sum to 100 and
	/// shift weight from types 0 and 1 toward types 3 and 4.
	/// </summary>
	private void GenerateWavesLevel1()
	{
		this._enemyQueue = new WaveEnemySpawnData[20];
		this._waves = new Wave[10];


		for(int i = 0; i < 9; i++)
			this._waves[i] = new Wave(20);

		// wave 1

		this._waves[0].AddRulePercentalEnemy(0, 45); // level 1
		this._waves[0].AddRulePercentalEnemy(1, 45); // level 2
		this._waves[0].AddRulePercentalEnemy(2, 10); // level 3

		// wave 2

		this._waves[1].AddRulePercentalEnemy(0, 40);
		this._waves[1].AddRulePercentalEnemy(1, 40);
		this._waves[1].AddRulePercentalEnemy(2, 20);

		// wave 3
		this._waves[2].AddRulePercentalEnemy(0, 35);
		this._waves[2].AddRulePercentalEnemy(1, 35);
		this._waves[2].AddRulePercentalEnemy(2, 30);
		// A type 4 mini-boss at position 19 of round 0; the next rule binds the key drop to that
		// same slot.
		this._waves[2].AddRuleMiniBossAtPosition(4, 19, 0);
		this._waves[2].AddRuleBindObjectToEnemy(19, 0, DropTypes.DropKey);

		// wave 4
		this._waves[3].AddRulePercentalEnemy(0, 25);
		this._waves[3].AddRulePercentalEnemy(1, 25);
		this._waves[3].AddRulePercentalEnemy(2, 40);
		this._waves[3].AddRulePercentalEnemy(3, 10);

		// wave 5
		this._waves[4].AddRulePercentalEnemy(0, 20);
		this._waves[4].AddRulePercentalEnemy(1, 20);
		this._waves[4].AddRulePercentalEnemy(2, 40);
		this._waves[4].AddRulePercentalEnemy(3, 20);

		// wave 6
		this._waves[5].AddRulePercentalEnemy(0, 15);
		this._waves[5].AddRulePercentalEnemy(1, 15);
		this._waves[5].AddRulePercentalEnemy(2, 40);
		this._waves[5].AddRulePercentalEnemy(3, 30);

		// wave 7
		this._waves[6].AddRulePercentalEnemy(0, 15);
		this._waves[6].AddRulePercentalEnemy(1, 15);
		this._waves[6].AddRulePercentalEnemy(2, 30);
		this._waves[6].AddRulePercentalEnemy(3, 30);
		this._waves[6].AddRulePercentalEnemy(4, 10);

		// wave 8
		this._waves[7].AddRulePercentalEnemy(0, 15);
		this._waves[7].AddRulePercentalEnemy(1, 15);
		this._waves[7].AddRulePercentalEnemy(2, 20);
		this._waves[7].AddRulePercentalEnemy(3, 30);
		this._waves[7].AddRulePercentalEnemy(4, 20);


		// wave 9
		this._waves[8].AddRulePercentalEnemy(0, 15);
		this._waves[8].AddRulePercentalEnemy(1, 15);
		this._waves[8].AddRulePercentalEnemy(2, 15);
		this._waves[8].AddRulePercentalEnemy(3, 30);
		this._waves[8].AddRulePercentalEnemy(4, 25);

		this._waves[9] = new BossWave(this.boss);
	}

	/// <summary>
	/// Same layout as Level1, except the wave index 2 mini-boss carries no key.
	/// </summary>
	private void GenerateWavesLevel2()
	{
		this._enemyQueue = new WaveEnemySpawnData[20];
		this._waves = new Wave[10];


		for(int i = 0; i < 9; i++)
			this._waves[i] = new Wave(20);

		// wave 1

		this._waves[0].AddRulePercentalEnemy(0, 45); // level 1
		this._waves[0].AddRulePercentalEnemy(1, 45); // level 2
		this._waves[0].AddRulePercentalEnemy(2, 10); // level 3

		// wave 2

		this._waves[1].AddRulePercentalEnemy(0, 40);
		this._waves[1].AddRulePercentalEnemy(1, 40);
		this._waves[1].AddRulePercentalEnemy(2, 20);

		// wave 3
		this._waves[2].AddRulePercentalEnemy(0, 35);
		this._waves[2].AddRulePercentalEnemy(1, 35);
		this._waves[2].AddRulePercentalEnemy(2, 30);
		this._waves[2].AddRuleMiniBossAtPosition(4, 19, 0);

		// wave 4
		this._waves[3].AddRulePercentalEnemy(0, 25);
		this._waves[3].AddRulePercentalEnemy(1, 25);
		this._waves[3].AddRulePercentalEnemy(2, 40);
		this._waves[3].AddRulePercentalEnemy(3, 10);

		// wave 5
		this._waves[4].AddRulePercentalEnemy(0, 20);
		this._waves[4].AddRulePercentalEnemy(1, 20);
		this._waves[4].AddRulePercentalEnemy(2, 40);
		this._waves[4].AddRulePercentalEnemy(3, 20);

		// wave 6
		this._waves[5].AddRulePercentalEnemy(0, 15);
		this._waves[5].AddRulePercentalEnemy(1, 15);
		this._waves[5].AddRulePercentalEnemy(2, 40);
		this._waves[5].AddRulePercentalEnemy(3, 30);

		// wave 7
		this._waves[6].AddRulePercentalEnemy(0, 15);
		this._waves[6].AddRulePercentalEnemy(1, 15);
		this._waves[6].AddRulePercentalEnemy(2, 30);
		this._waves[6].AddRulePercentalEnemy(3, 30);
		this._waves[6].AddRulePercentalEnemy(4, 10);

		// wave 8
		this._waves[7].AddRulePercentalEnemy(0, 15);
		this._waves[7].AddRulePercentalEnemy(1, 15);
		this._waves[7].AddRulePercentalEnemy(2, 20);
		this._waves[7].AddRulePercentalEnemy(3, 30);
		this._waves[7].AddRulePercentalEnemy(4, 20);


		// wave 9
		this._waves[8].AddRulePercentalEnemy(0, 15);
		this._waves[8].AddRulePercentalEnemy(1, 15);
		this._waves[8].AddRulePercentalEnemy(2, 15);
		this._waves[8].AddRulePercentalEnemy(3, 30);
		this._waves[8].AddRulePercentalEnemy(4, 25);

		this._waves[9] = new BossWave(this.boss);
	}

	public void AddKill()
	{
		// Uses the same adjusted target as AddOneToMaxText, so the two displays stay consistent.
		this.uiHandler.SetKilledText(++this._kills, this._waves[this._currentWave].GetMaxEnemies() + this._maxChange);
	}

	/// <summary>
	/// A mini-boss is refused while any enemy is active. Null is returned then, or when the manager
	/// activates nothing, and callers queue or retry on null.
	/// </summary>
	public Enemy SpawnEnemy(ref WaveEnemySpawnData enemyData)
	{
		if(enemyData.miniBoss && this._enemyManager.ActiveEnemies() != 0)
		{
			return null;
		}

		Enemy enemy = this._enemyManager.ActivateEnemy(enemyData.enemyType, enemyData.miniBoss);

		if(enemy != null)
		{
			if(enemyData.itemType != DropTypes.None)
				enemy.EquipDroppableItem(enemyData.itemType);
		}

		return enemy;
	}


	/// <summary>
	/// Spawns the oldest entry first. With _queueStart 1, 3 queued and length 20, the index is
	/// 1-3=-2, wrapping to 18, so slots 18, 19 and 0 go in order.
	/// </summary>
	public void TrySpawnFromQueue()
	{
		while(this._queuedEnemies > 0 && this._enemyManager.ActiveEnemies() < this._enemyCap)
		{
			int queueIndex = this._queueStart - this._queuedEnemies;

			if(queueIndex < 0)
			{
				queueIndex += this._enemyQueue.Length;
			}

			WaveEnemySpawnData enemyData = this._enemyQueue[queueIndex];
			// Stops at the first refusal to keep order, so a queued mini-boss holds back
			// everything behind it until the field is clear.
			if(SpawnEnemy(ref enemyData) == null)
				break;

			this._queuedEnemies--;
		}
	}

	public void FixedUpdate()
	{
		if(this._initialized == false || this._alive == false)
		{
			// Waves start automatically once Init has succeeded and no story or loading screen is
			// showing; until then nothing runs.
			if(this._initialized == true && this._levelGlobalSettings.ShowStory == false && this._levelGlobalSettings.ShowLoadingScreen == false)
				StartWaves();
			else
				return;
		}

		this.uiHandler.Update(Time.fixedDeltaTime);

		// Queued enemies get free slots before the timer produces new ones.
		this.TrySpawnFromQueue();

		if(this._goToNextWave == true)
		{
			this.NextWave();
		}
		else
		{
			Wave wave = this._waves[this._currentWave % this._waves.Length];

			this._spawnTimer -= Time.fixedDeltaTime;

			// Loops so that a long step can yield several spawn attempts; each pass adds a fresh
			// interval.
			while(this._spawnTimer <= 0)
			{
				// Range(0,100) yields 0..99. With the defaults, 50 gives 3.5+0.5*1.0 = 4.0 s,
				// doubled to 8.0 s on difficulty 0.
				this._spawnTimer += this.spawnMin + UnityEngine.Random.Range(0, 100)*0.01f*(this.spawnMax-this.spawnMin);

				if(this._levelGlobalSettings.Difficulty == 0)
					this._spawnTimer *= 2;

				bool enemySpawned = wave.GetNextEnemy(ref this._enemyData);

				// An empty wave stops spawning and hands over to NextWave; a miss on a non-empty
				// wave only uses up this interval.
				if(!enemySpawned && wave.WaveEmpty())
				{
					this._spawnTimer = 0;

					this._goToNextWave = true;
					break;
				}

				if(enemySpawned)
				{
					Enemy enemy = null;
					if(this._enemyManager.ActiveEnemies() < this._enemyCap)
						enemy = SpawnEnemy(ref this._enemyData);

					// Queued both when the cap is reached and when SpawnEnemy refused the enemy.
					if(enemy == null)
					{
						//queue enemy
						this._queuedEnemies++;

						this._enemyQueue[this._queueStart] = this._enemyData;
						this._queueStart = (++this._queueStart) % this._enemyQueue.Length;
					}
				}

			}
		}

	}
}
