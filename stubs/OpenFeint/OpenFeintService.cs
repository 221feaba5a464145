// Stand-in for the OpenFeint servers: one local player, leaderboards and achievements kept in memory.
using System.Collections.Generic;
using UnityEngine;

public static class OpenFeintService
{
	public const string PlayerName = "Local Player";

	private static readonly Dictionary<string, List<long>> leaderboards = new Dictionary<string, List<long>>();

	// Achievement id -> percent complete; 100 is unlocked.
	private static readonly Dictionary<string, int> achievements = new Dictionary<string, int>();

	public static bool Initialized { get; private set; }

	public static bool LoggedIn { get; private set; }

	// Forgets the player, the scores and the achievements (the host calls it between runs).
	public static void Reset()
	{
		Initialized = false;
		LoggedIn = false;
		leaderboards.Clear();
		achievements.Clear();
	}

	public static void Login(string appName)
	{
		Initialized = true;
		LoggedIn = true;
		Debug.Log("OpenFeint: " + PlayerName + " logged in to " + appName);
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		List<long> scores;
		if (!leaderboards.TryGetValue(leaderboardId, out scores))
		{
			scores = new List<long>();
			leaderboards[leaderboardId] = scores;
		}
		scores.Add(score);
		scores.Sort((a, b) => b.CompareTo(a));
		Debug.Log("OpenFeint: score " + score + " submitted to leaderboard " + leaderboardId);
	}

	// The leaderboard's scores, highest first.
	public static List<long> HighScores(string leaderboardId)
	{
		List<long> scores;
		return leaderboards.TryGetValue(leaderboardId, out scores) ? new List<long>(scores) : new List<long>();
	}

	public static void UpdateAchievement(string achievementId, int percent, bool showNotification)
	{
		int before;
		achievements.TryGetValue(achievementId, out before);
		int now = System.Math.Min(System.Math.Max(percent, before), 100);
		achievements[achievementId] = now;
		Debug.Log("OpenFeint: achievement " + achievementId + " at " + now + "%");
		if (showNotification && now == 100 && before < 100)
		{
			Notify("Achievement " + achievementId + " unlocked");
		}
	}

	public static bool IsUnlocked(string achievementId)
	{
		int percent;
		return achievements.TryGetValue(achievementId, out percent) && percent >= 100;
	}

	// Every achievement the player has made progress on, unlocked or not.
	public static List<string> Achievements()
	{
		return new List<string>(achievements.Keys);
	}

	public static void ShowDashboard(string page)
	{
		Debug.Log("OpenFeint: dashboard opened at " + page);
	}

	public static void Notify(string text)
	{
		Debug.Log("OpenFeint notification: " + text);
	}
}
