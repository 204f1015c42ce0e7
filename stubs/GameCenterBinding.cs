// Stand-in for the Game Center plug-in (a sign-in service, not rebuilt): always available; each call
// prints a line and what was reported is kept.
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { Today, Week, AllTime }

public static class GameCenterBinding
{
	internal static bool authenticated;
	internal static List<string> reported = new List<string>();

	/// <summary>
	/// Always true in this stub; the plug-in reports whether the device supports Game Center.
	/// </summary>
	public static bool isGameCenterAvailable() { return true; }

	public static void authenticateLocalPlayer()
	{
		authenticated = true;
		Engine.Log("GameCenterBinding.authenticateLocalPlayer");
	}

	public static void showAchievements() { Engine.Log("GameCenterBinding.showAchievements"); }

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope) { Engine.Log("GameCenterBinding.showLeaderboardWithTimeScope " + timeScope); }

	public static void reportScore(long score, string leaderboardId)
	{
		reported.Add("score " + score + " " + leaderboardId);
		Engine.Log("GameCenterBinding.reportScore " + score + " " + leaderboardId);
	}

	public static void reportAchievement(string achievementId, float percentComplete)
	{
		reported.Add("achievement " + achievementId);
		Engine.Log("GameCenterBinding.reportAchievement " + achievementId + " " + percentComplete);
	}

	internal static void Reset()
	{
		authenticated = false;
		reported.Clear();
	}
}
