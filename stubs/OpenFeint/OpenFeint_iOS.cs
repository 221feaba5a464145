// Stand-in for OpenFeint's iOS plugin: the static calls the iOS test menu makes, over OpenFeintService.
public static class OpenFeint_iOS
{
	public enum eDashboardPage
	{
		Leaderboards,
		Achievements
	}

	public static readonly string releaseVersionString = "OpenFeint stand-in (in memory)";

	private static bool gameFeedShown;

	private static bool gameFeedCustomized;

	/// <summary>
	/// This stub only logs the dashboard page, while the real plugin opens OpenFeint's dashboard
	/// over the game.
	/// </summary>
	public static void LaunchDashboard()
	{
		OpenFeintService.ShowDashboard("main");
	}

	public static void LaunchDashboard(eDashboardPage page)
	{
		OpenFeintService.ShowDashboard(page.ToString().ToLowerInvariant());
	}

	public static void UnlockAchievement(string achievementId)
	{
		OpenFeintService.UpdateAchievement(achievementId, 100, true);
	}

	public static void UpdateAchievement(string achievementId, int percentComplete, bool showNotification)
	{
		OpenFeintService.UpdateAchievement(achievementId, percentComplete, showNotification);
	}

	public static void SubmitHighScore(long score, string leaderboardId)
	{
		OpenFeintService.SubmitScore(leaderboardId, score);
	}

	public static void InGameNotification(string text)
	{
		OpenFeintService.Notify(text);
	}

	public static void SwitchGameFeed()
	{
		gameFeedShown = !gameFeedShown;
		UnityEngine.Debug.Log("OpenFeint: game feed " + (gameFeedShown ? "shown" : "hidden"));
	}

	public static void RefreshGameFeed()
	{
		UnityEngine.Debug.Log("OpenFeint: game feed refreshed" + (gameFeedShown ? string.Empty : " (hidden)"));
	}

	public static void SwitchCustomizeGameFeed()
	{
		gameFeedCustomized = !gameFeedCustomized;
		UnityEngine.Debug.Log("OpenFeint: game feed " + (gameFeedCustomized ? "customized" : "default"));
	}
}
