/*
 * Walks the main menu's sub-screens, the new-game and continue paths, the credits roller, the
 * dashboard button and the exit prompt, using the same scripted commands as the level tests. Tests
 * that need a save build one through SaveData's static fields before the menu scene opens, so the
 * menu finds it when it starts. The other tests start with no save, because the base constructor
 * unloads it and empties the data folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// The main menu past its start screen's wait (2 s counted in fixed steps a frame)
	/// </summary>
	private void OpenMainMenu()
	{
		Run("scene MainMenu", "frames 110");
	}
	
	/// <summary>
	/// A save as the level writes it at a new wave: Level2 on Hard, the Rifle drawn
	/// </summary>
	private static void MakeSave()
	{
		// Init comes before the fields are filled; Save must succeed, or the tests that depend on
		// Continue would run without a file.
		SaveData.Init();
		SaveData.claimedWeapons = 3;
		SaveData.playerHealth = 55;
		SaveData.playerScore = 1234;
		SaveData.playerKey = 0;
		SaveData.playerCurrentWeapon = 1;
		SaveData.playerPreviousWeapon = 0;
		SaveData.playerTotalAmmos = new int[] { 40, 90, 0 };
		SaveData.difficulty = 2;
		SaveData.levelID = 1;
		SaveData.levelName = "Level2";
		SaveData.levelCurrentWave = 1;
		Assert.True(SaveData.Save());
	}
	
	private static float RollerY()
	{
		return Find("CreditsRoller").transform.position.y;
	}
	
	[Theory]
	[InlineData("Options", "tap OptionsBack", "OptionsBack")]
	[InlineData("HowToPlay", "tap HowToPlayBack", "HowToPlayBack")]
	[InlineData("HowToPlay", "key Escape", "HowToPlayBack")]
	[InlineData("Credits", "tap CreditsBack", "CreditsBack")]
	[InlineData("Credits", "key Escape", "CreditsBack")]
	[InlineData("NewGame", "tap DifficultyBack", "DifficultyBack")]
	[InlineData("NewGame", "key Escape", "DifficultyBack")]
	public void EachButtonOpensItsScreenAndBackReturns(string button, string back, string screenButton)
	{
		OpenMainMenu();
		Run("tap " + button, "frames 3");
		Assert.True(Find(screenButton).active);
		// NewGame stands for the top menu: it is hidden while any sub-screen is open and shown
		// again after Back.
		Assert.False(Find("NewGame").active);
		
		Run(back, "frames 3");
		Assert.False(Find(screenButton).active);
		Assert.True(Find("NewGame").active);
	}
	
	[Theory]
	[InlineData("Easy", 0)]
	[InlineData("Hard", 2)]
	public void NewGameWithoutSaveChoosesTheDifficultyThenLoadsLevel1(string choice, int difficulty)
	{
		OpenMainMenu();
		// Without a save the Continue button stays hidden.
		Assert.False(Find("Continue").active);
		Run("tap NewGame", "frames 3", "tap " + choice, "frames 50");
		// Fifty frames after the choice, the menu is still up with its Loading screen; Level1
		// appears only after the next 60 frames.
		Assert.Equal("MainMenu", Engine.CurrentScene);
		Assert.True(Find("Loading").active);
		
		Run("frames 60");
		Assert.Equal("Level1", Engine.CurrentScene);
		Assert.Equal(difficulty, LevelSpawnController.GlobalLevelInstance.Difficulty);
	}
	
	[Fact]
	public void NewGameWithSaveAsksFirstNoKeepsItYesDeletesIt()
	{
		MakeSave();
		OpenMainMenu();
		Run("tap NewGame", "frames 20");
		Assert.Contains("ARE YOU SURE?", Show("ConfirmationText"));
		
		Run("tap No", "frames 20");
		Assert.True(File.Exists(Path.Combine(DataPath, "saveData.bin")));
		// No keeps the save file and returns to the menu without showing the difficulty choice.
		Assert.True(Find("Continue").active);
		Assert.False(Find("Easy").active);
		
		Run("tap NewGame", "frames 20", "tap Yes", "frames 20");
		Assert.False(File.Exists(Path.Combine(DataPath, "saveData.bin")));
		// Yes deletes the save, logs CLEAR SESSION, shows the difficulty choice and sets the level
		// name to Level1.
		Assert.Contains("CLEAR SESSION", Log);
		Assert.True(Find("Easy").active);
		Assert.Equal("Level1", LevelSpawnController.LevelName);
	}
	
	[Fact]
	public void ContinueLoadsTheSavedLevelDifficultyAndPlayer()
	{
		MakeSave();
		OpenMainMenu();
		Run("tap Continue", "frames 110");
		Assert.Equal("Level2", Engine.CurrentScene);
		Assert.Equal(2, LevelSpawnController.GlobalLevelInstance.Difficulty);
		Assert.Contains("SCORE: 00001234", Show("ScoreText"));
		// The saved health of 55 shows as progress bar 0.55, and the score of 1234 is zero-padded
		// to eight digits.
		Assert.Contains("progress bar 0.55", Show("HealthBar"));
		Assert.Contains("8/82", Show("ReloadText"));
	}
	
	[Fact]
	public void CreditsRollerScrollsUpWrapsAndFollowsADrag()
	{
		OpenMainMenu();
		Run("tap Credits", "frames 3");
		float start = RollerY();
		Run("frames 30");
		// The roller climbs 4 units per fixed step, so 30 frames add 30 * 4 * fixedDeltaTime.
		Assert.Equal(start + 30 * 4f * Time.fixedDeltaTime, RollerY(), 2);
		
		Run("frames 650");
		// By 680 frames it is above 50, and within 20 more it has wrapped back below 5.
		Assert.True(RollerY() > 50f);
		Run("frames 20");
		Assert.True(RollerY() < 5f);
		
		// Held 20 pixels below where it was pressed, the roller moves 20 a frame until released
		float before = RollerY();
		Run("drag CreditsRoller 0 -20", "frames 2");
		Assert.Equal(before + 40f, RollerY(), 2);
		Run("release CreditsRoller", "frames 1");
		// After release the normal climb of one step's 4 * fixedDeltaTime resumes on top of the
		// dragged position.
		Assert.Equal(before + 40f + 4f * Time.fixedDeltaTime, RollerY(), 2);
	}
	
	[Fact]
	public void OpenFeintButtonOpensTheDashboard()
	{
		OpenMainMenu();
		Run("tap OpenFeintButton", "frames 1");
		Assert.Contains(Log, line => line.StartsWith("OpenFeint: dashboard opened"));
	}
	
	[Theory]
	[InlineData("Yes", true)]
	[InlineData("No", false)]
	public void BackKeyAsksToExitAndYesQuits(string answer, bool quits)
	{
		OpenMainMenu();
		Run("key Escape", "frames 20");
		Assert.Contains("EXIT GAME. ARE YOU SURE?", Show("ConfirmationText"));
		
		Run("tap " + answer, "frames 20");
		// Only Yes requests a quit; both answers close the prompt.
		Assert.Equal(quits, Engine.QuitRequested);
		Assert.False(Find("ConfirmationText").active);
	}
}
