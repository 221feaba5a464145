/*
 * Checks the options pages in the main menu and in a level, how the thumbstick values they edit
 * are saved to options.bin, and how a hand-written options file is read back or rejected. The
 * loaded options live in the static LevelSpawnController.OptionsInstance, and tests set it to null
 * so the next scene reads them from disk again. WriteOptions writes the file field by field with
 * BinaryWriter, so its order has to match the order the loader reads.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	private static readonly string OptionsPath = Path.Combine(DataPath, "options.bin");

	private static Options.Controls.Thumbstick[] Thumbsticks
	{
		get { return LevelSpawnController.OptionsInstance.controls.thumbsticks; }
	}

	/// <summary>
	/// An options file: its version, the controls' version, the thumbsticks' version, then the general part
	/// </summary>
	private static void WriteOptions(int version, int controlsVersion, int thumbstickVersion, bool general)
	{
		using(BinaryWriter writer = new BinaryWriter(File.Create(OptionsPath)))
		{
			writer.Write(version);
			writer.Write(controlsVersion);
			writer.Write(0);
			for(int stick = 0; stick < 2; stick++)
			{
				writer.Write(thumbstickVersion);
				// The 2 and 4 written before each loop equal the number of entries that loop then
				// writes; every value is 0.5, so any loaded stick value reads 0.5.
				writer.Write(2);
				for(int stearing = 0; stearing < 2; stearing++)
				{
					writer.Write(4);
					for(int i = 0; i < 4; i++)
					{
						writer.Write(0.5f);
					}
				}
			}
			if(general)
			{
				// With general false the file ends after the sticks, which version 1 accepts and
				// version 2 rejects.
				writer.Write(1);
				writer.Write(false);
				writer.Write(false);
			}
		}
	}

	[Fact]
	public void SlidersShowTheThumbsticksAndBackSavesThem()
	{
		Run("scene MainMenu", "frames 120", "tap Options", "frames 2", "tap TouchControls", "frames 2");
		Assert.Contains("slider 0.1", Show("RightSpeedX"));
		// The drags print nothing, and nothing is written to disk until Back is pressed.
		Assert.Equal("", Run("drag RightSpeedX 50 0", "tap LeftStick", "drag LeftDeadZone 100 0"));
		Assert.False(File.Exists(OptionsPath));
		Run("tap OptionsBack", "frames 2");
		Assert.True(File.Exists(OptionsPath));
		Assert.True(Find("TouchControls").active);
		// The right stick's value, shown as slider 0.1 before the drag, reads 0.35 after it.
		Assert.Equal(0.35f, Thumbsticks[1].GetData(0, 1), 3);

		// Clearing the static makes the next scene load the options from the saved file, so both
		// edited values must survive.
		LevelSpawnController.OptionsInstance = null;
		Run("scene MainMenu");
		Assert.Equal(0.35f, Thumbsticks[1].GetData(0, 1), 3);
		Assert.Equal(0.5f, Thumbsticks[0].GetData(0, 3), 3);
	}

	[Fact]
	public void ResetRestoresTheDefaults()
	{
		Run("scene MainMenu", "frames 120", "tap Options", "frames 2", "tap XperiaControls", "frames 2");
		Assert.Contains("slider 0.496", Show("XperiaSpeedX"));
		Run("drag XperiaSpeedX 60 0", "tap OptionsBack", "tap XperiaControls", "frames 2");
		// From the default 0.496, the drag gives 0.796; Reset brings both the slider and the
		// stored value back to 0.496.
		Assert.Contains("slider 0.796", Show("XperiaSpeedX"));
		Run("tap XperiaReset", "frames 2");
		Assert.Contains("slider 0.496", Show("XperiaSpeedX"));
		Assert.Equal(0.496f, Thumbsticks[1].GetData(1, 1), 3);
	}

	[Theory]
	[InlineData("tap OptionsBack")]
	[InlineData("key Escape")]
	public void BackFromTheTopPageReturnsToTheMainMenu(string back)
	{
		Run("scene MainMenu", "frames 120", "tap Options", "frames 2", "tap TouchControls", "frames 2");
		Run(back, "frames 2");
		Assert.True(Find("TouchControls").active);
		Assert.False(Find("LeftStick").active);
		// The first Back only leaves the sticks page; the second returns to the main menu.
		Run(back, "frames 2");
		Assert.False(Find("TouchControls").active);
		Assert.Contains("NEW GAME", Show("NewGame"));
	}

	[Fact]
	public void SavedOptionsSteerTheLevelsSticks()
	{
		Run("scene MainMenu", "frames 120", "tap Options", "frames 2", "tap TouchControls", "frames 2");
		Run("tap LeftStick", "drag LeftDeadZone 80 0", "drag LeftDistance -100 0", "tap OptionsBack");
		LevelSpawnController.OptionsInstance = null;
		StartLevel();
		EZJoystick move = Find("MoveStick").GetComponent<EZJoystick>();
		// The edited dead zone and distance reach the level's move stick as 0.2 and 3.
		Assert.Equal(0.2f, move.DeadZone, 3);
		Assert.Equal(3f, move.distanceAllowed, 3);
	}

	[Theory]
	[InlineData(1, false, true)]
	[InlineData(2, true, false)]
	public void LoadReadsBothVersions(int version, bool general, bool showIntro)
	{
		// Version 1 without the general part loads with the intro still shown; version 2 reads the
		// written false and switches it off. In both cases the file is kept.
		WriteOptions(version, 1, 1, general);
		Run("scene MainMenu");
		Assert.Equal(0.5f, Thumbsticks[1].GetData(1, 2), 3);
		Assert.Equal(showIntro, LevelSpawnController.OptionsInstance.general.ShowIntro);
		Assert.True(File.Exists(OptionsPath));
	}

	[Theory]
	[InlineData(3, 1, 1, true, 0.197f)]
	[InlineData(2, 2, 1, true, 0.197f)]
	[InlineData(2, 1, 2, true, 0.197f)]
	[InlineData(2, 1, 1, false, 0.5f)]
	public void AFileThatDoesNotLoadIsDeletedAndTheDefaultsStay(int version, int controlsVersion, int thumbstickVersion, bool general, float speedY)
	{
		WriteOptions(version, controlsVersion, thumbstickVersion, general);
		Run("scene MainMenu");
		Assert.False(File.Exists(OptionsPath));
		Assert.Equal(speedY, Thumbsticks[1].GetData(1, 2), 3);
		Assert.True(LevelSpawnController.OptionsInstance.general.ShowIntro);
	}

	[Fact]
	public void IntroSwitchedOffSkipsTheStoryOnANewGame()
	{
		WriteOptions(2, 1, 1, true);
		// The file from WriteOptions(2, 1, 1, true) turns the intro off, so the new game goes
		// straight to the first wave.
		Run("scene MainMenu", "frames 120", "tap NewGame", "frames 30", "tap Easy", "frames 120");
		Assert.Equal("Level1", Engine.CurrentScene);
		Run("frames 60");
		Assert.False(Find("Story").active);
		Assert.Contains("WAVE 1 START", Show("WaveText"));
	}

	[Theory]
	[InlineData("tap OptionsBack")]
	[InlineData("key Escape")]
	public void InGameOptionsWorkAndCloseFromTheirTopPage(string back)
	{
		StartLevel();
		EZOptionsInGame options = LevelSpawnController.GlobalLevelInstance.OptionsInGame;
		// The in-game options start hidden until Hide(false) shows them.
		Assert.False(Find("OptionsBack").active);
		options.Hide(false);
		Run("tap XperiaControls", "frames 2", "drag XperiaDeadZone 20 0");
		Run(back, "frames 2");
		Assert.True(Find("XperiaControls").active);
		// The first Back returns to the top page and saves the edited dead zone of 0.204; the
		// second closes the in-game options entirely.
		Assert.Equal(0.204f, Thumbsticks[1].GetData(1, 3), 3);
		Assert.True(File.Exists(OptionsPath));
		Run(back, "frames 2");
		Assert.False(Find("XperiaControls").active);
		Assert.False(Find("OptionsBack").active);
	}
}
