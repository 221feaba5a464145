/*
 * Drives the main menu as a state machine over six screens. Start finds each screen by object name
 * and initialises it. It stores each screen's Hide method in a table indexed by MainMenuState and
 * hides all of them. On each state change, Update starts the panel transitions and swaps which
 * screen is shown. Every frame it also asks the current state's screen for the next state and
 * restarts the music whenever it has stopped.
 */
using System;
using UnityEngine;

public class EZMainMenuController : MonoBehaviour
{	
	public enum MainMenuState
	{
		MainMenu = 0,
		StartGame,
		Options,
		HowToPlay,
		Credits,
		Difficulty,
		/// <summary>
		/// Count is the number of states and sizes both tables; as previousState it also means no
		/// screen has been shown yet.
		/// </summary>
		Count
	}
	
	private EZMainMenu mainmenu;
	private EZStartGame startGame;
	private EZOptions optionsMenu;
	private EZHowToPlay howToPlayMenu;
	private EZCreditsMenu creditsMenu;
	private EZDifficultyMenu difficultyMenu;
	
	public string ApplicationName = string.Empty;
	public AudioSource MainMenuMusic;
	
	private MainMenuState currentState;
	private MainMenuState previousState;
	
	/// <summary>
	/// Needs one panel per state, in enum order.
	/// </summary>
	public UIPanel[] panels = new UIPanel[(int)MainMenuState.Count];
	
	/// <summary>
	/// Each entry takes the Hide flag: true hides the screen, false shows it.
	/// </summary>
	private delegate void Active(bool status);
    private Active[] menuActivations = new Active[(int)MainMenuState.Count];
	
	private bool preload;
		
	
	
	private void OnApplicationPause()
	{
	}
	
	void Start () 
	{
		// The menu opens on StartGame; a previousState of Count makes the first Update show it
		// with no dismiss transition.
		currentState = MainMenuState.StartGame;
		previousState = MainMenuState.Count;
		
		mainmenu = GameObject.Find("Main").GetComponent<EZMainMenu>();
		mainmenu.Init();
		
		startGame = GameObject.Find("StartGame").GetComponent<EZStartGame>();
		startGame.Init(MainMenuMusic);
		
		optionsMenu = GameObject.Find("OptionsMenu").GetComponent<EZOptions>();
		optionsMenu.Init();
		
		howToPlayMenu = GameObject.Find("HowToPlayMenu").GetComponent<EZHowToPlay>();
		howToPlayMenu.Init();
		
		creditsMenu = GameObject.Find("CreditsMenu").GetComponent<EZCreditsMenu>();
		creditsMenu.Init();
		
		difficultyMenu = GameObject.Find("DifficultyMenu").GetComponent<EZDifficultyMenu>();
		difficultyMenu.Init();
		
		menuActivations[(int)MainMenuState.MainMenu] = ActivateMain;
        menuActivations[(int)MainMenuState.StartGame] = ActivateStartGame;
        menuActivations[(int)MainMenuState.Options] = ActivateOptions;
        menuActivations[(int)MainMenuState.HowToPlay] = ActivateHowToPlay;
        menuActivations[(int)MainMenuState.Credits] = ActivateCredits;
        menuActivations[(int)MainMenuState.Difficulty] = ActivateDifficulty;
        
        for(int i = 0; i < menuActivations.Length; ++i)
        {
        	// Every screen starts hidden.
        	menuActivations[i]( true );
        }
		
		preload = true;
	}
	
	private void ActivateMain( bool status )
    {
        mainmenu.Hide( status );
		
  
    }
    private void ActivateStartGame( bool status )
    {
        if( true == preload )
        {
			startGame.Hide( status );
            preload = false;
        }
        else
        {
			startGame.Hide( status );
        }
    }
    private void ActivateOptions( bool status )
    {
         optionsMenu.Hide( status );
    }
    private void ActivateHowToPlay( bool status )
    {
         howToPlayMenu.Hide( status );
    }
    private void ActivateCredits( bool status )
    {     
         creditsMenu.Hide( status );
    }
	
	private void ActivateDifficulty( bool status )
	{
		difficultyMenu.Hide( status );
	}

	void Update()
	{			
		// Compared before previousState is overwritten below, so transitions run once per change.
		if( previousState != currentState )
		{
			// start the new panel
			if( previousState != MainMenuState.Count )
			{
				panels[(int)previousState].StartTransition( UIPanelManager.SHOW_MODE.DismissBack );
			}
			panels[(int)currentState].StartTransition( UIPanelManager.SHOW_MODE.BringInForward );
			
			// activate the proper sprites
			if( previousState != MainMenuState.Count )
			{
        		// true hides the old screen and false shows the new one.
        		menuActivations[(int)previousState]( true );
			}
        	menuActivations[(int)currentState]( false );
		}

		if(MainMenuMusic.isPlaying == false)
		{
			MainMenuMusic.Play();
		}
		
		// Set before the update below, so a state returned this frame is acted on in the next
		// Update.
		previousState = currentState;
		
		switch( currentState )
		{
			case MainMenuState.MainMenu:
			{
				UpdateMainMenu();
			}
			break;
			case MainMenuState.StartGame:
			{
				UpdateStartGame();
			}
			break;
			case MainMenuState.Options:
			{
				UpdateOptions();
			}
			break;
			case MainMenuState.HowToPlay:
			{
				UpdateHowToPlay();
			}
			break;
			case MainMenuState.Credits:
			{
				UpdateCredits();
			}
			break;
			
			case MainMenuState.Difficulty:
			{
				UpdateDifficulty();
			}
			break;
		}
	}
	
	private void UpdateMainMenu()
	{
		// Each screen is passed the fixed step, not the frame time.
		currentState = mainmenu.MainUpdate( Time.fixedDeltaTime );
	}
	
	private void UpdateStartGame()
	{
		currentState = startGame.StartGameUpdate( Time.fixedDeltaTime );
	}
	
	private void UpdateOptions()
	{
		currentState = optionsMenu.OptionsUpdate( Time.fixedDeltaTime );
	}
	
	private void UpdateHowToPlay()
	{
		currentState = howToPlayMenu.HowToPlayUpdate( Time.fixedDeltaTime );
	}
	
	private void UpdateCredits()
	{
		currentState = creditsMenu.CreditsUpdate( Time.fixedDeltaTime );
	}
	
	private void UpdateDifficulty()
	{
		currentState = difficultyMenu.DifficultyUpdate( Time.fixedDeltaTime );
	}
}
