/*
 * Runs the main menu buttons and returns the menu state the controller should switch to. Init
 * loads save data and binds one handler per button in a fixed order: continue, new game, options,
 * how to play, credits, dashboard. It also creates the confirmation window, and each handler
 * ignores input while that window is visible. New game and the back key ask through that window
 * when a save exists. ConfirmationResult then deletes the save before starting a new game or
 * quitting.
 */
using UnityEngine;

public class EZMainMenu : MonoBehaviour 
{
	private const int MaxButtons = 6;
	/// <summary>
	/// Positions matter: Init binds handlers by index, and Hide treats index 0 as Continue.
	/// </summary>
	public UIButton[] buttons = new UIButton[MaxButtons];
	public SpriteText version;
	
	private EZConfirmationWindow confirmationWindow;
	public GameObject ConfirmationWindow;
	
	private EZMainMenuController.MainMenuState current;
	private AndroidInputManager androidInputManager;
	public GameObject[] PlacementContainers;
	/// <summary>
	/// Set when the confirmation came from the back key, so a yes quits instead of starting a new
	/// game.
	/// </summary>
	bool quitGame;
	
	public void Awake()
	{
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		quitGame = false;
		
		for(int i = 0; i < PlacementContainers.Length; ++i)
		{
			PlacementContainers[i].active = false;
		}
		
		for(int i = 0; i < MaxButtons; ++i)
		{
			buttons[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	public void Init()
	{	
		SaveData.Init();
		LevelSpawnController.ChallengeTrackerInstance.Initialize();
		
		buttons[0].AddInputDelegate(ClickContinue);
		buttons[1].AddInputDelegate(ClickNewGame);
		buttons[2].AddInputDelegate(ClickOptions);
		buttons[3].AddInputDelegate(ClickHowToPlay);
		buttons[4].AddInputDelegate(ClickCredits);
		buttons[5].AddInputDelegate(ClickOF);
		
		GameObject go = Instantiate(ConfirmationWindow) as GameObject;
		
		confirmationWindow = go.GetComponent<EZConfirmationWindow>();
		confirmationWindow.Init(ConfirmationResult);
		current = EZMainMenuController.MainMenuState.MainMenu;
		quitGame = false;
	}
	
	public void ConfirmationResult(int result)
	{
		// A result of 0 takes the yes path; any other value cancels and clears the quit request.
		if(result == 0)
		{
			if(SaveData.SaveOK() == true)
			{
				SaveData.UnloadSave();
			}
			
			// Challenge progress restarts on both the new-game and the quit path.
			LevelSpawnController.ChallengeTrackerInstance.Restart();

			if(quitGame)
			{
				Application.Quit();
			}
			else
			{
				LevelSpawnController.LevelName = "Level1";
				LevelSpawnController.LevelID = 0;
				// A new game always starts at Level1 with ID 0 and goes to the difficulty choice
				// first.
				current = EZMainMenuController.MainMenuState.Difficulty;	
			}
		}
		else
		{
			quitGame = false;
		}
	}
	
	private void ClickNewGame(ref POINTER_INFO ptr)
	{		
		if(confirmationWindow.Visible() == true)
		{
			return;
		}
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if(SaveData.SaveOK() == true)
			{
				confirmationWindow.Show("ARE YOU SURE? THIS ACTION WILL \nDELETE PREVIOUSLY SAVED DATA.");
			}
			else
			{
				LevelSpawnController.LevelName = "Level1";
				LevelSpawnController.LevelID = 0;
				current = EZMainMenuController.MainMenuState.Difficulty;
			}
			// Set on every new-game tap, whether or not the window was shown; SeenIntro is the
			// inverse of the ShowIntro option.
			LevelGlobalSettings.SeenIntro = !LevelSpawnController.OptionsInstance.general.ShowIntro;
		}
	}
	
	private void ClickHowToPlay(ref POINTER_INFO ptr)
	{
		if(confirmationWindow.Visible() == true)
		{
			return;
		}
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			current =  EZMainMenuController.MainMenuState.HowToPlay;
		}
	}
	
	private void ClickOptions(ref POINTER_INFO ptr)
	{
		if(confirmationWindow.Visible() == true)
		{
			return;
		}
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			current = EZMainMenuController.MainMenuState.Options;
		}
	}
	
	private void ClickCredits(ref POINTER_INFO ptr)
	{
		if(confirmationWindow.Visible() == true)
		{
			return;
		}
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			current = EZMainMenuController.MainMenuState.Credits;
		}
	}
	
	private void ClickContinue(ref POINTER_INFO ptr)
	{
		if(confirmationWindow.Visible() == true)
		{
			return;
		}
		
		//Continue game..
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			//Set values and continue
			LevelSpawnController.Difficulty = SaveData.difficulty;
			LevelSpawnController.LevelName = SaveData.levelName;
			LevelSpawnController.LevelID = SaveData.levelID;
			current = EZMainMenuController.MainMenuState.StartGame;
	
			// Continuing a saved game never replays the intro.
			LevelGlobalSettings.SeenIntro = true;
		}
	}
	
	private void ClickOF(ref POINTER_INFO ptr)
	{
		if(confirmationWindow.Visible() == true)
		{
			return;
		}
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			OpenFeint_Wrapper.ShowDashboard();
		}
	}

	public EZMainMenuController.MainMenuState MainUpdate(float timeDelta)
	{
		// quitGame is set on either message, so confirming after the delete warning removes the
		// save and then quits.
		if(confirmationWindow.Visible() == false && androidInputManager.BackDown)
		{
			if(SaveData.SaveOK() == true)
			{
				confirmationWindow.Show("ARE YOU SURE? THIS ACTION WILL \nDELETE PREVIOUSLY SAVED DATA.");
			}
			else
			{
				confirmationWindow.Show("EXIT GAME. ARE YOU SURE?");
			}
			quitGame = true;

		}
		
		return current;
	}
	
	public void Hide(bool status)
	{
		// Every show or hide resets the reported state, so the menu does not resend its last
		// choice.
		current =  EZMainMenuController.MainMenuState.MainMenu;
			
		for(int i = 0; i < PlacementContainers.Length; ++i)
		{
			PlacementContainers[i].active = !status;
		}
		
		if(status == false)
		{
			version.gameObject.active = true;
		}

		for(int i = 0; i < MaxButtons; ++i)
		{
			buttons[i].gameObject.SetActiveRecursively(!status);
		}
		
		// Continue is hidden whenever there is no valid save, after the loop above may have turned
		// it on.
		if(SaveData.SaveOK() == false)
		{
			buttons[0].gameObject.SetActiveRecursively(false);
		}
	}
}
