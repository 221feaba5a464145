// Stand-in for OpenFeint's Android plugin object: the calls the Android wrapper makes, over OpenFeintService.
using System.Collections.Generic;
using UnityEngine;

public class OpenFeint_Android
{
	// One entry of a leaderboard as the Java list hands it out.
	public class Score
	{
		public long score;
	}

	// One achievement as the Java list hands it out.
	public class Achievement
	{
		public bool isUnlocked;
	}

	public void Init(string appName, string productKey, string productSecret, string appId, int flags)
	{
		OpenFeintService.Login(appName);
	}

	public bool isUserLoggedIn()
	{
		return OpenFeintService.LoggedIn;
	}

	public bool isInitialized()
	{
		return OpenFeintService.Initialized;
	}

	public void OpenDashboard()
	{
		OpenFeintService.ShowDashboard("main");
	}

	public void LaunchDashboardWithLeaderboardID(string leaderboardId)
	{
		OpenFeintService.ShowDashboard("leaderboard " + leaderboardId);
	}

	public void LaunchLeaderboards()
	{
		OpenFeintService.ShowDashboard("leaderboards");
	}

	public void LaunchAchievements()
	{
		OpenFeintService.ShowDashboard("achievements");
	}

	public void InGameNotification(string text)
	{
		OpenFeintService.Notify(text);
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		OpenFeintService.SubmitScore(leaderboardId, score);
	}

	public void UnlockAchievement(int achievementId)
	{
		OpenFeintService.UpdateAchievement(achievementId.ToString(), 100, true);
	}

	public bool IsAchievementUnlocked(string achievementId)
	{
		return OpenFeintService.IsUnlocked(achievementId);
	}

	// A Java list of Score, highest first.
	public AndroidJavaObject GetHighScoresFromLeaderBoardId(string leaderboardId)
	{
		List<object> list = new List<object>();
		foreach (long value in OpenFeintService.HighScores(leaderboardId))
		{
			Score entry = new Score();
			entry.score = value;
			list.Add(entry);
		}
		return new AndroidJavaObject(list);
	}

	// A Java list of Achievement.
	public AndroidJavaObject GetAchievements()
	{
		List<object> list = new List<object>();
		foreach (string id in OpenFeintService.Achievements())
		{
			Achievement entry = new Achievement();
			entry.isUnlocked = OpenFeintService.IsUnlocked(id);
			list.Add(entry);
		}
		return new AndroidJavaObject(list);
	}
}
