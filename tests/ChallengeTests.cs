/*
 * Exercises the challenge, goal and stats trackers, partly inside a running Level1 and partly on
 * bare StatsTracker and GoalTracker objects. The level tests feed kills straight into the tracker
 * that LevelSpawnController holds. They then drive the interface with scripted commands and check
 * widget descriptions, log lines and saved files. The bare tests save and load through the shared
 * data folder, so they rely on the base constructor having emptied it. The restart test also
 * clears the static tracker, so the damage bonus it reads afterwards has to come from what was
 * saved.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
	private static ChallengeTracker Tracker
	{
		get { return LevelSpawnController.ChallengeTrackerInstance; }
	}

	private static void Kill(int count, bool headshot)
	{
		for(int i = 0; i < count; i++)
		{
			// Each call records one shot at a zombie and passes the head-shot flag through; the
			// tests treat each call as one kill.
			Tracker.RegisterShoot("Zombie", 10, headshot, true);
		}
	}

	[Fact]
	public void CompletedChallengeIsSavedOnLeavingAndKeptAfterRestart()
	{
		StartLevel();
		Kill(500, false);
		Assert.Equal(1, Tracker.GetDamageBonus(100));
		Run("tap PauseButton", "frames 20", "tap QuitToMainButton", "frames 20", "tap Yes", "frames 120");
		Assert.Equal("MainMenu", Engine.CurrentScene);
		Assert.True(File.Exists(Path.Combine(DataPath, "stats.bin")));

		Program.Start(DataPath);
		LevelSpawnController.ChallengeTrackerInstance = null;
		StartLevel();
		Assert.Equal(1, Tracker.GetDamageBonus(100));
		Kill(1000, false);
		Assert.Equal(2, Tracker.GetDamageBonus(100));
	}

	[Fact]
	public void NotificationsWaitWhilePausedAndNextShowsTheNext()
	{
		StartLevel();
		Run("tap PauseButton", "frames 20");
		// The kill happens while paused, and the window must stay closed until Resume.
		Kill(1, true);
		Run("frames 5");
		Assert.False(Find("NotificationsWindow").active);
		Run("tap ResumeButton", "frames 20");
		// The doubled backslash matches a literal backslash followed by n in the described text,
		// not a line break.
		Assert.Contains("Challenge Unlocked\\nPerform 1000 head shots with Handgun", Show("NotificationsText"));
		Run("tap NextButton", "frames 20");
		Assert.Contains("Challenge Unlocked\\nKill 500 zombies with Handgun", Show("NotificationsText"));
		Run("tap NextButton", "frames 20");
		// The second Next empties the queue, so the window closes instead of showing a third
		// entry.
		Assert.False(Find("NotificationsWindow").active);
	}

	[Fact]
	public void TwoChallengesUnlockedByOneKillAreBothShown()
	{
		StartLevel();
		Kill(1, true);
		Run("frames 20");
		Assert.Contains("Challenge Unlocked\\nPerform 1000 head shots with Handgun", Show("NotificationsText"));
		Run("tap NextButton", "frames 20");
		Assert.Contains("Challenge Unlocked\\nKill 500 zombies with Handgun", Show("NotificationsText"));
	}

	[Theory]
	[InlineData("tap NextButton", 0)]
	[InlineData("key Escape", 1)]
	public void ClosedNotificationsWindowHandsOnItsAnswer(string close, int answer)
	{
		StartLevel();
		Kill(1, true);
		// The first Next moves on to the second notification, so the parameterised close acts on
		// the last one: Next logs answer 0 and Escape logs answer 1.
		Run("frames 20", "tap NextButton", "frames 20", close, "frames 20");
		Assert.Contains("Notification closed " + answer, Log);
	}

	[Fact]
	public void SessionAchievementIsCheckedAgainAfterARestart()
	{
		LevelSpawnController.Difficulty = 1;
		StartLevel();
		Run("tap PauseButton", "frames 2", "tap RestartButton", "frames 15", "tap Yes", "frames 90");
		Kill(150, false);
		Assert.True(OpenFeintService.IsUnlocked("1511782"));
	}

	[Fact]
	public void HandgunKillsOnEasyEarnRonnyRaygun()
	{
		StartLevel();
		// 149 kills stay short and the 150th unlocks the achievement, so the threshold is exactly
		// 150 on difficulty 0.
		Kill(149, false);
		Assert.False(OpenFeintService.IsUnlocked("1511792"));
		Kill(1, false);
		Assert.Contains("Achievement Earned\\nRONNY RAYGUN(Easy)", Show("NotificationText"));
		Assert.True(OpenFeintService.IsUnlocked("1511792"));
		Assert.False(OpenFeintService.IsUnlocked("1511782"));
	}

	[Fact]
	public void OpenFeintTestMenusWorkAgainstTheService()
	{
		// Types values into the scene's numbered fields, then presses its GUI buttons in order; a
		// frame between steps lets each press take effect before the next.
		Run("scene OpenFeint", "frames 2", "type 2 696166", "type 3 4242", "frames 1", "gui Submit High Score", "frames 1",
			"gui GetHighScores", "type 0 777", "type 1 15", "frames 1", "gui Update Achievement", "frames 1",
			"gui UnlockAchievement", "frames 1", "gui GetAchievements", "frames 1");
		// The score typed and submitted, 4242, is read back as the highest score.
		Assert.Contains("OpenFeint notification: Highest score:4242", Log);
		Assert.Contains("OpenFeint notification: You have 1 locked and 1 unlocked achivements", Log);
	}

	[Fact]
	public void StatsSaveAndLoadBothTables()
	{
		StatsTracker stats = new StatsTracker();
		stats.ModifyStat("kills", 3);
		stats.NewSession();
		stats.ModifyStat("kills", 2);
		// The session table holds 2 (only what came after NewSession) and the total holds 3 + 2 =
		// 5; loading restores both.
		Assert.True(stats.Save());
		StatsTracker loaded = new StatsTracker();
		Assert.True(loaded.Load());
		Assert.Equal(2, loaded.getStat("kills", false));
		Assert.Equal(5, loaded.getStat("kills", true));
	}

	[Fact]
	public void StatsOfAnotherVersionAreRejectedAndDeleted()
	{
		string file = Path.Combine(DataPath, "stats.bin");
		// A four-byte file holding only the int 2 is refused, and Load deletes it.
		File.WriteAllBytes(file, new byte[] { 2, 0, 0, 0 });
		Assert.False(new StatsTracker().Load());
		Assert.False(File.Exists(file));
	}

	[Fact]
	public void ListenerIsAddedOnceAndRemovedFromEveryStat()
	{
		StatsTracker stats = new StatsTracker();
		int calls = 0;
		GoalTracker.VoidNoParametresDelegate count = () => calls++;
		stats.AddListener("a", true, count);
		// Adding the same delegate twice to the same stat and table registers it once.
		stats.AddListener("a", true, count);
		stats.AddListener("b", true, count);
		stats.AddListener("a", false, "named", count);
		// A second listener under the name "named" on the same stat is not added: one change to
		// "a" gives 1 from the total listener plus 1 from the named one, 2 rather than 102.
		stats.AddListener("a", false, "named", () => calls += 100);
		stats.ModifyStat("a", 1);
		Assert.Equal(2, calls);
		// The unnamed removal clears count from both "a" and "b", and the named removal clears the
		// named one, so the later changes add nothing.
		stats.RemoveListeners(count);
		stats.RemoveListeners("named", count);
		stats.ModifyStat("a", 1);
		stats.ModifyStat("b", 1);
		Assert.Equal(2, calls);
	}

	[Fact]
	public void TruncatedStatsFailToLoadAndLeaveTheFileFree()
	{
		string file = Path.Combine(DataPath, "stats.bin");
		// The first int is 1 but the data ends early, so Load fails partway through.
		File.WriteAllBytes(file, new byte[] { 1, 0, 0, 0, 5, 0, 0, 0 });
		Assert.False(new StatsTracker().Load());
		// Opening with FileShare.None throws if Load left its handle open, so this line fails the
		// test in that case.
		File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
	}

	[Fact]
	public void ListenerFiresAfterALoadAReAddAndASetStat()
	{
		StatsTracker stats = new StatsTracker();
		int calls = 0;
		GoalTracker.VoidNoParametresDelegate count = () => calls++;
		stats.AddListener("kills", true, count);
		Assert.True(stats.Save());
		// The listener added before Save still fires after Load, giving 1.
		Assert.True(stats.Load());
		stats.ModifyStat("kills", 1);
		Assert.Equal(1, calls);
		stats.RemoveListener("kills", true, count);
		stats.AddListener("kills", true, count);
		// setStat fires listeners just as ModifyStat does, bringing calls to 2.
		stats.setStat("kills", 5);
		Assert.Equal(2, calls);
	}

	[Theory]
	[InlineData(StatComparision.Less, 1, true)]
	[InlineData(StatComparision.Equal, 0, true)]
	[InlineData(StatComparision.More, 0, false)]
	[InlineData(StatComparision.MoreEqual, 1, false)]
	public void MissingStatComparesAsZero(StatComparision comparision, int val, bool expected)
	{
		Assert.Equal(expected, new StatsTracker().isStat("none", val, comparision, true));
	}

	[Fact]
	public void GoalCompletesOnceByItsStatAndLoadsBackCompleted()
	{
		StatsTracker stats = new StatsTracker();
		GoalTracker goals = new GoalTracker(stats);
		List<string> notified = new List<string>();
		goals.AddGoalCompleteListener((name, loaded) => notified.Add(name + loaded));
		StatCheck check = new StatCheck { name = "kills", val = 2, comparision = StatComparision.MoreEqual, total = true };
		goals.RegisterGoal("two", check.Check);
		stats.AddListener("kills", true, goals.GetGoalListener("two"));
		// The first change reaches 1 of the 2 needed; the second reaches 2 and completes the goal,
		// and the third, at 3, notifies nothing more.
		stats.ModifyStat("kills", 1);
		Assert.False(goals.IsCompleted("two"));
		stats.ModifyStat("kills", 1);
		stats.ModifyStat("kills", 1);
		// The notification carries false for a goal completed in play, not loaded.
		Assert.Equal(new[] { "twoFalse" }, notified);

		GoalTracker again = new GoalTracker(new StatsTracker());
		again.AddGoalCompleteListener((name, loaded) => notified.Add(name + loaded));
		// Nothing here saves the goals explicitly, yet a fresh tracker loads "two" as completed
		// from the data folder.
		Assert.True(again.Load());
		Assert.True(again.IsCompleted("two"));
		// An already completed goal cannot be registered again.
		Assert.False(again.RegisterGoal("two", check.Check));
		Assert.Equal("twoTrue", notified[1]);
	}
}
