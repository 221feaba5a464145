/*
 * Checks the wave and enemy side of a level: how a Wave lays out enemy types and drops, zombies
 * walking in through doors, the mini boss following navigation nodes, node choice on a rewired
 * ring, the enemy pool, pushing out of furniture, health and score by round and difficulty, kills
 * and drops, the cap on live zombies and the order of waves up to the boss. Level and Waves read
 * the current singletons each time, and Zombies lists the active objects that carry an
 * EnemyMovementFsm.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
	static LevelGlobalSettings Level { get { return LevelSpawnController.GlobalLevelInstance; } }
	static WaveController Waves { get { return LevelSpawnController.WaveControllerInstance; } }

	static GameObject[] Zombies()
	{
		return Engine.SceneObjects().Where(go => go.active && go.GetComponent<EnemyMovementFsm>() != null).ToArray();
	}

	[Theory]
	[InlineData(0, 0), InlineData(1, 1)]
	public void WaveLaysOutItsRulesForTheRound(int round, int miniBosses)
	{
		StartLevel();
		Level.CurrentRound = round;
		Wave wave = new Wave(20);
		wave.AddRulePercentalEnemy(0, 45);
		wave.AddRulePercentalEnemy(1, 45);
		wave.AddRulePercentalEnemy(2, 10);
		// Round 0 gets no mini boss and round 1 gets one at slot 19, so the rule takes effect from
		// the round given as its last argument.
		wave.AddRuleMiniBossAtPosition(4, 19, 1);
		// The key is bound to slot 19 only when a mini boss is there.
		wave.AddRuleBindObjectToEnemy(19, 1, DropTypes.DropKey);
		// Slot 0 is always type 3.
		wave.AddRuleEnemyAtPosition(3, 0);
		wave.Start();
		int[] typeCounts = new int[5];
		WaveEnemySpawnData data = new WaveEnemySpawnData();
		for(int i = 0; wave.GetNextEnemy(ref data); ++i)
		{
			typeCounts[data.enemyType]++;
			Assert.Equal(i == 19 && miniBosses == 1, data.miniBoss);
			Assert.Equal(i == 19 && miniBosses == 1 ? DropTypes.DropKey : DropTypes.None, data.itemType);
			Assert.True(i != 0 || data.enemyType == 3);
		}
		Assert.True(wave.WaveEmpty());
		// 10 % takes Ceil(2) slots first, then 45 % nine each until the slots run out
		Assert.Equal(new int[] { 19 - 2 - 9 - miniBosses, 9, 2, 1, miniBosses }, typeCounts);
	}

	[Fact]
	public void ZombieWalksToItsDoorBreaksItAndComesIn()
	{
		StartLevel();
		GameObject zombie = Assert.Single(Zombies());
		Assert.Equal(1, Level.TotalSpawned);
		// The first zombie starts more than 11 units from the origin and after 300 frames is
		// inside 6, past an opened door.
		Assert.True(zombie.transform.position.magnitude > 11f);
		Run("frames 300");
		// Exactly one door ends inactive, with both of its collision parts off.
		DoorScript door = Object.FindObjectsOfType(typeof(DoorScript)).Cast<DoorScript>().Single(d => !d.DoorActive);
		Assert.False(door.doorCollisionTop.active || door.doorCollisionBottom.active);
		Assert.True(zombie.transform.position.magnitude < 6f);
	}

	[Fact]
	public void MiniBossComesInOutsideThePlayersRoomFollowsNodesAndAttacksInSight()
	{
		StartLevel();
		Waves.spawnMin = Waves.spawnMax = 1000f;
		// Places the player in a room away from the boss's entry point.
		Run("move Player 4 1 -9", "frames 2");
		GameObject boss = LevelSpawnController.EnemyManagerInstance.ActivateEnemy(4, true).enemyObject;
		// The boss enters at this fixed point.
		Assert.Equal(new Vector3(-3f, 0f, 3f), boss.transform.position);
		Run("frames 150");
		Assert.InRange(boss.transform.position.magnitude, 3.5f, 4.5f);
		// While out of sight the boss does not hurt the player.
		Assert.Equal(100, LevelSpawnController.PlayerInformationInstance.GetCurrentHealth());
		// Moving the player into view lets the boss attack.
		Run("move Player 0 1 -2", "frames 150");
		Assert.True(LevelSpawnController.PlayerInformationInstance.GetCurrentHealth() < 100);
		Run("move Player 4 1 -9", "frames 300");
		Assert.InRange(boss.transform.position.magnitude, 3.2f, 4.5f);
	}

	[Fact]
	public void BestNodeIsFoundAcrossTheRingAndWhereThePathForks()
	{
		StartLevel();
		Run("move Player 4 1 -9");
		NavigationScript navigation = LevelSpawnController.NavigationInstance;
		NavigationNode[] nodes = Enumerable.Range(1, 8).Select(i => Find("Node" + i).GetComponent<NavigationNode>()).ToArray();
		int direction = -1;
		Assert.Same(nodes[4], navigation.GetBestNode(nodes[4].position, nodes[0].position, ref direction));

		for(int i = 0; i < nodes.Length; ++i)
		{
			// Rewires the eight nodes into a ring: clockwise neighbours are the next two, and i +
			// 7 and i + 6 modulo 8 are the previous two.
			nodes[i].neighborsCW = new NavigationNode[] { nodes[(i + 1) % nodes.Length], nodes[(i + 2) % nodes.Length] };
			nodes[i].neighborsCCW = new NavigationNode[] { nodes[(i + 7) % nodes.Length], nodes[(i + 6) % nodes.Length] };
		}
		Assert.Same(nodes[3], navigation.GetBestNode(nodes[3].position, nodes[0].position, ref direction));
	}

	[Fact]
	public void EnemyPoolHandsOutEachOfItsEnemiesByIndex()
	{
		StartLevel();
		EnemyManager enemies = LevelSpawnController.EnemyManagerInstance;
		Assert.Equal(30, enemies.EnemyCount);
		// Each index 0..29 returns a different enemy.
		Assert.Equal(30, Enumerable.Range(0, 30).Select(enemies.GetEnemy).Distinct().Count());
	}

	[Theory]
	[InlineData("Table"), InlineData("Stove")]
	public void ZombieIsPushedOutOfVolumes(string volume)
	{
		StartLevel();
		GameObject zombie = Zombies()[0];
		// Stops the zombie's own walking so only the push moves it.
		zombie.GetComponent<EnemyMovementFsm>().enabled = false;
		Vector3 centre = Find(volume).transform.position;
		zombie.transform.position = centre + new Vector3(0.2f, -0.5f, 0.1f);
		Run("frames 15");
		Assert.True((zombie.transform.position - centre).magnitude > 0.5f);
	}

	[Theory]
	[InlineData(0, 0, 50, 10), InlineData(0, 1, 100, 10), InlineData(9, 1, 200, 100), InlineData(9, 2, 300, 100)]
	public void ZombieHealthAndScoreGrowWithRoundAndDifficulty(int round, int difficulty, int health, int score)
	{
		StartLevel();
		Level.CurrentRound = round;
		Level.Difficulty = difficulty;
		Enemy enemy = LevelSpawnController.EnemyManagerInstance.ActivateEnemy(0, false);
		Assert.Equal(health, enemy.EnemyStatus.Health);
		// A hit equal to the zombie's health kills it: 10 points at round 0 and 100 at round 9.
		enemy.EnemyStatus.HitByBullet(health, 10);
		Assert.Contains("SCORE: " + score.ToString("00000000"), Show("ScoreText"));
	}

	[Fact]
	public void ShotZombieCountsLeavesItsItemAndGoesBackToThePool()
	{
		StartLevel();
		GameObject zombie = Zombies()[0];
		zombie.GetComponent<EnemyStatus>().SetDroppableItemType(DropTypes.Health);
		for(int i = 0; i < 10 && !zombie.GetComponent<EnemyStatus>().IsDead(); ++i)
		{
			// Each pass puts the zombie back on the firing line at (-4, 0, -2) before the shot.
			Run("move " + zombie.name + " -4 0 -2", "tap RotateStick", "frames 10");
		}
		Assert.Contains("KILLS\\n1/20", Show("WaveKills"));
		Assert.Equal(1, Level.PlayerKills);
		// The medkit drops where the zombie died, raised to y = 0.025.
		Assert.Contains(Engine.SceneObjects(), go => go.active && go.name == "MedKit(Clone)" && go.transform.position == new Vector3(-4f, 0.025f, -2f));
		Run("frames 90");
		// Ninety frames later the body is back in the pool and no enemy is active.
		Assert.False(zombie.active);
		Assert.Equal(0, LevelSpawnController.EnemyManagerInstance.ActiveEnemies());
	}

	[Theory]
	[InlineData(0, 4), InlineData(1, 6)]
	public void ZombiesPastTheCapWaitInTheQueue(int difficulty, int cap)
	{
		LevelSpawnController.Difficulty = difficulty;
		StartLevel();
		Waves.spawnMin = Waves.spawnMax = 0.1f;
		// Spawns every 0.1 s for 330 frames, far more than the cap allows: difficulty 0 stops at 4
		// live zombies, difficulty 1 at 6.
		Run("move Player 4 1 -9", "frames 330");
		Assert.Equal(cap, Zombies().Length);
		Waves.spawnMin = Waves.spawnMax = 1000f;
		Run("frames 30");
		// Killing one frees a place, so a waiting zombie spawns and TotalSpawned passes the cap by
		// one.
		Zombies()[0].GetComponent<EnemyStatus>().Kill();
		Run("frames 2");
		Assert.Equal(cap + 1, Level.TotalSpawned);
	}

	[Fact]
	public void WavesEndOneAfterAnotherAndTheBossEndsTheRound()
	{
		StartLevel();
		// Each Cheat ends the current wave; the next wave resets the kill count and places a
		// LargeHealth pickup.
		Waves.Cheat();
		Run("frames 10");
		Assert.Contains("WAVE 2 START", Show("WaveText"));
		Assert.Contains("KILLS\\n0/20", Show("WaveKills"));
		Assert.True(Find("LargeHealth(Clone)").active);
		for(int i = 0; i < 8; ++i)
		{
			// Eight more endings reach wave 10, the boss stage.
			Waves.Cheat();
			Run("frames 10");
		}
		Assert.Contains("BOSS STAGE", Show("WaveText"));
		Find("LarvaKing(Clone)").GetComponent<EnemyStatus>().Kill();
		// Killing the boss moves to round 1, whose first wave is numbered 11.
		Run("frames 10");
		Assert.Equal(1, Level.CurrentRound);
		Assert.Contains("WAVE 11 START", Show("WaveText"));
	}
}
