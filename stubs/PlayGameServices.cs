// Stand-in for the Play Games services plug-in (sign-in and leaderboards): authenticate signs in at once,
// submitScore keeps the best score per leaderboard, and the show calls log what they would show.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn;
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public static bool isSignedIn() => signedIn;

	public static void authenticate()
	{
		signedIn = true;
		Debug.Log("game services: signed in");
	}

	public static void showLeaderboard(string leaderboardId) =>
		Debug.Log("game services: leaderboard " + leaderboardId + ", best " + (best.TryGetValue(leaderboardId, out var score) ? score : 0));

	public static void showAchievements() => Debug.Log("game services: achievements");

	public static void submitScore(string leaderboardId, long score)
	{
		if (!best.TryGetValue(leaderboardId, out var old) || score > old)
			best[leaderboardId] = score;
		Debug.Log("game services: score " + score + " submitted to " + leaderboardId);
	}
}
