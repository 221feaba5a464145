/*
 * Drives Level1 into its boss stage with the scene kit's text commands, then checks what the boss,
 * its larvae and its adds do by reading on-screen texts through Show and logged lines through Log.
 * Every test except the last calls StartBossWave first, which leaves the player with 100000 health
 * for the long runs. HitSixTimes moves the player and lands six one-point hits, and where the
 * player stands sets how many adds come. The last test builds two bosses by hand beside the player
 * instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneKit;

public class BossTests : GameTest
{
	/// <summary>
	/// Level1 started at wave 10, the player standing it out
	/// </summary>
	private EnemyStatus StartBossWave()
	{
		LevelGlobalSettings.SeenIntro = true;
		Run("scene Level1");
		// Setting 9 here and running the 60 frames after it makes the level show BOSS STAGE. The
		// summary counts this as wave 10, and the wave after it reads WAVE 11 START.
		LevelSpawnController.GlobalLevelInstance.CurrentWave = 9;
		Run("frames 60");
		LevelSpawnController.PlayerInformationInstance.CurrentHealth = 100000;
		return Find("LarvaKing(Clone)").GetComponent<EnemyStatus>();
	}

	/// <summary>
	/// Six hits on the boss, the player standing at x, z
	/// </summary>
	private void HitSixTimes(EnemyStatus boss, float x, float z)
	{
		Run("move Player " + x + " 1 " + z, "frames 10");
		for(int i = 0; i < 6; ++i)
		{
			// Each hit does one point and gets a frame of its own before the next one lands.
			boss.HitByBullet(1, 0);
			Run("frames 1");
		}
	}

	private static GameObject[] Larvae()
	{
		return Engine.SceneObjects().Where(go => go.name == "Larva(Clone)" && go.active).ToArray();
	}

	[Fact]
	public void BossSpitsAtThePlayerAndSpewsAtMostFourLarvae()
	{
		StartBossWave();
		Assert.Contains("BOSS STAGE", Show("WaveText"));
		Run("frames 90");
		// After 90 frames a 20-point spit has been logged and no larva is out. After 510 more
		// frames exactly four are out, and the kill counter still shows 0/5.
		Assert.Contains("Damage Recieved : 20", Log);
		Assert.Empty(Larvae());
		Run("frames 510");
		Assert.Equal(4, Larvae().Length);
		Assert.Contains("0/5", Show("WaveKills"));
	}

	[Fact]
	public void SpitFallsOnAPlayerInSightSevenUnitsAway()
	{
		StartBossWave();
		Run("move Player 0 1 -5");
		// The log is cleared after the move, so the 20-point line can only come from the 300
		// frames with the player at (0, 1, -5).
		Log.Clear();
		Run("frames 300");
		Assert.Contains("Damage Recieved : 20", Log);
	}

	[Fact]
	public void KillsOfTheBossItsLarvaeAndItsAddsReachTheWavesTarget()
	{
		EnemyStatus boss = StartBossWave();
		HitSixTimes(boss, 5f, 8f);
		Run("frames 600");
		// ToArray takes the whole list before the first hit, so kills made inside the loop don't
		// change what is being enumerated.
		foreach(EnemyStatus enemy in Engine.SceneObjects().Where(go => go.active).Select(go => go.GetComponent<EnemyStatus>()).Where(e => e != null).ToArray())
		{
			enemy.HitByBullet(100000, 0);
		}
		Assert.Contains("7/7", Show("WaveKills"));
	}

	/// <summary>
	/// At (0, -2) the six hits bring no adds, and at (5, 8) they bring two. ActiveEnemies counts
	/// them right after the last hit's frame.
	/// </summary>
	[Theory]
	[InlineData(0f, -2f, 0)]
	[InlineData(5f, 8f, 2)]
	public void HitsWhileTheBossCannotSeeThePlayerBringAdds(float x, float z, int adds)
	{
		EnemyStatus boss = StartBossWave();
		HitSixTimes(boss, x, z);
		Assert.Equal(adds, LevelSpawnController.EnemyManagerInstance.ActiveEnemies());
	}

	[Fact]
	public void WaveEndsWhenTheBossAndItsAddsAreDead()
	{
		EnemyStatus boss = StartBossWave();
		HitSixTimes(boss, 5f, 8f);
		boss.HitByBullet(100000, 0);
		Run("frames 10");
		Assert.Contains("GOT THAT BASTARD!", Show("PlayerFraseText"));
		Run("frames 100");
		Assert.Contains("BOSS STAGE", Show("WaveText"));
		// The boss stage still shows 110 frames after the boss dies, while the two adds from (5,
		// 8) live on. After Cheat, wave 11 starts within 100 frames.
		LevelSpawnController.WaveControllerInstance.Cheat();
		Run("frames 100");
		Assert.Contains("WAVE 11 START", Show("WaveText"));
	}

	[Fact]
	public void LarvaeFollowBiteAndDieLeavingAmmoOrHealth()
	{
		StartBossWave();
		Run("frames 600");
		Assert.All(Larvae(), larva => Assert.True(larva.transform.position.z < 1.5f));
		Run("frames 150");
		Assert.Contains("Damage Recieved : 50", Log);
		foreach(GameObject larva in Larvae())
		{
			larva.GetComponent<EnemyStatus>().HitByBullet(1000, 0);
		}
		Run("frames 2");
		// Two frames after the 1000-point hits, none of the active larvae is Alive. A MedKit clone
		// is active, and there are four active cloned objects tagged Item.
		Assert.DoesNotContain(Larvae(), larva => larva.GetComponent<Larva>().Alive);
		Assert.True(Find("MedKit(Clone)").active);
		Assert.Equal(4, Engine.SceneObjects().Count(go => go.active && go.tag == "Item" && go.name.EndsWith("(Clone)")));
	}

	/// <summary>
	/// A boss of its own by the player, with the clips its states play
	/// </summary>
	private static T SideBoss<T>(string name) where T : Component
	{
		GameObject boss = Object(name, null);
		boss.transform.position = new Vector3(-4f, 0f, -2f);
		Animation clips = boss.AddComponent<Animation>();
		foreach(string clip in new[] { "idle", "spit", "larvspy", "death" })
		{
			clips.AddClip(new AnimationClip { length = 1f, wrapMode = WrapMode.Once }, clip);
		}
		EnemyStatus status = boss.AddComponent<EnemyStatus>();
		status.Health = 500;
		status.DiffuseMat = new Material[] { new Material() };
		status.TransMat = new Material[] { new Material() };
		// T is added last, after the clips and after the EnemyStatus with its 500 health and its
		// two one-material arrays.
		return boss.AddComponent<T>();
	}

	[Fact]
	public void BossesOfTheirOwnRunTheirStateMachines()
	{
		StartLevel();
		LevelSpawnController.PlayerInformationInstance.CurrentHealth = 100000;
		BoxCollider area = Object<BoxCollider>("ViewArea", null);
		area.transform.position = Find("Player").transform.position;
		area.size = new Vector3(3f, 3f, 3f);
		area.isTrigger = true;
		area.gameObject.AddComponent<BossViewArea>();

		EnemyMovementBossSideBoy side = SideBoss<EnemyMovementBossSideBoy>("SideBoy");
		side.EnemyDamage = 33;
		EnemyMovementBoss spitter = SideBoss<EnemyMovementBoss>("Spitter");
		Run("frames 1");
		// SideBoy stays inactive until StartBoss is called, and the spitter is switched on by
		// hand. Within 700 frames the side boss's 33 damage is logged, and no logged line mentions
		// an exception.
		Assert.False(side.gameObject.active);
		side.StartBoss();
		spitter.gameObject.SetActiveRecursively(true);
		Run("frames 10");
		Assert.True(spitter.animation.IsPlaying("spit"));
		Run("frames 700");
		Assert.Contains("Damage Recieved : 33", Log);
		Assert.DoesNotContain(Log, line => line.Contains("Exception"));
	}
}
