// The menu scenes, built in code with the objects, components and inspector values their scripts use:
// MainMenu (the EZ GUI main menu), StartMenu (the old OnGUI menu) and OpenFeint (the two test menus).
using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds three scenes. MainMenu's panels each come from one builder and are handed to
/// EZMainMenuController in its state order. ConfirmationWindow and OptionsPages are public because
/// LevelScenes.Screens builds the same parts for the level.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		// Each scene name maps to its own builder.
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
		controller.panels = new UIPanel[] { MainPanel(), StartGame(), OptionsMenu(), HowToPlayMenu(), CreditsMenu(), DifficultyMenu() };
	}
	
	private static UIPanel MainPanel()
	{
		// The main panel gets six buttons in this order, a version text and its own confirmation
		// window prefab.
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
		// Each call creates a new prefab named ConfirmationWindow, with its own component,
		// background, text and two buttons.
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
		// The options page tree hangs under this panel.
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
		// The top page has two buttons and two child pages in the same order in PageButtons and
		// Pages: touch first, Xperia second.
		EZOptionsPage top = Page("OptionsTop", parent);
		top.PageButtons = new UIButton[] { Button("TouchControls", "TOUCH CONTROLS", top.transform), Button("XperiaControls", "XPERIA PLAY CONTROLS", top.transform) };
		
		EZOptionsPage touchPage = Page("TouchPage", top.transform);
		EZFirstController touch = Controller<EZFirstController>("TouchController", touchPage);
		// Thumbstick 0 (move): distance, dead zone; thumbstick 1 (aim): distance, speed x, speed y, dead zone
		touch.LeftSliders = new UISlider[] { Slider("LeftDistance", touch.transform), Slider("LeftDeadZone", touch.transform) };
		touch.LeftTexts = new SpriteText[] { Text("LeftDistanceLabel", "DISTANCE", touch.transform), Text("LeftDeadZoneLabel", "DEAD ZONE", touch.transform) };
		touch.RightSliders = new UISlider[] { Slider("RightDistance", touch.transform), Slider("RightSpeedX", touch.transform), Slider("RightSpeedY", touch.transform), Slider("RightDeadZone", touch.transform) };
		touch.RightTexts = new SpriteText[] { Text("RightDistanceLabel", "DISTANCE", touch.transform), Text("RightSpeedXLabel", "SPEED X", touch.transform), Text("RightSpeedYLabel", "SPEED Y", touch.transform), Text("RightDeadZoneLabel", "DEAD ZONE", touch.transform) };
		touch.LStick = Button("LeftStick", "LEFT STICK", touch.transform);
		touch.RStick = Button("RightStick", "RIGHT STICK", touch.transform);
		touchPage.ResetButton = Button("TouchReset", "RESET", touchPage.transform);
		
		EZOptionsPage xperiaPage = Page("XperiaPage", top.transform);
		EZXperiaController xperia = Controller<EZXperiaController>("XperiaController", xperiaPage);
		// Thumbstick 1 on the Xperia Play's pad: acceleration, speed x, speed y, force dead zone
		xperia.Sliders = new UISlider[] { Slider("XperiaAcceleration", xperia.transform), Slider("XperiaSpeedX", xperia.transform), Slider("XperiaSpeedY", xperia.transform), Slider("XperiaDeadZone", xperia.transform) };
		xperia.Texts = new SpriteText[] { Text("XperiaAccelerationLabel", "ACCELERATION", xperia.transform), Text("XperiaSpeedXLabel", "SPEED X", xperia.transform), Text("XperiaSpeedYLabel", "SPEED Y", xperia.transform), Text("XperiaDeadZoneLabel", "DEAD ZONE", xperia.transform) };
		xperiaPage.ResetButton = Button("XperiaReset", "RESET", xperiaPage.transform);
		
		// This replaces the empty Pages array that Page set.
		top.Pages = new EZOptionsPage[] { touchPage, xperiaPage };
		return top;
	}
	
	private static EZOptionsPage Page(string name, Transform parent)
	{
		// Every page starts with empty button and child-page arrays, so a leaf page has none
		// rather than null.
		EZOptionsPage page = Object<EZOptionsPage>(name, parent);
		page.PageButtons = new UIButton[0];
		page.Pages = new EZOptionsPage[0];
		return page;
	}
	
	/// <summary>
	/// The controls a page edits, on an object with its own panel
	/// </summary>
	private static T Controller<T>(string name, EZOptionsPage page) where T : EZControllerBase
	{
		// The controller gets a UIPanel on its own object and becomes the page's Controller. T
		// must derive from EZControllerBase.
		T controller = Object<T>(name, page.transform);
		controller.gameObject.AddComponent<UIPanel>();
		controller.PlacementContainers = None();
		page.Controller = controller;
		return controller;
	}
	
	private static UIPanel HowToPlayMenu()
	{
		UIPanel panel = Panel("HowToPlayMenu", null);
		EZHowToPlay howToPlay = panel.gameObject.AddComponent<EZHowToPlay>();
		howToPlay.backButton = Button("HowToPlayBack", "BACK", panel.transform);
		howToPlay.background = Sprite("HowToPlayBackground", panel.transform);
		// A second background, separate from the first, goes to androidBackground.
		howToPlay.androidBackground = Sprite("HowToPlayAndroid", panel.transform);
		howToPlay.PlacementContainers = None();
		return panel;
	}
	
	private static UIPanel CreditsMenu()
	{
		UIPanel panel = Panel("CreditsMenu", null);
		EZCreditsMenu credits = panel.gameObject.AddComponent<EZCreditsMenu>();
		// The credits component's panel is the same panel it sits on. Only the roller button's
		// transform is kept.
		credits.creditsPanel = panel;
		credits.backButton = Button("CreditsBack", "BACK", panel.transform);
		UIButton roller = Button("CreditsRoller", null, panel.transform);
		credits.creditsRoller = roller.transform;
		credits.PlacementContainers = None();
		return panel;
	}
	
	private static UIPanel DifficultyMenu()
	{
		UIPanel panel = Panel("DifficultyMenu", null);
		EZDifficultyMenu difficulty = panel.gameObject.AddComponent<EZDifficultyMenu>();
		Transform t = panel.transform;
		// The three difficulty buttons come in the order easy, normal, hard.
		difficulty.DifficultyButtons = new UIButton[] { Button("Easy", "EASY", t), Button("Normal", "NORMAL", t), Button("Hard", "HARD", t) };
		difficulty.backButton = Button("DifficultyBack", "BACK", t);
		difficulty.PlacementContainers = None();
		return panel;
	}
	
	public static void BuildStartMenu()
	{
		// StartMenu takes four textures, one for each of its fields.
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
		// A 1 by 1 texture is enough, since only the name set on it is shown.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
	
	public static void BuildOpenFeint()
	{
		// Two objects: a second Android wrapper destroys its own object when one is kept already
		Object<OpenFeint_Android_Wrapper>("OpenFeintAndroid", null);
		// The iOS wrapper gets an object of its own.
		Object<OpenFeint_iOS_Wrapper>("OpenFeintiOS", null);
	}
}
