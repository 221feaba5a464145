/*
 * Keeps one persistent OpenFeint_Android_Wrapper alive across scene loads, creates the
 * OpenFeint_Android object in Start and logs in through Init. It then offers static ReportScore
 * and ViewDashboard calls that other code reaches through the shared static openFeint field. That
 * field is set only in Start, so the static calls need Start to have run first. OnGUI draws a grid
 * of test buttons that call the same object directly, including reading Java lists of scores and
 * achievements through AndroidJavaObject calls. In the editor, Init, ReportScore and ViewDashboard
 * do nothing.
 */
using UnityEngine;

/// <summary>
/// Native C# wrapper for the OpenFeint Android Unity3D wrapper.
/// This class allows us to add OpenFeint support and the ability
/// to define custom Dashboard user interactions like:
///      OpenFeint_Android_Wrapper.Init();
///      OpenFeint_Android_Wrapper.ReportScore(1234, "myLeaderboard");
///      OpenFeint_Android_Wrapper.ViewDashboard();
/// </summary>
public class OpenFeint_Android_Wrapper : MonoBehaviour
{
    // OpenFeint instance and user parameters
    static OpenFeint_Android openFeint;
    private const string appName = "THE DEAD: Chapter One";
    private const string key     = "YOUR_OPENFEINT_PRODUCT_KEY";
    private const string secret  = "YOUR_OPENFEINT_PRODUCT_SECRET";
    private const string id      = "YOUR_OPENFEINT_APP_ID";
	/// <summary>
	/// Holds the first wrapper to wake up; later copies are destroyed in Awake, so reloading a
	/// scene that contains this object never leaves two of them running.
	/// </summary>
	private static OpenFeint_Android_Wrapper instance;
	
	// Keep this GameObject alive between level loading
	private void Awake() 
	{
		if(instance==null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			// Destroys the whole duplicate GameObject, not just this component, so anything else
			// attached to it goes too.
			Destroy(this.gameObject);
		}
	}

	// OpenFeint instance creation
	void Start() 
	{
		// Start runs after Awake, so only the surviving instance creates the object; static
		// methods called before this point see a null openFeint.
		openFeint = new OpenFeint_Android();
        Init();
    }

    void OnGUI()
    {
 
        // The caption comes from the first true test in the chain: while GUI.enabled holds it
        // reads Initialize OpenFeint, otherwise it reports logged in, initializing or missing
        // login data, in that order.
        if (GUI.Button(new Rect(10,10,300,80), GUI.enabled ? "Initialize OpenFeint" : openFeint.isUserLoggedIn() ? "OpenFeint Initialized" : openFeint.isInitialized() ? "Initializing..." : "Error: Provide OpenFeint login data"))
        {
            // Unlike Init, this skips the editor and login checks, so every press calls
            // openFeint.Init again.
            openFeint.Init(appName, key, secret, id, 1);
        }
        if (GUI.Button(new Rect(10, 110, 300, 80), "Open OpenFeint Dashboard"))
        {
            openFeint.OpenDashboard();
        }
        if (GUI.Button(new Rect(10, 210, 300, 80), "In Game Notification"))
        {
            openFeint.InGameNotification("Notification");
        }
        if (GUI.Button(new Rect(410, 10, 300, 80), "Open OpenFeint Leaderboard"))
        {            
            openFeint.LaunchDashboardWithLeaderboardID("696166");
        }
        if (GUI.Button(new Rect(410, 110, 300, 80), "Open OpenFeint Leaderboards"))
        {            
            openFeint.LaunchLeaderboards();
        }
        if (GUI.Button(new Rect(410, 210, 300, 80), "Open OpenFeint Achievements"))
        {            
            openFeint.LaunchAchievements();
        }
        if (GUI.Button(new Rect(410, 310, 300, 80), "UnlockAchievement"))
        {
            openFeint.UnlockAchievement(1053142);
        }
        if (GUI.Button(new Rect(10, 310, 300, 80), "GetHighScores"))
        {
            // The result is a Java list whose size and get methods are called by name; entry 0 is
            // taken as the top score by reading its score field.
            AndroidJavaObject scores = openFeint.GetHighScoresFromLeaderBoardId("696166");
            if (scores != null)
            {                
                int length = scores.Call<int>("size");
                if (length > 0)
                {
                    AndroidJavaObject takeFirst = scores.Call<AndroidJavaObject>("get",0);
                    long topScore = takeFirst.Get<long>("score");
                    openFeint.InGameNotification("Highest score:" + topScore);
                }
            }
        }
        if (GUI.Button(new Rect(10, 410, 300, 80), "IsAchievementUnlocked"))
        {
            openFeint.InGameNotification("Achievement 915212 unlocked " + openFeint.IsAchievementUnlocked("915212"));
        }
        if (GUI.Button(new Rect(410, 410, 300, 80), "GetAchievements"))
        {          
            AndroidJavaObject achievements = openFeint.GetAchievements();
            if (achievements != null)
            {                
                // Walks every achievement in the Java list and counts it by its isUnlocked field,
                // so a list of 5 with 2 unlocked reports 3 locked and 2 unlocked.
                int lenghtAchivements = achievements.Call<int>("size");
                int lockedAchivements =0;
                int unlockedAchivements =0;
                
                for (int i = 0; i < lenghtAchivements; i++)
                {
                    AndroidJavaObject achievement = achievements.Call<AndroidJavaObject>("get", i);
                    bool isUnlocked = achievement.Get<bool>("isUnlocked");
                    if (isUnlocked)
                    {
                        unlockedAchivements++;
                    }
                    else
                    {
                        lockedAchivements++;
                    }
                }
                openFeint.InGameNotification("You have " + lockedAchivements + " locked and " + unlockedAchivements + " unlocked achivements");

            }
                      
        }
    }
    /// <summary>
    /// Calls openFeint.Init only outside the editor and only when the user is neither logged in nor
    /// initialized, so repeated calls after success do nothing.
    /// </summary>
    public static void Init()
    {
        // Make sure we call this at game/application startup
		if(!Application.isEditor && !openFeint.isUserLoggedIn() && !openFeint.isInitialized())
		{
            Debug.Log("---- INIT OpenFeint ----");
            openFeint.Init(appName, key, secret, id, 1);
        }
    }
    /// <summary>
    /// Makes a call to OpenFeint and posts a new high score.  Make sure that the score
    /// parameter that goes into this function matches the score entry format defined 
    /// by this leaderboard.
    /// </summary>
    /// <param name="score"></param>
    /// <param name="leaderboard"></param>
    public static void ReportScore(int score, string leaderboard)
    {
		// Scores sent in the editor, or while no user is logged in, are dropped without notice.
		if(!Application.isEditor && openFeint.isUserLoggedIn())
		{
            openFeint.SubmitScore(leaderboard, score);
        }
    }

    /// <summary>
    /// Opens the OpenFeint dashboard when not running in the editor.
    /// </summary>
    public static void ViewDashboard()
    {
		if(!Application.isEditor)
		{
            openFeint.OpenDashboard();
        }
    }
}
