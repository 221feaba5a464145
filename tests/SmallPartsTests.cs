/*
 * Checks smaller game pieces one at a time: the start menu buttons, lightmaps and music during
 * pause, file round trips with and without encryption, bullets and the bullet manager's timer and
 * score, damage, screen fitting, room triggers, Bezier curves, the Safe value types and hit
 * sorting. Most tests load a level first; the file, curve, Safe value, Damageable and sorter tests
 * work on objects made in the test.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SmallPartsTests : GameTest
{
	[Fact]
	public void StartMenuPlayAsksForItsLevelAndQuitQuits()
	{
		Run("scene StartMenu", "frames 1", "gui Quit", "frames 1");
		Assert.True(Engine.QuitRequested);
		Run("gui Play", "frames 1");
		// Play asks for a level that is not registered, so the only sign is the logged message.
		Assert.Contains("Level 'Game10COllisionIn' is not registered", Log);
	}

	[Fact]
	public void SceneManagerFillsLightmapsAndFadesMusicWhilePaused()
	{
		StartLevel();
		Assert.Equal(2, LightmapSettings.lightmaps.Length);
		// The level fills exactly two lightmaps and none of them has a far map.
		Assert.All(LightmapSettings.lightmaps, data => Assert.Null(data.lightmapFar));
		AudioSource music = Find("Music").GetComponent<AudioSource>();
		Run("tap PauseButton", "frames 20");
		// Pausing stops time and the music volume falls to 0 within 20 frames; resuming brings it
		// back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, music.volume);
		Assert.False(Find("PauseButton").active);
		Run("tap ResumeButton", "frames 20");
		Assert.Equal(1f, music.volume);
		Assert.True(Find("PauseButton").active);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FileHelperRoundTrips(bool encrypt)
	{
		string file = Path.Combine(DataPath, "file.bin");
		FileHelper.WriteFile(file, new List<int> { 3, 5 }, encrypt);
		Assert.Equal(new List<int> { 3, 5 }, FileHelper.ReadFile<List<int>>(file, encrypt));
		File.WriteAllBytes(file, new byte[0]);
		// An empty file reads back as null rather than throwing, in both modes.
		Assert.Null(FileHelper.ReadFile<List<int>>(file, encrypt));
	}

	[Fact]
	public void BulletFliesAlongItsDirectionUntilInactivated()
	{
		StartLevel();
		GameObject go = new GameObject("Bullet");
		go.AddComponent<ListObject>();
		go.AddComponent<SpeedObject>();
		BulletClass bullet = new BulletClass();
		bullet.Init(go, 2, 5);
		Assert.False(go.active);
		// Init leaves the object inactive and stores the index 5 in its ListObject.
		Assert.Equal(5, go.GetComponent<ListObject>().Index);
		bullet.Activate(Vector3.zero, new Vector3(0f, 0f, 2f));
		Run("frames 30");
		Assert.Equal(40f, go.transform.position.z, 2);
		// Inactivating hides the bullet again.
		bullet.Inactivate();
		Assert.False(go.active);
	}

	[Fact]
	public void BulletManagerWaitsItsTimerAndScoresByRound()
	{
		StartLevel();
		BulletManager bullets = LevelSpawnController.BulletManagerInstance;
		bullets.Restart();
		// Right after Restart the timer has not run out; ten frames later spawning is allowed.
		Assert.False(bullets.OkToSpawn());
		Run("frames 10");
		Assert.True(bullets.OkToSpawn());
		LevelSpawnController.GlobalLevelInstance.CurrentRound = 1;
		// At round 1 a change of 10 shows as 20 points.
		bullets.ChangeScore(10);
		Assert.Contains("SCORE: 00000020", Show("ScoreText"));
	}

	[Fact]
	public void DamageableDiesAtZero()
	{
		Damageable target = new GameObject("Target").AddComponent<Damageable>();
		target.MaxHealth = 10;
		target.Spawn();
		// 10 - 9 leaves 1, still alive; the next point brings health to 0, which counts as dead.
		target.TakeDamage(9);
		Assert.False(target.IsDead());
		target.TakeDamage(1);
		Assert.True(target.IsDead());
	}

	[Fact]
	public void ScreenFitsTheNotificationsAndTheGuiCamera()
	{
		StartLevel();
		Assert.Equal(0.9f, Find("Notification").transform.localScale.y, 3);
		Assert.Equal(9f, Find("GuiCamera").GetComponent<Camera>().orthographicSize, 3);
	}

	[Fact]
	public void RoomTriggerTellsThePlayersRoom()
	{
		StartLevel();
		// z = 3 lies in the Kitchen trigger and z = -3 in the LivingRoom one.
		Run("move Player 0 1 3", "frames 2");
		Assert.Equal("Kitchen", LevelSpawnController.PlayerInformationInstance.InRoom);
		Run("move Player 0 1 -3", "frames 2");
		Assert.Equal("LivingRoom", LevelSpawnController.PlayerInformationInstance.InRoom);
	}

	[Fact]
	public void BezierCurveInterpolatesAndMeasures()
	{
		BezierCurve curve = new BezierCurve();
		curve.SetPath(new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 2f), new Vector2(2f, 0f) });
		// With control points (0,0), (1,2), (2,0), t = 0.5 gives y = 0.25·0 + 0.5·2 + 0.25·0 = 1.
		Assert.Equal(1f, curve.Interpolate(0.5f).y, 3);
		curve.SetPath(new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(2f, 0f) });
		// Three points on a straight line from 0 to 2 give a length of 2.
		Assert.Equal(2f, curve.Length, 3);
	}

	[Fact]
	public void SafeValuesReadBackAcrossFrames()
	{
		SafeInt number = new SafeInt();
		SafeBoolean flag = new SafeBoolean();
		// Values are written and read across several frames to show they hold between updates.
		Run("frames 3");
		number.Value = 7;
		flag.Value = true;
		Run("frames 5");
		number.Value = number.Value + 1;
		Assert.Equal(8, number.Value);
		Assert.True(flag.Value);
		flag.Value = false;
		Assert.False(flag.Value);
	}

	[Fact]
	public void DepthSorterOrdersHitsNearestFirst()
	{
		RaycastHit[] hits = { new RaycastHit { distance = 5f }, new RaycastHit { distance = 2f }, new RaycastHit { distance = 3f } };
		// The sorter orders hits by ascending distance.
		System.Array.Sort(hits, new RaycastDepthSorter());
		Assert.Equal(new[] { 2f, 3f, 5f }, System.Array.ConvertAll(hits, hit => hit.distance));
	}
}
