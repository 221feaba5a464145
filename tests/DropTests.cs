/*
 * Checks how items dropped in a running level appear, are capped, and are picked up. The tests
 * call the drop manager directly and move the player onto a spot by command. They read the results
 * from player fields, from what the list command prints, and from the active clones in the scene.
 * An item counts only while its clone is active, which is how the tests tell a taken item from one
 * still lying on the floor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DropTests : GameTest
{
	static PlayerInformation Player { get { return LevelSpawnController.PlayerInformationInstance; } }
	static DropManager Drops { get { return LevelSpawnController.DropManagerInstance; } }

	static GameObject[] Active(string name)
	{
		// Inactive clones are left out, so items already picked up do not count.
		return Engine.SceneObjects().Where(go => go.active && go.name == name + "(Clone)").ToArray();
	}

	[Theory]
	[InlineData(1, 0), InlineData(7, 5)]
	public void DropsFollowTheWeaponsAtMostFiveOfAKind(int weapons, int rifleAmmo)
	{
		StartLevel();
		Player.ClaimedWeapons = weapons;
		// Sixty drops are far more than needed to hit the cap of five per kind.
		for(int i = 0; i < 60; ++i)
		{
			Drops.Drop(new Vector3(3f, 0f, -4f), 1);
		}
		Assert.Equal(5, Active("AmmoGlock").Length);
		Assert.Equal(5, Active("MedKit").Length);
		// With ClaimedWeapons 1 no rifle or nailgun ammo drops; with 7, both reach five.
		Assert.Equal(rifleAmmo, Active("AmmoRifle").Length);
		Assert.Equal(rifleAmmo, Active("AmmoNailgun").Length);
	}

	[Fact]
	public void ExtraAmmoBoxComesEvery30SecondsWithNoAmmo()
	{
		StartLevel();
		// Pushing both spawn times to 1000 keeps new enemies from appearing during the long wait.
		LevelSpawnController.WaveControllerInstance.spawnMin = LevelSpawnController.WaveControllerInstance.spawnMax = 1000f;
		LevelSpawnController.EnemyManagerInstance.Cheat();
		Player.container[0].Ammo.CurrentClip = Player.container[0].Ammo.CurrentAmmo = 0;
		Run("frames 900");
		// The extra box appears at a fixed spot, (2, 0.15, -1).
		Assert.Contains(Active("AmmoGlock"), go => go.transform.position == new Vector3(2f, 0.15f, -1f));
	}

	[Theory]
	[InlineData(50, 17, 75, 17, false), InlineData(110, 3, 120, 3, false), InlineData(120, 3, 120, 17, false), InlineData(120, 17, 120, 17, true)]
	public void WalkingOntoAmmoAddsUpToTheMaximum(int stock, int clip, int newStock, int newClip, bool left)
	{
		StartLevel();
		WeaponContainer.AmmoInfo ammo = Player.container[0].Ammo;
		ammo.CurrentAmmo = stock;
		ammo.CurrentClip = clip;
		Drops.ForceDrop(DropTypes.AmmoGlock, new Vector3(3f, 0f, -4f));
		string shown = Run("move Player 3 1 -4", "frames 5", "list");
		Assert.Equal(new int[] { newStock, newClip }, new int[] { ammo.CurrentAmmo, ammo.CurrentClip });
		Assert.Equal(left, Active("AmmoGlock").Length == 1);
		Assert.Equal(!left, shown.Contains("9MM X25"));
	}

	[Fact]
	public void PickingUpOneOfSeveralDropsLeavesTheOthersWhereTheyLie()
	{
		StartLevel();
		Player.CurrentHealth = 10;
		for(int i = 0; i < 3; ++i)
		{
			Drops.ForceDrop(DropTypes.Health, new Vector3(2f * i - 2f, 0f, -4f));
		}
		// The middle kit at x 0 is taken, then the player steps away before the new drop.
		Run("move Player 0 1 -4", "frames 5", "move Player 0 1 -1");
		Drops.ForceDrop(DropTypes.Health, new Vector3(3f, 0f, -1f));
		// The kits at -2 and 2 stay put, and the new one lands at its own x of 3.
		Assert.Equal(new float[] { -2f, 2f, 3f }, Active("MedKit").Select(go => go.transform.position.x).OrderBy(x => x));
	}

	[Theory]
	[InlineData(false, 50, 80), InlineData(false, 90, 100), InlineData(true, 20, 100)]
	public void WalkingOntoHealthHeals(bool large, int health, int healed)
	{
		StartLevel();
		Player.CurrentHealth = health;
		if(large)
		{
			Drops.SpawnLargeHealth();
		}
		else
		{
			Drops.ForceDrop(DropTypes.Health, new Vector3(0f, 0f, -4f));
		}
		string shown = Run("move Player 0 1 -4", "frames 5", "list");
		Assert.Equal(healed, Player.GetCurrentHealth());
		Assert.Contains(large ? "LARGE HEALTH PACK" : "SMALL HEALTH PACK", shown);
	}

	[Fact]
	public void KeyOfTheWave3MiniBossOpensTheSafeForTheRifle()
	{
		StartLevel();
		Assert.Contains("YOU NEED A KEY", Run("move Player -4.2 1 3", "frames 5", "list"));
		WaveController waves = LevelSpawnController.WaveControllerInstance;
		// Wave index 2 is the third wave, whose mini boss carries the key.
		LevelSpawnController.GlobalLevelInstance.CurrentWave = 2;
		waves.Restart();
		waves.spawnMin = waves.spawnMax = 0.1f;
		Run("move Player 4 1 -9");
		GameObject boss = null;
		// Waits in 15-frame steps, up to 100 steps, for an active enemy whose drop is the key;
		// Cheat is called between tries.
		for(int i = 0; i < 100 && boss == null; ++i)
		{
			Run("frames 15");
			boss = Engine.SceneObjects().FirstOrDefault(go => go.active && go.GetComponent<ListObject>() != null && go.GetComponent<ListObject>().DroppableItemType == DropTypes.DropKey);
			if(boss == null)
			{
				LevelSpawnController.EnemyManagerInstance.Cheat();
			}
		}
		// The boss is moved first so the key's landing spot is known.
		Run("move " + boss.name + " 3 0 -6");
		boss.GetComponent<EnemyStatus>().Kill();
		Assert.True((Find("Key(Clone)").transform.position - new Vector3(3f, 0f, -6f)).magnitude < 0.1f);
		Assert.Contains("KEY PICKED UP", Run("move Player 3 1 -6", "frames 5", "list"));
		// With the key, standing at the safe for 60 frames claims the rifle and makes it the
		// current weapon.
		Assert.Contains("RIFLE CLAIMED", Run("move Player -4.2 1 3", "frames 60", "list"));
		Assert.Equal(PlayerInformation.Weapon.Rifle, Player.currentWeapon);
	}

	[Theory]
	[InlineData(-90f, true), InlineData(90f, false)]
	public void NailgunIsClaimedFacingIt(float yaw, bool claimed)
	{
		StartLevel();
		// Facing -90 degrees claims the nailgun at that spot; facing 90 degrees does not.
		Find("Player").transform.rotation = Quaternion.Euler(0f, yaw, 0f);
		string shown = Run("move Player -4 1 -3.5", "frames 5", "list");
		Assert.Equal(claimed, Player.HaveWeapon(PlayerInformation.Weapon.Nailgun));
		Assert.Equal(claimed, shown.Contains("NAILGUN CLAIMED"));
	}

	[Fact]
	public void ItemsFallToTheFloorAndTheMedKitTurns()
	{
		StartLevel();
		Drops.SpawnLargeHealth();
		Transform item = Find("LargeHealth(Clone)").transform;
		Quaternion turn = item.rotation;
		Run("frames 30");
		// After 30 frames the pack rests at floor height 0.15 and has turned away from its spawn
		// rotation.
		Assert.Equal(0.15f, item.position.y, 3);
		Assert.NotEqual(turn, item.rotation);
	}
}
