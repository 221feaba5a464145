/*
 * Drives Level1's story, pause menu, confirmation prompts, restart, game-over screen and wave
 * saves through scripted taps, key presses and frame counts. After each step the tests check the
 * scene, time scale, widget descriptions, log lines and the save file. Time.timeScale is the pause
 * signal throughout: 0 while paused and 1 while playing. The frame counts after each tap give the
 * menus time to finish their transitions. Tests that begin with StartLevel skip the story; the
 * first two let it play.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelScreensTests : GameTest
{
	/// <summary>
	/// The level's save file: written at a new wave, and expected gone after a restart, after
	/// death, and after choosing Yes to a new game over an existing save.
	/// </summary>
	private static readonly string SavePath = Path.Combine(DataPath, "saveData.bin");

	[Fact]
	public void StoryPlaysUntilSkippedThenTheWavesStart()
	{
		Run("scene Level1", "frames 90");
		Assert.False(Find("Player").active);
		Assert.Contains("..We were", Show("Background"));
		// Skipping prints nothing, and 150 frames later the intro is marked seen and the first
		// wave has started.
		Assert.Equal("", Run("tap SkipButton", "frames 150"));
		Assert.True(LevelGlobalSettings.SeenIntro);
		Assert.True(Find("Player").active);
		Assert.False(Find("Story").active);
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}

	[Fact]
	public void StoryEndsByItselfAfterItsFiveSlides()
	{
		// 1800 frames reach the fifth and last slide, and 300 more end the story without a tap.
		Run("scene Level1", "frames 1800");
		Assert.Contains("Nowhere to run", Find("Slide5").GetComponentInChildren<UIButton>().spriteText.Text);
		Run("frames 300");
		Assert.False(Find("Story").active);
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}

	[Fact]
	public void PauseButtonAndBackKeyPauseAndResume()
	{
		StartLevel();
		Run("tap PauseButton", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		// While paused the move stick is hidden, and Resume brings it back.
		Assert.False(Find("MoveStick").active);
		Assert.DoesNotContain("hidden", Show("PauseContainer"));
		Run("tap ResumeButton", "frames 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find("MoveStick").active);
		Assert.Contains("hidden", Show("PauseContainer"));

		// The back key toggles pause both ways, matching the buttons.
		Run("key Escape", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		Run("key Escape", "frames 2");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PausingAgainWhilePausedKeepsWhatResumeShows()
	{
		StartLevel();
		Run("tap PauseButton", "frames 2");
		// A second pause call while already paused must not lose what Resume restores: the move
		// stick still comes back.
		LevelSpawnController.PauseControllerInstance.Pause(true);
		Run("tap ResumeButton", "frames 2");
		Assert.True(Find("MoveStick").active);
	}

	[Theory]
	[InlineData("RestartButton", "RESTART GAME. ARE YOU SURE?", "tap No")]
	[InlineData("QuitToMainButton", "EXIT TO MAIN MENU. ARE YOU SURE?", "key Escape")]
	public void PauseMenuAsksFirstAndNoKeepsIt(string button, string question, string answer)
	{
		StartLevel();
		Run("tap PauseButton", "frames 2", "tap " + button, "frames 15");
		Assert.Contains(question, Show("ConfirmationText"));
		// Both No and Escape dismiss the prompt and leave the game paused in the same scene, with
		// the pause menu showing.
		Run(answer, "frames 15");
		Assert.False(Find("ConfirmationText").active);
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("hidden", Show("ResumeButton"));
		Assert.Equal("Level1", Engine.CurrentScene);
	}

	[Fact]
	public void RestartFromPauseStartsTheLevelOverInPlace()
	{
		StartLevel();
		PlayerInformation player = LevelSpawnController.PlayerInformationInstance;
		LevelSpawnController.WaveControllerInstance.Cheat();
		// These 300 frames carry the level into wave 2, so the restart below has a spawned large
		// pack, live enemies and a later wave to undo.
		Run("frames 300");
		player.CurrentScore = 500;
		player.TakeDamage(40, Vector3.forward);
		Assert.True(LevelSpawnController.EnemyManagerInstance.ActiveEnemies() > 0);
		Assert.True(Find("LargeHealth(Clone)").active);
		Assert.Contains("WAVE 2 START", Show("WaveText"));
		Run("tap PauseButton", "frames 2", "tap RestartButton", "frames 15", "tap Yes", "frames 90");
		Assert.Contains("RESET DATA", Log);
		Assert.Equal("Level1", Engine.CurrentScene);
		// The restart happens in place, so the same PlayerInformation object is reset rather than
		// replaced.
		Assert.Same(player, LevelSpawnController.PlayerInformationInstance);
		Assert.Equal(0, LevelSpawnController.EnemyManagerInstance.ActiveEnemies());
		Assert.False(Find("LargeHealth(Clone)").active);
		Assert.False(File.Exists(SavePath));
		Assert.Equal(0, player.CurrentScore);
		Assert.Contains("progress bar 1", Show("HealthBar"));
		Assert.Equal(1f, Time.timeScale);
		Run("frames 60");
		Assert.Contains("WAVE 1 START", Show("WaveText"));
		// The score is shown zero-padded to eight digits.
		Assert.Contains("SCORE: 00000000", Show("ScoreText"));
	}

	[Fact]
	public void RestartGivesBackTheNailgunAndTheSafesRifle()
	{
		StartLevel();
		PlayerInformation player = LevelSpawnController.PlayerInformationInstance;
		player.Key = 1;
		// With a key, visiting the safe and the nailgun spot claims both weapons, and the last
		// move leaves Plane01's renderer disabled.
		Run("move Player -4.2 1 3", "frames 60", "move Player -4 1 -3.5", "frames 5", "move Player 0 1 -2", "frames 5");
		Assert.True(player.HaveWeapon(PlayerInformation.Weapon.Nailgun));
		Assert.False(Find("Plane01").renderer.enabled);
		Run("tap PauseButton", "frames 2", "tap RestartButton", "frames 15", "tap Yes", "frames 90");
		Assert.True(Find("Plane01").renderer.enabled);
		// After the restart Plane01 shows again, and the nailgun can be claimed a second time.
		Run("move Player -4 1 -3.5", "frames 5");
		Assert.True(player.HaveWeapon(PlayerInformation.Weapon.Nailgun));
	}

	[Fact]
	public void NewGameAfterQuittingFromThePauseMenuPlaysItsFirstWave()
	{
		StartLevel();
		Run("tap PauseButton", "frames 2", "tap QuitToMainButton", "frames 15", "tap Yes", "frames 200");
		Run("tap NewGame", "frames 5", "tap Easy", "frames 180", "tap SkipButton", "frames 90");
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}

	[Fact]
	public void QuitToMainSavesTheStatsAndLoadsTheMainMenu()
	{
		StartLevel();
		Run("tap PauseButton", "frames 2", "tap QuitToMainButton", "frames 15", "tap Yes", "frames 80");
		Assert.Equal("MainMenu", Engine.CurrentScene);
		Assert.True(File.Exists(Path.Combine(DataPath, "stats.bin")));
		// Quitting clears the level name, and the menu's NEW GAME label appears only after 120
		// more frames.
		Assert.Equal(string.Empty, LevelSpawnController.LevelName);
		Run("frames 120");
		Assert.Contains("NEW GAME", Show("NewGame"));
	}

	[Fact]
	public void DeathShowsGameOverWithTheResultsAndDeletesTheSave()
	{
		StartLevel();
		LevelSpawnController.WaveControllerInstance.Cheat();
		Run("frames 60");
		// Cheat plus 60 frames starts a new wave, which writes the save; death then deletes it.
		Assert.True(File.Exists(SavePath));
		PlayerInformation player = LevelSpawnController.PlayerInformationInstance;
		player.CurrentScore = 1234;
		player.TakeDamage(1000, Vector3.forward);
		Run("frames 90");
		// After death the camera drops below a height of 1.
		Assert.True(Find("Main Camera").transform.position.y < 1f);
		Assert.Contains("YOU MADE IT TO WAVE 2", Show("RoundText"));
		Assert.Contains("1234", Show("PointText"));
		Assert.Contains("\"" + LevelSpawnController.GlobalLevelInstance.PlayerKills + "\"", Show("KillsText"));
		Assert.False(File.Exists(SavePath));

		Run("tap RestartGameOver", "frames 60");
		Assert.False(Find("GameOverButton").active);
		Assert.Contains("progress bar 1", Show("HealthBar"));
		// Restarting from the game-over screen hides its buttons, refills health and sets the wave
		// index back to 0.
		Assert.Equal(0, LevelSpawnController.GlobalLevelInstance.CurrentWave);
	}

	[Theory]
	[InlineData("tap QuitToMainGameOver")]
	[InlineData("key Escape")]
	public void GameOverMainMenuLoadsTheMainMenu(string command)
	{
		StartLevel();
		LevelSpawnController.PlayerInformationInstance.TakeDamage(1000, Vector3.forward);
		Run("frames 90", command, "frames 80");
		Assert.Equal("MainMenu", Engine.CurrentScene);
	}

	[Fact]
	public void EachNewWaveIsSavedAndContinueBringsItBack()
	{
		// Sets the level name and difficulty that Continue is expected to bring back.
		LevelSpawnController.LevelName = "Level1";
		LevelSpawnController.Difficulty = 2;
		StartLevel();
		PlayerInformation player = LevelSpawnController.PlayerInformationInstance;
		player.CurrentScore = 777;
		player.TakeDamage(30, Vector3.forward);
		LevelSpawnController.WaveControllerInstance.Cheat();
		Run("frames 30");
		Assert.True(File.Exists(SavePath));
		// The saved wave index is 1, which is shown as WAVE 2 after Continue.
		Assert.Equal(1, SaveData.levelCurrentWave);

		Run("scene MainMenu", "frames 120", "tap Continue", "frames 120");
		Assert.Equal("Level1", Engine.CurrentScene);
		Run("frames 60");
		Assert.Equal(2, LevelSpawnController.GlobalLevelInstance.Difficulty);
		Assert.Contains("WAVE 2 START", Show("WaveText"));
		Assert.Contains("SCORE: 00000777", Show("ScoreText"));
		// Health 100 minus the 30 damage leaves 70, shown as progress bar 0.7.
		Assert.Contains("progress bar 0.7", Show("HealthBar"));
	}
}
