/*
 * Plays a level through the shared GameTest helpers and checks the player's side of it: turning
 * and firing from the touch sticks and from a gamepad device, clips and reloads shown in
 * ReloadText, weapon switching, rifle and headshot damage, hit and pickup messages, and blood,
 * vibration, death and the leaderboard score. Each test starts a level first and then drives it
 * with Run command strings, reaching into the level's singletons to set ammo, claimed weapons or
 * damage before acting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	private PlayerInformation Player
	{
		// Read fresh on each use, so it follows whichever level the last StartLevel or scene
		// command loaded.
		get { return LevelSpawnController.PlayerInformationInstance; }
	}

	/// <summary>
	/// A zombie of the pool, standing still at x on the line west of the player's eye
	/// </summary>
	private EnemyStatus Zombie(float x, int health)
	{
		// The zombie comes from the enemy pool, and the frame runs before its position and health
		// are overwritten.
		Enemy enemy = LevelSpawnController.EnemyManagerInstance.ActivateEnemy(0, false);
		Run("frames 1");
		enemy.enemyObject.transform.position = new Vector3(x, 0f, -2f);
		EnemyStatus status = enemy.EnemyStatus;
		status.Health = health;
		return status;
	}

	private static Ray Shot(float height)
	{
		// Starts on the same z = -2 line as the zombies and points toward -x, so a height of 1
		// meets the body and 2 meets the head in HeadDoublesAndCriticalDoublesAgain.
		return new Ray(new Vector3(0f, height, -2f), Vector3.left);
	}

	[Fact]
	public void SticksTurnAndFireAndXperiaPadTakesOver()
	{
		StartLevel();
		Vector3 forward = Find("Player").transform.forward;
		Run("drag FastTurnButton 100 0", "frames 20", "tap RotateStick", "frames 2");
		// A dot product below -0.99 means the facing turned almost half a circle.
		Assert.True(Vector3.Dot(forward, Find("Player").transform.forward) < -0.99f);
		// A single tap fires one round: the text reads clip/reserve, so 16/17 is one fewer in the
		// clip.
		Assert.Contains("16/17", Show("ReloadText"));

		// Loads the scene again on the R800i device and drives it with keys instead of touch.
		Run("device R800i", "scene Level1", "frames 60", "key UpArrow", "frames 1", "key JoystickButton5", "frames 1", "key JoystickButton5", "frames 2");
		// On this device the on-screen move stick is hidden.
		Assert.False(Find("MoveStick").active);
		Assert.True(Find("Player").transform.position.x < -0.05f);
		Assert.Contains("16/17", Show("ReloadText"));
	}

	[Fact]
	public void EmptyClipReloadsAndNoAmmoSwitchesToAWeaponWithSome()
	{
		StartLevel();
		WeaponContainer.AmmoInfo glock = Player.container[0].Ammo;
		glock.CurrentClip = 1;
		glock.CurrentAmmo = 5;
		// Set after the ammo is changed by hand so the HUD shows the new counts.
		Player.UpdateWeaponInfo = true;
		// With one round in the clip the shot leaves 0/5, and the next tap reloads the 5 reserve
		// rounds into the clip, giving 5/0.
		Run("tap RotateStick", "frames 15");
		Assert.Contains("0/5", Show("ReloadText"));
		Run("tap RotateStick", "frames 2");
		Assert.Contains("5/0", Show("ReloadText"));

		glock.CurrentClip = 0;
		glock.CurrentAmmo = 0;
		// Claiming the nailgun gives the empty Glock something to switch to when the trigger finds
		// no ammo at all.
		Player.ClaimedWeapons |= PlayerInformation.GetWeaponFlag(PlayerInformation.Weapon.Nailgun);
		Run("frames 40", "tap RotateStick", "frames 2");
		Assert.Equal(PlayerInformation.Weapon.Nailgun, Player.currentWeapon);
		Assert.Contains("50/0", Show("ReloadText"));
	}

	[Fact]
	public void RifleHitsEveryZombieOnItsLineNearestFirst()
	{
		StartLevel();
		EnemyStatus far = Zombie(-5f, 1000);
		EnemyStatus near = Zombie(-3f, 1000);
		Player.autoAim.SetWeaponDamage(100, 0);
		// Damage 100 with a factor of 0.5: the nearer zombie loses the full 100 (1000 → 900) and
		// the one behind loses 50 (→ 950).
		Player.autoAim.HitAll(Shot(1f), 0.5f);
		Assert.Equal(900, near.Health);
		Assert.Equal(950, far.Health);

		// HitSomething stops at the first zombie, so only the near one drops again, 900 → 800.
		Player.autoAim.HitSomething(Shot(1f));
		Assert.Equal(800, near.Health);
		Assert.Equal(950, far.Health);
	}

	[Theory]
	[InlineData(1f, 0, 100, null)]
	[InlineData(1f, 100, 200, "CRITICAL HIT")]
	[InlineData(2f, 0, 200, "HEADSHOT")]
	[InlineData(2f, 100, 400, "CRITICAL HIT")]
	public void HeadDoublesAndCriticalDoublesAgain(float height, int critical, int damage, string message)
	{
		StartLevel();
		EnemyStatus zombie = Zombie(-3f, 1000);
		Player.autoAim.SetWeaponDamage(100, critical);
		Player.autoAim.HitSomething(Shot(height));
		Run("frames 2");
		Assert.Equal(1000 - damage, zombie.Health);
		string shown = string.Join("|", Engine.SceneObjects().Where(go => go.name == "HitMessage(Clone)").Select(go => EZInput.Describe(go)));
		// When no message is expected, the check is instead that no "CRITICAL HIT" text is shown.
		Assert.Equal(message != null, shown.Contains("\"" + (message ?? "CRITICAL HIT") + "\""));
	}

	[Fact]
	public void HitMessageFadesOut()
	{
		StartLevel();
		Zombie(-3f, 1000);
		Player.autoAim.HitSomething(Shot(2f));
		Run("frames 150");
		// After 150 frames the headshot text is still there but its alpha has reached 0.
		Assert.Contains(Engine.SceneObjects().Where(go => go.name == "HitMessage(Clone)").Select(go => EZInput.Describe(go)),
			text => text.Contains("\"HEADSHOT\", color (1, 1, 1, 0)"));
	}

	[Fact]
	public void ReloadButtonTapReloadsAndSwipeSkipsWeaponsNotClaimed()
	{
		StartLevel();
		Player.ClaimedWeapons |= PlayerInformation.GetWeaponFlag(PlayerInformation.Weapon.Nailgun);
		// Fire once to 16/17, then tap reload to top the clip up from reserve: 17/16.
		Run("tap RotateStick", "frames 40", "tap ReloadButton", "frames 2");
		Assert.Contains("17/16", Show("ReloadText"));
		// A swipe on the reload button moves to the next claimed weapon.
		Run("frames 40", "drag ReloadButton 50 0", "frames 2");
		Assert.Equal(PlayerInformation.Weapon.Nailgun, Player.currentWeapon);
		Assert.Contains("50/0", Show("ReloadText"));
		Assert.DoesNotContain("hidden", EZInput.Describe(Find("NailgunIcon").transform.FindChild("Image").gameObject));
	}

	[Fact]
	public void WeaponSwitchedBackWhileHidingStaysDrawn()
	{
		StartLevel();
		Player.ClaimedWeapons |= PlayerInformation.GetWeaponFlag(PlayerInformation.Weapon.Nailgun);
		// Empties container slot 2, so firing after the swipe finds no ammo and goes back to the
		// Glock.
		Player.container[2].Ammo.CurrentClip = 0;
		Player.container[2].Ammo.CurrentAmmo = 0;
		Run("frames 40", "drag ReloadButton 50 0", "frames 2", "release ReloadButton", "tap RotateStick", "frames 40");
		Assert.Equal(PlayerInformation.Weapon.Glock, Player.currentWeapon);
		Assert.True(Find("Gun01").active);
	}

	[Fact]
	public void NailgunSpreadsAlongTheWorldForwardAxis()
	{
		StartLevel();
		// Pushes the spawn interval far out so wave zombies stay out of the shot.
		LevelSpawnController.WaveControllerInstance.spawnMin = LevelSpawnController.WaveControllerInstance.spawnMax = 1000f;
		Player.ClaimedWeapons |= PlayerInformation.GetWeaponFlag(PlayerInformation.Weapon.Nailgun);
		Player.ChangeWeapon(PlayerInformation.Weapon.Nailgun);
		Find("Player").transform.rotation = Quaternion.identity;
		LevelSpawnController.EnemyManagerInstance.Cheat();
		// Beyond the hit box, so not aimed at: only a spread nail reaches it
		EnemyStatus zombie = Zombie(0.7f, 1000);
		zombie.GetComponent<EnemyMovementFsm>().enabled = false;
		// The fixed seed makes the nail spread repeat from run to run.
		Run("seed 1", "move Player 0 1 7", "move " + zombie.name + " 0.7 0 33");
		for(int i = 0; i < 40; ++i)
		{
			Run("tap RotateStick", "frames 6");
		}
		Assert.True(zombie.Health < 1000);
	}

	[Fact]
	public void ZombiesHurtAndKillThePlayer()
	{
		StartLevel();
		// Waits up to 1000 frames for the first zombie bite.
		for(int i = 0; i < 100 && Player.CurrentHealth == 100; ++i)
		{
			Run("frames 10");
		}
		Run("frames 2");
		Assert.Contains("progress bar 0.", Show("HealthBar"));
		Assert.Contains("Vibrate", Log);
		// At least one of the four blood markers is shown after the bite.
		Assert.Contains(new[] { "BloodFront", "BloodRight", "BloodBack", "BloodLeft" }, name => Find(name).active);

		for(int i = 0; i < 300 && !Find("GameOverPanel").active; ++i)
		{
			Run("frames 10");
		}
		// Exactly one score reaches the leaderboard when the player dies.
		Assert.Single(OpenFeintService.HighScores("996596"));
	}

	[Theory]
	[InlineData(-3f, 0f, true, "BloodFront")]
	[InlineData(3f, 0f, true, "BloodBack")]
	[InlineData(0f, 3f, false, "BloodRight")]
	[InlineData(0f, -3f, false, "BloodLeft")]
	public void BloodMarksTheSideTheHitCameFrom(float x, float z, bool vibrate, string marker)
	{
		StartLevel();
		Player.general.Vibrate = vibrate;
		// The direction is negated, so a hit from (-3, 0, 0) is passed as (3, 0, 0) and lights
		// BloodFront.
		Player.TakeDamage(10, -new Vector3(x, 0f, z));
		Assert.True(Find(marker).active);
		Assert.Equal(vibrate, Log.Contains("Vibrate"));
		// 100 health minus 10 damage.
		Assert.Equal(90, Player.CurrentHealth);
	}

	[Theory]
	[InlineData(0, 0, "996596")]
	[InlineData(1, 2, "996616")]
	public void DeathSendsTheScoreToTheLevelsLeaderboard(int level, int difficulty, string leaderboard)
	{
		LevelSpawnController.LevelID = level;
		LevelSpawnController.Difficulty = difficulty;
		StartLevel();
		Player.CurrentScore = 1234;
		// 500 damage is more than the 100 starting health, so this one hit kills and sends 1234 at
		// once; the panel follows within 120 frames.
		Player.TakeDamage(500, Vector3.left);
		Assert.Equal(new long[] { 1234 }, OpenFeintService.HighScores(leaderboard));
		Run("frames 120");
		Assert.True(Find("GameOverPanel").active);
	}

	[Fact]
	public void SafeMessageFadesInAndAFourthMessageWaitsForALine()
	{
		StartLevel();
		// Standing at this spot shows "YOU NEED A KEY"; a colour not ending in ", 0)" means it has
		// faded in.
		Run("move Player -4.4 1 3", "frames 40");
		Assert.Contains(Shown(), text => text.Contains("YOU NEED A KEY") && !text.EndsWith(", 0)"));

		Player.AddMessage("ONE");
		Player.AddMessage("TWO");
		Player.AddMessage("THREE");
		Run("frames 2");
		// With the key message and ONE and TWO on screen, THREE has no line yet and appears only
		// after an earlier message leaves.
		Assert.DoesNotContain(Shown(), text => text.Contains("THREE"));
		Run("frames 60");
		Assert.Contains(Shown(), text => text.Contains("THREE"));
	}

	private static string[] Shown()
	{
		return Engine.SceneObjects().Where(go => go.name == "PickupMessage(Clone)").Select(go => EZInput.Describe(go)).ToArray();
	}
}
