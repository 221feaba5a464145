/*
 * Loads the menus and levels by scene name and checks what each shows at first: the level HUD, the
 * main menu's splash before its buttons, the story shown until the intro has been seen, and how an
 * unknown scene name is handled. The main menu test also checks that the Options and
 * ChallengeTracker instances survive loading Level1.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Theory]
	[InlineData("Level1")]
	[InlineData("Level2")]
	public void LevelStartsWithItsHud(string level)
	{
		// Marks the intro as seen so the level goes straight to its waves.
		LevelGlobalSettings.SeenIntro = true;
		Run("scene " + level, "frames 60");
		Assert.Contains("SCORE: 00000000", Show("ScoreText"));
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}
	
	[Fact]
	public void MainMenuShowsItsSplashThenItsButtonsAndKeepsTheSingletonsForTheLevel()
	{
		Run("scene MainMenu", "frames 10");
		Assert.Contains("LOADING", Show("Loading"));
		Assert.False(Find("NewGame").active);
		
		Run("frames 100");
		Assert.Contains("NEW GAME", Show("NewGame"));
		Assert.True(Find("Credits").active);
		Assert.False(Find("Loading").active);
		
		Options options = LevelSpawnController.OptionsInstance;
		ChallengeTracker tracker = LevelSpawnController.ChallengeTrackerInstance;
		Assert.NotNull(options);
		Run("scene Level1", "frames 1");
		// The same instances, not new ones, are found after the level loads.
		Assert.Same(options, LevelSpawnController.OptionsInstance);
		Assert.Same(tracker, LevelSpawnController.ChallengeTrackerInstance);
	}
	
	[Fact]
	public void LevelShowsTheStoryWhenTheIntroWasNotSeenThenStartsTheWaves()
	{
		Run("scene Level1", "frames 60");
		Assert.True(Find("SkipButton").active);
		// While the story runs, the player object stays inactive and no wave has started.
		Assert.False(LevelSpawnController.PlayerInformationInstance.gameObject.active);
		Assert.DoesNotContain("WAVE 1 START", Show("WaveText"));
		
		Run("tap SkipButton", "frames 150");
		// Skipping records that the intro was seen.
		Assert.True(LevelGlobalSettings.SeenIntro);
		Assert.True(LevelSpawnController.PlayerInformationInstance.gameObject.active);
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}
	
	[Fact]
	public void UnknownSceneIsLoggedAndTheCurrentSceneKept()
	{
		Run("scene MainMenu", "scene Nowhere", "frames 1");
		Assert.Contains("Level 'Nowhere' is not registered", Log);
		// The unknown name is only logged; the main menu stays loaded.
		Assert.Equal("MainMenu", Engine.CurrentScene);
		Assert.NotNull(Find("Main"));
	}
}
