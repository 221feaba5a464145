// The base of the tests: a fresh engine with the example's scenes, the game's statics back to a new
// start, one data folder for the whole run (SaveData keeps the first path it is given) emptied first.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	protected readonly List<string> Log = new List<string>();

	protected GameTest()
	{
		if(Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
		Program.Start(DataPath);
		Engine.LogSink = Log.Add;
		OpenFeintService.Reset();
		SaveData.UnloadSave();
		LevelSpawnController.LevelName = string.Empty;
		LevelSpawnController.LevelID = 0;
		LevelSpawnController.Difficulty = 0;
		LevelSpawnController.OptionsInstance = null;
		LevelSpawnController.ChallengeTrackerInstance = null;
		LevelSpawnController.PauseControllerInstance = null;
		LevelSpawnController.AndroidInputManagerInstance = null;
		LevelGlobalSettings.SeenIntro = false;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Runs the example's commands, one a line, and returns what they printed
	/// </summary>
	protected string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach(string command in commands)
		{
			Program.Run(command, output);
		}
		return output.ToString();
	}

	protected static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	protected static string Show(string name)
	{
		return EZInput.Describe(Find(name));
	}

	/// <summary>
	/// The level with the intro seen, run until the first wave has started
	/// </summary>
	protected void StartLevel()
	{
		LevelGlobalSettings.SeenIntro = true;
		Run("scene Level1", "frames 60");
	}
}
