using UnityEngine;

/// <summary>
/// The game's calls to OpenFeint, handed on to the Android wrapper
/// </summary>
public class OpenFeint_Wrapper
{
	// The Android wrapper has no call for achievements: they go to the service directly
	private static OpenFeint_Android openFeint;
	
	public static void ShowDashboard()
	{
		OpenFeint_Android_Wrapper.ViewDashboard();
	}
	
	public static void UpdateScore(string leaderboardID, int score)
	{
		OpenFeint_Android_Wrapper.ReportScore(score, leaderboardID);
	}
	
	/// <summary>
	/// OpenFeint on Android only unlocks an achievement, so one is sent when it is complete; the
	/// unlock shows OpenFeint's own notification
	/// </summary>
	public static void UpdateAchievement(string achievementID, int percentComplete, bool showNotification)
	{
		if(percentComplete < 100)
		{
			return;
		}
		
		if(openFeint == null)
		{
			openFeint = new OpenFeint_Android();
		}
		
		if(openFeint.isUserLoggedIn())
		{
			openFeint.UnlockAchievement(int.Parse(achievementID));
		}
	}
}
