// The menu scenes, built in code with the objects, components and inspector values their scripts use:
// MainMenu (the EZ GUI main menu), StartMenu (the old OnGUI menu) and OpenFeint (the two test menus).
using System;
using UnityEngine;
using static SceneKit;

public static class MenuScenes
{
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("StartMenu", BuildStartMenu);
		Engine.RegisterScene("OpenFeint", BuildOpenFeint);
	}
	
	public static void BuildMainMenu()
	{
		Object<LevelSpawnController>("LevelSpawnController", null);
		// OpenFeint_Wrapper hands on to the kept Android wrapper, whose Start logs in
		Object<OpenFeint_Android_Wrapper>("OpenFeintAndroid", null);
		
		EZMainMenuController controller = Object<EZMainMenuController>("MainMenuController", null);
		controller.MainMenuMusic = Audio("MainMenuMusic", controller.transform);
		// In the order of EZMainMenuController.MainMenuState
		controller.panels = new UIPanel[] { Main(), StartGame(), OptionsMenu(), HowToPlayMenu(), CreditsMenu(), DifficultyMenu() };
	}
	
	private static UIPanel Main()
	{
		UIPanel panel = Panel("Main", null);
		EZMainMenu menu = panel.gameObject.AddComponent<EZMainMenu>();
		Transform t = panel.transform;
		menu.buttons = new UIButton[]
		{
			Button("Continue", "CONTINUE", t),
			Button("NewGame", "NEW GAME", t),
			Button("Options", "OPTIONS", t),
			Button("HowToPlay", "HOW TO PLAY", t),
			Button("Credits", "CREDITS", t),
			Button("OpenFeintButton", "OPENFEINT", t)
		};
		menu.version = Text("Version", string.Empty, t);
		menu.ConfirmationWindow = ConfirmationWindow();
		menu.PlacementContainers = None();
		return panel;
	}
	
	/// <summary>
	/// The prefab EZMainMenu instantiates: its answers are Yes (0) and No (1)
	/// </summary>
	public static GameObject ConfirmationWindow()
	{
		GameObject window = Engine.CreatePrefab("ConfirmationWindow");
		EZConfirmationWindow confirmation = window.AddComponent<EZConfirmationWindow>();
		confirmation.background = Button("ConfirmationBackground", null, window.transform);
		confirmation.text = Text("ConfirmationText", string.Empty, window.transform);
		confirmation.buttons = new UIButton[] { Button("Yes", "YES", window.transform), Button("No", "NO", window.transform) };
		return window;
	}
	
	private static UIPanel StartGame()
	{
		UIPanel panel = Panel("StartGame", null);
		panel.gameObject.AddComponent<EZStartGame>().LoadingBtn = Button("Loading", "LOADING", panel.transform);
		return panel;
	}
	
	private static UIPanel OptionsMenu()
	{
		UIPanel panel = Panel("OptionsMenu", null);
		EZOptions options = panel.gameObject.AddComponent<EZOptions>();
		options.backButton = Button("OptionsBack", "BACK", panel.transform);
		options.background = Sprite("OptionsBackground", panel.transform);
		options.PlacementContainers = None();
		options.PageNode = OptionsPages(panel.transform);
		return panel;
	}
	
	/// <summary>
	/// The options' page tree; EZOptionsInGame's can be built the same way
	/// </summary>
	public static EZOptionsPage OptionsPages(Transform parent)
	{
		EZOptionsPage top = Object<EZOptionsPage>("OptionsTop", parent);
		return top;
	}
	
	private static UIPanel HowToPlayMenu()
	{
		UIPanel panel = Panel("HowToPlayMenu", null);
		EZHowToPlay howToPlay = panel.gameObject.AddComponent<EZHowToPlay>();
		howToPlay.backButton = Button("HowToPlayBack", "BACK", panel.transform);
		howToPlay.background = Sprite("HowToPlayBackground", panel.transform);
		howToPlay.androidBackground = Sprite("HowToPlayAndroid", panel.transform);
		howToPlay.PlacementContainers = None();
		return panel;
	}
	
	private static UIPanel CreditsMenu()
	{
		UIPanel panel = Panel("CreditsMenu", null);
		EZCreditsMenu credits = panel.gameObject.AddComponent<EZCreditsMenu>();
		credits.creditsPanel = panel;
		credits.backButton = Button("CreditsBack", "BACK", panel.transform);
		UIButton roller = Button("CreditsRoller", null, panel.transform);
		credits.creditsRoller = roller.transform;
		// The roller's own input goes to the menu's grab handler, as the scene wires it
		roller.AddInputDelegate((EZInputDelegate)Delegate.CreateDelegate(typeof(EZInputDelegate), credits, "CreditsGrab"));
		credits.PlacementContainers = None();
		return panel;
	}
	
	private static UIPanel DifficultyMenu()
	{
		UIPanel panel = Panel("DifficultyMenu", null);
		EZDifficultyMenu difficulty = panel.gameObject.AddComponent<EZDifficultyMenu>();
		Transform t = panel.transform;
		difficulty.DifficultyButtons = new UIButton[] { Button("Easy", "EASY", t), Button("Normal", "NORMAL", t), Button("Hard", "HARD", t) };
		difficulty.backButton = Button("DifficultyBack", "BACK", t);
		difficulty.PlacementContainers = None();
		return panel;
	}
	
	public static void BuildStartMenu()
	{
		StartMenu menu = Object<StartMenu>("StartMenu", null);
		menu.Background = Picture("Background");
		menu.Play = Picture("Play");
		menu.Credits = Picture("Credits");
		menu.Quit = Picture("Quit");
	}
	
	/// <summary>
	/// A blank texture; its name is what GUI.Button shows for it
	/// </summary>
	private static Texture Picture(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
	
	public static void BuildOpenFeint()
	{
		// Two objects: a second Android wrapper destroys its own object when one is kept already
		Object<OpenFeint_Android_Wrapper>("OpenFeintAndroid", null);
		Object<OpenFeint_iOS_Wrapper>("OpenFeintiOS", null);
	}
}
