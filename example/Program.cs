// The host's part: what the engine and its scenes would do. It registers the scenes, loads the
// first one, runs frames and hands the person's commands (one a line on standard input) to the game.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The first argument, or "save" when none is given, becomes the data folder before the
		// first scene loads.
		Start(args.Length > 0 ? args[0] : "save");
		Application.LoadLevel("MainMenu");
		
		string line;
		// Reading stops at end of input, or once the engine asks to quit; the quit flag is checked
		// before each read, so no further line is consumed after a quit.
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Run(line, Console.Out);
		}
		return 0;
	}
	
	/// <summary>
	/// A fresh engine with the scenes registered and the data folder set
	/// </summary>
	public static void Start(string dataPath)
	{
		Engine.Reset();
		Directory.CreateDirectory(dataPath);
		Engine.DataPath = dataPath;
		Engine.ScriptOrder["LevelSpawnController"] = -100;
		MenuScenes.Register();
		LevelScenes.Register();
	}
	
	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
		{
			return;
		}
		
		// Rest is the trimmed line after the first word, keeping inner spaces: "scene  Level 1"
		// trims to "scene  Level 1", Substring(5) gives "  Level 1", trimmed to "Level 1".
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : string.Empty;
		switch(words[0])
		{
			case "scene":
				Application.LoadLevel(rest);
				break;
			case "frames":
				Engine.RunFrames(int.Parse(rest));
				break;
			case "list":
				foreach(GameObject go in Engine.SceneObjects())
				{
					// Inactive objects, and objects Describe returns null for, are left out of the
					// list.
					string state = go.active ? EZInput.Describe(go) : null;
					if(state != null)
					{
						output.WriteLine(go.name + ": " + state);
					}
				}
				foreach(string shown in Engine.GuiShown)
				{
					output.WriteLine("GUI: " + shown);
				}
				break;
			case "tap":
				Report(EZInput.Tap(Find(rest)), line, output);
				break;
			case "press":
				Report(EZInput.Press(Find(rest)), line, output);
				break;
			case "release":
				Report(EZInput.Release(Find(rest)), line, output);
				break;
			case "drag":
				// Here the name is a single word followed by two numbers, unlike tap, press and
				// release, which take the whole rest as the name.
				Report(EZInput.Drag(Find(words[1]), Number(words[2]), Number(words[3])), line, output);
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				break;
			case "gui":
				Engine.ClickGui(rest);
				break;
			case "type":
				// "type 2 hello world" gives rest "2 hello world"; dropping the index and trimming
				// leaves "hello world" for field 2.
				Engine.TypeGui(int.Parse(words[1]), rest.Substring(words[1].Length).Trim());
				break;
			case "move":
				GameObject moved = Find(words[1]);
				if(moved == null)
				{
					output.WriteLine(words[1] + ": not found");
				}
				else
				{
					moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				}
				break;
			case "show":
				GameObject shownObject = Find(rest);
				if(shownObject == null)
				{
					output.WriteLine(rest + ": not found");
				}
				else
				{
					output.WriteLine(rest + ": " + (shownObject.active ? "active" : "inactive") + " at " + shownObject.transform.position + " " + EZInput.Describe(shownObject));
				}
				break;
			case "seed":
				UnityEngine.Random.seed = int.Parse(rest);
				break;
			case "device":
				Engine.DeviceModel = rest;
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
		}
	}
	
	/// <summary>
	/// The scene's object of that name, an active one first
	/// </summary>
	public static GameObject Find(string name)
	{
		GameObject found = null;
		foreach(GameObject go in Engine.SceneObjects())
		{
			// A later match replaces the kept one only when it is active and the kept one is not,
			// so of two active objects the first wins.
			if(go.name == name && (found == null || (go.active && !found.active)))
			{
				found = go;
			}
		}
		return found;
	}
	
	private static float Number(string text)
	{
		// Invariant culture, so "1.5" parses the same on any locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
	
	private static void Report(bool reached, string line, TextWriter output)
	{
		// Only failures are printed, with the whole command line echoed.
		if(!reached)
		{
			output.WriteLine("no control reached: " + line);
		}
	}
}
