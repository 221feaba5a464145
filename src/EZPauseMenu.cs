/*
 * In-game pause menu built from UI objects supplied by the level's content loader, with a
 * confirmation window guarding restart and quit. Use toggles between paused and running: it
 * disables or re-enables the player, pauses or resumes the game, fades the music and shows or
 * dismisses the menu. Restart and quit taps record the pending action in stateChange and open the
 * confirmation window, whose result callback then carries it out. The class is not a
 * MonoBehaviour, so its owner must call its Update each frame.
 */
using UnityEngine;
using static Options;

public class EZPauseMenu  
{
	EZGuiContentLoader contentLoader;
	UIPanel containerPauseMenu;
	UIButton container;
	UIButton restart;
	UIButton quitToMain;
	UIButton resume;
	AudioSource clickButton;
	/// <summary>
	/// True while this menu has the game paused; Use flips it.
	/// </summary>
	bool currentStatus = false;

	bool visible = false;
	/// <summary>
	/// Pending action for the confirmation window: 0 restarts, 1 quits to the main menu.
	/// </summary>
	int stateChange;

	float lastTime = 0.0f;

	GameObject player;

	EZConfirmationWindow confirmationWindow;

	AndroidInputManager androidInputManager;

    public void Init(GameObject ConfirmationWindow){
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;

		player = GameObject.FindGameObjectWithTag("Player");

		contentLoader = LevelSpawnController.EZContentLoader;

		clickButton = contentLoader.ButtonClick;
		containerPauseMenu = contentLoader.PauseMenuPanel;

		container	= contentLoader.PauseContainer;
		restart		= contentLoader.RestartButton;
		quitToMain	= contentLoader.QuitToMainButton;
		resume		= contentLoader.ResumeButton;

		// Everything starts hidden; SetActive shows it when the game is paused.
		container.Hide(true);
		restart.Hide(true);
		quitToMain.Hide(true);
		resume.Hide(true);

		restart.AddInputDelegate(AddRestartPress);
		quitToMain.AddInputDelegate(AddQuitToMainPress);
		resume.AddInputDelegate(AddResumePress);

		GameObject holder = Object.Instantiate(ConfirmationWindow) as GameObject;	
		confirmationWindow = holder.GetComponent<EZConfirmationWindow>();
		// ConfirmationResult receives the index of the button chosen in the confirmation window.
		confirmationWindow.Init(ConfirmationResult);

		visible = false;

	}

    public void Restart()
    {
        currentStatus = false;
        player.active = true;
        LevelSpawnController.PauseControllerInstance.Pause(false);

        // Returns to the running state directly, without the dismiss transition that Hide(true)
        // plays.
        containerPauseMenu.enabled = false;

        container.Hide(true);
        restart.Hide(true);
        quitToMain.Hide(true);
        resume.Hide(true);

        restart.controlIsEnabled = false;
        quitToMain.controlIsEnabled = false;
        resume.controlIsEnabled = false;

        visible = false;
    }
	
	public void ConfirmationResult(int result)
	{
		// Only the first confirmation button, index 0, carries out the pending action; any other
		// index just closes the window.
		if(result == 0) {
            if(SaveData.SaveOK()) {
                SaveData.UnloadSave();
            }

            LevelSpawnController.ChallengeTrackerInstance.Restart();

			if(stateChange == 0) {
				RestartGame();
			} else if(stateChange == 1) {
				MainMenu();
			}
		}
	}
	
	void AddResumePress( ref POINTER_INFO ptr )
	{
		// Menu buttons are ignored while the confirmation window is open.
		if(confirmationWindow.Visible())
			return;

		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			clickButton.Play();
			Use();
		}
	}
	
	void AddRestartPress( ref POINTER_INFO ptr )
	{
		if(confirmationWindow.Visible())
			return;

		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			stateChange = 0;
			clickButton.Play();
			confirmationWindow.Show("RESTART GAME. ARE YOU SURE?");
		}
	}
	
	void AddQuitToMainPress( ref POINTER_INFO ptr )
	{
		if(confirmationWindow.Visible())
			return;

		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			stateChange = 1;
			clickButton.Play();
			confirmationWindow.Show("EXIT TO MAIN MENU. ARE YOU SURE?");
		}
	}

    public void RestartGame()
    {
        LevelSpawnController.GlobalLevelInstance.StartLoadingScreen(null);
    }

    public void MainMenu()
    {
        // LevelName is cleared first, so the main menu's start-game step finds no pending level.
        LevelSpawnController.LevelName = string.Empty;
        LevelSpawnController.GlobalLevelInstance.StartLoadingScreen("MainMenu");
    }
	
	public void Use()
	{
		if(currentStatus) {
			currentStatus = false;
			player.active = true;
			LevelSpawnController.PauseControllerInstance.Pause(false);
			Hide(true);

			LevelSpawnController.AudioControllerInstance.StartFade(true, 0.33f);	

		} else
		{
			containerPauseMenu.enabled = true;
			currentStatus = true;
			player.active = false;
			LevelSpawnController.PauseControllerInstance.Pause(true);
			LevelSpawnController.AudioControllerInstance.StartFade(false, 0.33f);	
			Hide(false);
            // A dead player can't resume, so the resume button is disabled and hidden after the
            // menu is shown.
            if (LevelSpawnController.GlobalLevelInstance.PlayerIsDead)
            {
                resume.controlIsEnabled = false;
                resume.Hide(true);
            }
        }
	}

	void SetActive()
	{
		containerPauseMenu.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
		
		container.Hide(false);

		restart.controlIsEnabled = true;
		quitToMain.controlIsEnabled = true;
		resume.controlIsEnabled = true;

		container.Hide(false);
		restart.Hide(false);
		quitToMain.Hide(false);
		resume.Hide(false);

		visible = true;
	}

	void Dismiss()
	{
		containerPauseMenu.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
		
		// Only the container is hidden here; the buttons are made unresponsive rather than hidden.
		container.Hide(true);

		restart.controlIsEnabled = false;
		quitToMain.controlIsEnabled = false;
		resume.controlIsEnabled = false;

		visible = false;
	}
	
	public void Hide(bool status)
	{
		if(status)	Dismiss();
		else		SetActive();
	}

	public bool Visible
	{
		get {return visible;}
	}




	public void Update()
	{
		if(confirmationWindow.Visible())
			return;

        // The back key only resumes while the menu is visible, and the check above skips it while
        // a confirmation is pending.
        if (visible && androidInputManager.BackDown)
        {
            Use();
        }
    }

}
