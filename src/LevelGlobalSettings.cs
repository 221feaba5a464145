/*
 * Holds the level's counters and flags, and each frame drives one screen at a time in a fixed
 * order: the story, the loading screen, pending notifications, game over, then the pause menu.
 * Init reads the level ID and difficulty from LevelSpawnController and resets the state.
 * InitScreens must run after it to start the screens and choose between the story and the loading
 * screen. ResetState resumes round, spawn, kill and wave counts from SaveData when the save holds,
 * otherwise from zero. Setting CurrentWave or Difficulty also reports the value to the challenge
 * tracker.
 */
using UnityEngine;

/// <summary>
/// The level's state, and the driver of its screens: the story, the loading screen, the pause menu,
/// the game over menu and the notifications.
/// </summary>
public class LevelGlobalSettings : MonoBehaviour
{
	/// <summary>
	/// A title's index here is passed to the notifications window; a title not in the list gives
	/// -1.
	/// </summary>
	private static readonly string[] NotificationTitles = new string[]
	{
		"Challenge Unlocked",
		"Challenge Completed",
		"Achievement Earned",
		"Achievement Unlocked"
	};
	
	/// <summary>
	/// Static, so once the story has finished, later InitScreens calls skip it and go straight to
	/// the loading screen.
	/// </summary>
	public static bool SeenIntro;
	
	// Screens
	public EZLoadingScreen LoadingScreen;
	public EZGuiStory Story;
	public EZNotification Notification;
	public EZNotificationsWindow NotificationsWindow;
	public GameObject ConfirmationWindow;
	public EZOptionsInGame OptionsInGame;	// where the level holds one
	
	private EZPauseMenu pauseMenu = new EZPauseMenu();
	private EZGameOverMenu gameOverMenu = new EZGameOverMenu();
	private AndroidInputManager androidInputManager;
	
	// Level state
	public int CurrentRound;
	public int LevelID;
	public int TotalSpawned;
	public int TotalKilled;
	public int PlayerKills;
	public bool MooseHeadUsed;
	
	public bool PlayerIsDead;
	public bool ShowGameOver;
	public bool ShowStory;
	public bool ShowLoadingScreen;
	public bool PauseGame;
	
	private int currentWave;
	private int difficulty;
	private int pendingNotifications;
	
	public int CurrentWave
	{
		get { return currentWave; }
		// Each set is reported, even one to the same value.
		set
		{
			currentWave = value;
			LevelSpawnController.ChallengeTrackerInstance.RegisterWaveChange(currentWave);
		}
	}
	
	public int Difficulty
	{
		get { return difficulty; }
		set
		{
			difficulty = value;
			LevelSpawnController.ChallengeTrackerInstance.RegisterDifficultyChange(difficulty);
		}
	}
	
	public bool PauseIsVisible
	{
		get { return pauseMenu.Visible; }
	}
	
	public void Init()
	{
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		LevelID = LevelSpawnController.LevelID;
		Difficulty = LevelSpawnController.Difficulty;
		
		ResetState();
	}
	
	/// <summary>
	/// Starts the level's screens, once the player and the HUD are started
	/// </summary>
	public void InitScreens()
	{
		LoadingScreen.Init();
		pauseMenu.Init(ConfirmationWindow);
		gameOverMenu.Init();
		Notification.Init();
		NotificationsWindow.Init(NotificationClosed);
		NotificationsWindow.SetShowNextDelegate(LevelSpawnController.ChallengeTrackerInstance.HandleNextNotification);
		if(OptionsInGame != null)
		{
			OptionsInGame.Init();
			OptionsInGame.Hide(true);
		}
		
		// ResetState has just cleared ShowStory, so it is decided here alone.
		ShowStory = !SeenIntro;
		if(ShowStory)
		{
			Story.Init(LoadingScreen);
			Story.Activate();
			LevelSpawnController.PlayerInformationInstance.gameObject.active = false;
		}
		else
		{
			ShowLoadingScreen = true;
			LoadingScreen.ShowEndLoad();
		}
	}
	
	/// <summary>
	/// Back to the start of the level, or to the saved wave
	/// </summary>
	public void Restart()
	{
		// A new challenge session: the difficulty is registered again, as ResetState does the wave
		Difficulty = difficulty;
		ResetState();
		pauseMenu.Restart();
		gameOverMenu.Hide();
	}
	
	private void ResetState()
	{
		if(SaveData.SaveOK())
		{
			CurrentRound = SaveData.levelCurrentRound;
			TotalSpawned = SaveData.levelTotalSpawned;
			TotalKilled = SaveData.levelTotalKilled;
			// Assigned through the property, so the restored or zero wave is also registered with
			// the challenge tracker.
			CurrentWave = SaveData.levelCurrentWave;
		}
		else
		{
			CurrentRound = 0;
			TotalSpawned = 0;
			TotalKilled = 0;
			CurrentWave = 0;
		}
		
		// These hold for one session only and are cleared whatever the save holds; StoreDataInSave
		// writes none of them.
		PlayerKills = 0;
		MooseHeadUsed = false;
		PlayerIsDead = false;
		ShowGameOver = false;
		ShowStory = false;
		PauseGame = false;
		pendingNotifications = 0;
	}
	
	public void StoreDataInSave()
	{
		SaveData.difficulty = Difficulty;
		SaveData.levelID = LevelID;
		SaveData.levelName = LevelSpawnController.LevelName;
		SaveData.levelCurrentRound = CurrentRound;
		SaveData.levelTotalSpawned = TotalSpawned;
		SaveData.levelTotalKilled = TotalKilled;
		SaveData.levelCurrentWave = CurrentWave;
	}
	
	public void StartLoadingScreen(string next)
	{
		ShowLoadingScreen = true;
		LoadingScreen.gameObject.SetActiveRecursively(true);
		LoadingScreen.ShowPreLoad(next);
	}
	
	public static void AddNotification()
	{
		if(LevelSpawnController.GlobalLevelInstance != null)
		{
			// Only counts. Update clears the count and asks the tracker once, so three calls lead
			// to one HandleNextNotification once the window is closed and the game is unpaused.
			LevelSpawnController.GlobalLevelInstance.pendingNotifications++;
		}
	}
	
	public static void PushNotification(string message, string title)
	{
		if(LevelSpawnController.GlobalLevelInstance != null)
		{
			LevelSpawnController.GlobalLevelInstance.Notification.Show(title + "\n" + message);
		}
	}
	
	public static void ShowNotificationWindow(string context, string title)
	{
		if(LevelSpawnController.GlobalLevelInstance != null)
		{
			// The window receives the title and context joined on two lines, with the title's kind
			// as an index.
			LevelSpawnController.GlobalLevelInstance.NotificationsWindow.Show(title + "\n" + context, System.Array.IndexOf(NotificationTitles, title));
		}
	}
	
	public static bool NotificationWindowVisible()
	{
		return LevelSpawnController.GlobalLevelInstance != null && LevelSpawnController.GlobalLevelInstance.NotificationsWindow.Visible();
	}
	
	private void NotificationClosed(int result)
	{
		Debug.Log("Notification closed " + result);
	}
	
	private void Update()
	{
		float deltaTime = Time.deltaTime;
		
		if(ShowStory)
		{
			if(LoadingScreen.IsActive())
			{
				LoadingScreen.UpdateLoadingScreen(deltaTime);
			}
			
			// While the story is shown, every frame returns here, so loading, notifications, game
			// over and pause all wait.
			if(Story.StoryUpdate(deltaTime))
			{
				ShowStory = false;
				SeenIntro = true;
			}
			return;
		}
		
		if(ShowLoadingScreen)
		{
			// The loading screen stays up until its update reports that it has finished.
			ShowLoadingScreen = !LoadingScreen.UpdateLoadingScreen(deltaTime);
			return;
		}
		
		if(pendingNotifications > 0 && !LevelSpawnController.PauseControllerInstance.Paused && !NotificationsWindow.Visible())
		{
			pendingNotifications = 0;
			LevelSpawnController.ChallengeTrackerInstance.HandleNextNotification();
		}
		
		if(ShowGameOver)
		{
			if(gameOverMenu.Visible)
			{
				gameOverMenu.Update();
			}
			else if(!ShowLoadingScreen)
			{
				gameOverMenu.Show();
			}
			return;
		}
		
		// Visibility is taken before the menu's own update, so Use is only called in a frame that
		// began with the menu hidden.
		bool pauseWasVisible = pauseMenu.Visible;
		pauseMenu.Update();
		
		if(!pauseWasVisible && !PlayerIsDead && (PauseGame || androidInputManager.BackDown))
		{
			pauseMenu.Use();
		}
		// A pause request lasts one frame once play reaches here; any earlier return keeps it for
		// a later frame.
		PauseGame = false;
	}
}
