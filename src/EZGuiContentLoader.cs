/*
 * Holds scene references for the in-game HUD, pause menu, game-over screen and pickup messages,
 * assigned in the inspector and read by EZGuiController, EZGameOverMenu and EZGuiMessageHandler
 * through LevelSpawnController.EZContentLoader. The info strings are plain text fields whose
 * values name the group of fields that follows them.
 */
using UnityEngine;

public class EZGuiContentLoader : MonoBehaviour
{
	public string info = "PLAYER INFORMATION HERE INGAME GUI";

	public Transform TopContainer;

	public Transform BottomContainer;

	public SpriteText PlayerFraseText;

	public SpriteText ReloadText;

	public SpriteText ScoreText;

	public UIProgressBar ProgressBar;

	public UIPanel ProgressBarPanel;

	public UIButton PauseButton;

	public UIButton ReloadButton;

	/// <summary>
	/// EZGuiController indexes these three arrays by weapon index, so each must hold an entry for
	/// every weapon it sets up.
	/// </summary>
	public UIButton[] WeaponIcons = new UIButton[3];

	public UIButton[] WeaponAmmo = new UIButton[3];

	public UIButton[] WeaponCrosshair = new UIButton[3];

	public string info2 = "PAUSE MENU INFORMATION";

	public UIPanel PauseMenuPanel;

	public UIButton PauseContainer;

	public UIButton RestartButton;

	public UIButton QuitToMainButton;

	public UIButton ResumeButton;

	public AudioSource ButtonClick;

	public string info21 = "GAME OVER INFORMATION";

	public UIPanel GameOverPanel;

	public UIButton RestartGameOver;

	public UIButton QuitToMainGameOver;

	public UIButton GameOverButton;

	public SpriteText PointText;

	public SpriteText KillsText;

	public SpriteText PlayerName;

	public SpriteText RoundText;

	public string info3 = "PICKUPS AND SPLATTER";

	/// <summary>
	/// Templates cloned by EZGuiMessageHandler.Init, one copy per message slot, the first for
	/// right-side pools and the second for the others.
	/// </summary>
	public GameObject PickupShow;

	public GameObject PickupShow2;

	public SpriteText WaveText;

	public SpriteText WaveTotalKilled;

	public GameObject[] BloodMarkers = new GameObject[4];

	public string info4 = "MISC";
}
