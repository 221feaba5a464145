/*
 * Loading step of the main menu. StartGameUpdate counts down two seconds, then stops the menu
 * music and loads the level named in LevelSpawnController.LevelName, or returns MainMenu when no
 * level name is set; until then it keeps returning StartGame.
 */
using UnityEngine;

public class EZStartGame : MonoBehaviour
{
	public UIButton LoadingBtn;
	float waitTimer = 0;
	AudioSource myMusic;

	public void Init(AudioSource mainMusic)
	{
		waitTimer = 2.0f;
		myMusic = mainMusic;

	}

	public EZMainMenuController.MainMenuState StartGameUpdate(float timeDelta)
	{
		waitTimer -= timeDelta;
		if(waitTimer < 0)
		{
			waitTimer = 2.0f;
			string levelName = LevelSpawnController.LevelName;
			if(levelName != string.Empty)
			{
				myMusic.Stop();
				Application.LoadLevel(LevelSpawnController.LevelName);
			}
			else 
				return EZMainMenuController.MainMenuState.MainMenu;
		}
		return EZMainMenuController.MainMenuState.StartGame;
	}

	public void Hide(bool status)
	{
		LoadingBtn.enabled = !status;
		LoadingBtn.controlIsEnabled = !status;
		LoadingBtn.Hide(status);
	}
}
