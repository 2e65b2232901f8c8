// Stand-in for Prime31's Play Game Services plugin: a sign-in service. Sign-in succeeds while the
// network is reachable and lasts until signOut; achievements and scores need it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGPlayerInfo { }

public class GPGScore { }

public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action<GPGPlayerInfo, string> loadPlayerCompletedEvent;
	public static Action userSignedOutEvent;
	public static Action<string, string> submitScoreFailedEvent;
	public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static Action<string, string> loadScoresFailedEvent;
	public static Action<List<GPGScore>> loadScoresSucceededEvent;
	public static Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;
	public static Action<string, string> loadCurrentPlayerLeaderboardScoreFailedEvent;
	public static Action<string, string> unlockAchievementFailedEvent;
	public static Action<string, bool> unlockAchievementSucceededEvent;
	public static Action<string, string> incrementAchievementFailedEvent;
	public static Action<string, bool> incrementAchievementSucceededEvent;
	public static Action<string, string> revealAchievementFailedEvent;
	public static Action<string> revealAchievementSucceededEvent;
}

public static class PlayGameServices
{
	static bool signedIn;
	static List<string> unlocked = new List<string>();
	static Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public static void enableDebugLog(bool shouldEnable)
	{
		Console.WriteLine("[play games] init, debug log " + (shouldEnable ? "on" : "off"));
	}

	public static void authenticate()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Console.WriteLine("[play games] sign-in failed");
			if (GPGManager.authenticationFailedEvent != null)
				GPGManager.authenticationFailedEvent("network unreachable");
			return;
		}
		signedIn = true;
		Console.WriteLine("[play games] signed in");
		if (GPGManager.authenticationSucceededEvent != null)
			GPGManager.authenticationSucceededEvent("player");
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void signOut()
	{
		signedIn = false;
		Console.WriteLine("[play games] signed out");
		if (GPGManager.userSignedOutEvent != null)
			GPGManager.userSignedOutEvent();
	}

	public static void submitScore(string leaderboardId, long score)
	{
		if (!signedIn)
		{
			if (GPGManager.submitScoreFailedEvent != null)
				GPGManager.submitScoreFailedEvent(leaderboardId, "not signed in");
			return;
		}
		long best;
		bestScores[leaderboardId] = bestScores.TryGetValue(leaderboardId, out best) && best > score ? best : score;
		Console.WriteLine("[play games] score " + score + " submitted to " + leaderboardId);
		if (GPGManager.submitScoreSucceededEvent != null)
			GPGManager.submitScoreSucceededEvent(leaderboardId, new Dictionary<string, object> { { "score", score } });
	}

	public static void showLeaderboard(string leaderboardId)
	{
		long best;
		// Prints the best score kept here, where the plugin opens the leaderboard screen.
		Console.WriteLine("[play games] leaderboard " + leaderboardId + ": " + (bestScores.TryGetValue(leaderboardId, out best) ? "best " + best : "no score"));
	}

	public static void showAchievements()
	{
		Console.WriteLine("[play games] achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
	}

	public static void unlockAchievement(string achId, bool showsCompletionNotification)
	{
		if (!signedIn)
		{
			if (GPGManager.unlockAchievementFailedEvent != null)
				GPGManager.unlockAchievementFailedEvent(achId, "not signed in");
			return;
		}
		bool newlyUnlocked = !unlocked.Contains(achId);
		if (newlyUnlocked)
		{
			unlocked.Add(achId);
			Console.WriteLine("[play games] achievement unlocked: " + achId);
		}
		if (GPGManager.unlockAchievementSucceededEvent != null)
			GPGManager.unlockAchievementSucceededEvent(achId, newlyUnlocked);
	}
}
