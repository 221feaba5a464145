using UnityEngine;

/// <summary>
/// The level's start and the registry of the singletons. It runs before the other scripts of its scene:
/// the singletons that live across scenes are made once, the level's own are found in the scene and
/// started in the order they need each other.
/// </summary>
public class LevelSpawnController : MonoBehaviour
{
	// Set by the menus
	public static string LevelName = string.Empty;
	public static int LevelID;
	public static int Difficulty;
	
	// Live across scenes
	public static Options OptionsInstance;
	public static ChallengeTracker ChallengeTrackerInstance;
	public static PauseController PauseControllerInstance;
	public static AndroidInputManager AndroidInputManagerInstance;
	
	// The level's
	public static PlayerInformation PlayerInformationInstance;
	public static LevelGlobalSettings GlobalLevelInstance;
	public static EZGuiContentLoader EZContentLoader;
	public static EnemyManager EnemyManagerInstance;
	public static DropManager DropManagerInstance;
	public static BulletManager BulletManagerInstance;
	public static NavigationScript NavigationInstance;
	public static WaveController WaveControllerInstance;
	public static AudioController AudioControllerInstance;
	public static AudioManager AudioManagerInstance;
	
	// Given back by a restart: the player hides the nailgun when he claims it
	private static GameObject nailgun;
	
	private void Awake()
	{
		StartSingeltons();
		
		PlayerInformationInstance = FindObjectOfType(typeof(PlayerInformation)) as PlayerInformation;
		GlobalLevelInstance = FindObjectOfType(typeof(LevelGlobalSettings)) as LevelGlobalSettings;
		EZContentLoader = FindObjectOfType(typeof(EZGuiContentLoader)) as EZGuiContentLoader;
		EnemyManagerInstance = FindObjectOfType(typeof(EnemyManager)) as EnemyManager;
		DropManagerInstance = FindObjectOfType(typeof(DropManager)) as DropManager;
		BulletManagerInstance = FindObjectOfType(typeof(BulletManager)) as BulletManager;
		NavigationInstance = FindObjectOfType(typeof(NavigationScript)) as NavigationScript;
		WaveControllerInstance = FindObjectOfType(typeof(WaveController)) as WaveController;
		AudioControllerInstance = FindObjectOfType(typeof(AudioController)) as AudioController;
		AudioManagerInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
		nailgun = GameObject.FindGameObjectWithTag("Nailgun");
		
		// Only the level scene holds a player
		if(PlayerInformationInstance == null)
		{
			return;
		}
		
		SaveData.Init();
		ChallengeTrackerInstance.Initialize();
		// A pause controller of the level's own: the last one may still hold the last level's objects
		PauseControllerInstance = new PauseController();
		PauseControllerInstance.Restart();
		
		GlobalLevelInstance.Init();
		PlayerInformationInstance.Init();
		EnemyManagerInstance.Init();
		WaveControllerInstance.Init();
		GlobalLevelInstance.InitScreens();
	}
	
	private static void StartSingeltons()
	{
		if(OptionsInstance == null)
		{
			OptionsInstance = new Options();
			OptionsInstance.Init();
		}
		
		if(ChallengeTrackerInstance == null)
		{
			ChallengeTrackerInstance = new ChallengeTracker();
		}
		
		if(PauseControllerInstance == null)
		{
			PauseControllerInstance = new PauseController();
		}
		
		if(AndroidInputManagerInstance == null)
		{
			AndroidInputManagerInstance = new AndroidInputManager();
		}
	}
	
	/// <summary>
	/// Restarts the level in place
	/// </summary>
	public static void RestartSingeltons()
	{
		PauseControllerInstance.Restart();
		GlobalLevelInstance.Restart();
		EnemyManagerInstance.Restart();
		DropManagerInstance.Restart();
		BulletManagerInstance.Restart();
		NavigationInstance.Restart();
		PlayerInformationInstance.Restart();
		WaveControllerInstance.Restart();
		(FindObjectOfType(typeof(SafeOpenYourself)) as SafeOpenYourself).Restart();
		nailgun.active = true;
	}
}
