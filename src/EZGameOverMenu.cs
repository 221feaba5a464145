/*
 * Drives the game-over screen as a plain class, so its owner must call Init once and then Update
 * each frame. Init copies every widget reference from the shared EZGuiContentLoader and hides
 * them; Show tears down the run state, pauses the game, fades audio and fills in kills, wave and
 * score; Hide dismisses the panel and disables its controls. Restart reloads through the loading
 * screen, while the main-menu button and the Android back key clear LevelName and load the
 * "MainMenu" scene.
 */
using UnityEngine;

public class EZGameOverMenu
{
	private EZGuiContentLoader contentLoader;

	private UIButton restart;

	private UIButton mainMenu;

	private UIPanel gameOverPanel;

	private UIButton gameOverButton;

	private SpriteText pointText;

	private SpriteText killsText;

	private SpriteText playerName;

	private SpriteText roundText;

	private LevelGlobalSettings globalSettings;

	private AudioSource clickButton;

	private bool visible;

	public GameObject[] PlacementContainers;

	private AndroidInputManager androidInputManager;

	public bool Visible
	{
		get
		{
			return this.visible;
		}
	}

	public void Init()
	{
		this.androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		this.contentLoader = LevelSpawnController.EZContentLoader;
		this.clickButton = this.contentLoader.ButtonClick;
		this.globalSettings = LevelSpawnController.GlobalLevelInstance;
		this.gameOverPanel = this.contentLoader.GameOverPanel;
		this.restart = this.contentLoader.RestartGameOver;
		this.mainMenu = this.contentLoader.QuitToMainGameOver;
		this.pointText = this.contentLoader.PointText;
		this.killsText = this.contentLoader.KillsText;
		this.playerName = this.contentLoader.PlayerName;
		this.roundText = this.contentLoader.RoundText;
		this.gameOverButton = this.contentLoader.GameOverButton;
		// The game-over button stays non-interactive; Show and Hide only activate and deactivate
		// it with the rest.
		this.gameOverButton.controlIsEnabled = false;
		this.restart.AddInputDelegate(new EZInputDelegate(this.PressedRestart));
		this.mainMenu.AddInputDelegate(new EZInputDelegate(this.PressedMainRestart));
		// These texts stand until Show writes the real values.
		this.playerName.Text = "Private Higgins";
		this.pointText.Text = "00000000";
		this.killsText.Text = "60000";
		this.PlacementContainers = new GameObject[1];
		// Only the "ContainerTop" child of the panel is toggled, and Show and Hide loop over this
		// single entry.
		this.PlacementContainers[0] = this.contentLoader.GameOverPanel.transform.FindChild("ContainerTop").gameObject;
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = false;
		}
		this.restart.gameObject.SetActiveRecursively(false);
		this.mainMenu.gameObject.SetActiveRecursively(false);
		this.playerName.gameObject.SetActiveRecursively(false);
		this.pointText.gameObject.SetActiveRecursively(false);
		this.killsText.gameObject.SetActiveRecursively(false);
		this.roundText.gameObject.SetActiveRecursively(false);
		this.gameOverButton.gameObject.SetActiveRecursively(false);
	}

	public void Hide()
	{
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = false;
		}
		this.gameOverPanel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
		this.visible = false;
		this.restart.controlIsEnabled = false;
		this.mainMenu.controlIsEnabled = false;
		this.restart.gameObject.SetActiveRecursively(false);
		this.mainMenu.gameObject.SetActiveRecursively(false);
		this.playerName.gameObject.SetActiveRecursively(false);
		this.pointText.gameObject.SetActiveRecursively(false);
		this.killsText.gameObject.SetActiveRecursively(false);
		this.roundText.gameObject.SetActiveRecursively(false);
		this.gameOverButton.gameObject.SetActiveRecursively(false);
	}

	public void Show()
	{
		// The save is unloaded and the challenge tracker restarted as soon as the screen appears,
		// before any button is pressed.
		if (SaveData.SaveOK())
		{
			SaveData.UnloadSave();
		}
		LevelSpawnController.ChallengeTrackerInstance.Restart();
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = true;
		}
		LevelSpawnController.PauseControllerInstance.Pause(true);
		LevelSpawnController.AudioControllerInstance.StartFade(false, 0.33f);
		this.gameOverPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
		this.visible = true;
		// Both controlIsEnabled and activation are switched, so the buttons respond only while the
		// screen is up.
		this.restart.controlIsEnabled = true;
		this.mainMenu.controlIsEnabled = true;
		this.restart.gameObject.SetActiveRecursively(true);
		this.mainMenu.gameObject.SetActiveRecursively(true);
		this.playerName.gameObject.SetActiveRecursively(true);
		this.pointText.gameObject.SetActiveRecursively(true);
		this.killsText.gameObject.SetActiveRecursively(true);
		this.roundText.gameObject.SetActiveRecursively(true);
		this.gameOverButton.gameObject.SetActiveRecursively(true);
		this.killsText.Text = this.globalSettings.PlayerKills.ToString();
		// CurrentWave is shown one higher, so a CurrentWave of 0 reads "YOU MADE IT TO WAVE 1".
		this.roundText.Text = "YOU MADE IT TO WAVE " + (1 + this.globalSettings.CurrentWave);
		this.pointText.Text = LevelSpawnController.PlayerInformationInstance.CurrentScore.ToString();
	}

	private void PressedRestart(ref POINTER_INFO ptr)
	{
		// While a loading screen is showing, further presses are ignored so a load is not started
		// twice.
		if (LevelSpawnController.GlobalLevelInstance.ShowLoadingScreen)
		{
			return;
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			this.clickButton.Play();
			// A null level name is passed here, whereas BackToMenu names "MainMenu".
			LevelSpawnController.GlobalLevelInstance.StartLoadingScreen(null);
		}
	}

	private void PressedMainRestart(ref POINTER_INFO ptr)
	{
		if (LevelSpawnController.GlobalLevelInstance.ShowLoadingScreen)
		{
			return;
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			this.clickButton.Play();
			// Repeats the teardown done in Show before leaving for the menu.
			if (SaveData.SaveOK())
			{
				SaveData.UnloadSave();
			}
			LevelSpawnController.ChallengeTrackerInstance.Restart();
			this.BackToMenu();
		}
	}

	private void BackToMenu()
	{
		LevelSpawnController.LevelName = string.Empty;
		LevelSpawnController.GlobalLevelInstance.StartLoadingScreen("MainMenu");
	}

	public void Update()
	{
		if (this.visible && this.androidInputManager.BackDown)
		{
			// Clearing visible first makes the back key act only once.
			this.visible = false;
			this.BackToMenu();
		}
	}
}
