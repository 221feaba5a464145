/*
 * Shows the difficulty buttons and reports the next main-menu state: MainMenu after the back
 * button or Android back key, StartGame after a difficulty is picked. Hide(false) opens the screen
 * and resets the reported state to Difficulty, and the owner polls DifficultyUpdate each frame.
 */
using UnityEngine;

public class EZDifficultyMenu : MonoBehaviour
{
	public UIButton backButton;

	public UIButton[] DifficultyButtons;

	public GameObject[] PlacementContainers;

	private AndroidInputManager androidInputManager;

	private EZMainMenuController.MainMenuState current;

	public void Awake()
	{
		this.androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = false;
		}
		for (int j = 0; j < this.DifficultyButtons.Length; j++)
		{
			// Difficulty handlers are attached once in Awake, while the back button is wired by
			// Init.
			this.DifficultyButtons[j].AddInputDelegate(new EZInputDelegate(this.ClickDifficulty));
			this.DifficultyButtons[j].gameObject.SetActiveRecursively(false);
		}
	}

	private void ClickBackDifficulty(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			this.current = EZMainMenuController.MainMenuState.MainMenu;
		}
	}

	private void ClickDifficulty(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			for (int i = 0; i < this.DifficultyButtons.Length; i++)
			{
				// The chosen difficulty is the button's position in DifficultyButtons, e.g. the
				// third button stores 2 in LevelSpawnController.Difficulty.
				if (this.DifficultyButtons[i] == ptr.targetObj)
				{
					LevelSpawnController.Difficulty = i;
					this.current = EZMainMenuController.MainMenuState.StartGame;
					break;
				}
			}
		}
	}

	public void Init()
	{
		this.backButton.AddInputDelegate(new EZInputDelegate(this.ClickBackDifficulty));
	}

	public EZMainMenuController.MainMenuState DifficultyUpdate(float timeDelta)
	{
		if (this.androidInputManager.BackDown)
		{
			this.current = EZMainMenuController.MainMenuState.MainMenu;
		}
		return this.current;
	}

	public void Hide(bool status)
	{
		// Resetting here keeps a StartGame or MainMenu left from the last visit from being
		// returned right after reopening.
		this.current = EZMainMenuController.MainMenuState.Difficulty;
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = !status;
		}
		for (int j = 0; j < this.DifficultyButtons.Length; j++)
		{
			this.DifficultyButtons[j].gameObject.SetActiveRecursively(!status);
		}
		this.backButton.gameObject.SetActiveRecursively(!status);
	}
}
