// Stand-in for Prime31's Google Play Game Services plugin: no Google account here, so never signed in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>A leaderboard score; never loaded here.</summary>
	public class GPGScore
	{
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;

		internal static void AuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null)
				authenticationFailedEvent(error);
		}
	}

	public static class PlayGameServices
	{
		/// <summary>
		/// Always false here, whereas the real plugin reports the actual sign-in state.
		/// </summary>
		public static bool isSignedIn()
		{
			return false;
		}

		public static void authenticate()
		{
			Host.Show("gpg", "Play Games sign-in failed: no Google account");
			GPGManager.AuthenticationFailed("no Google account");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Host.Show("leaderboard", leaderboardId + ": not signed in");
		}

		public static void submitScore(string leaderboardId, long score, string metadata)
		{
			// Only prints; no score reaches any leaderboard.
			Host.Show("leaderboard", leaderboardId + ": score " + score + " not submitted, not signed in");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			Host.Show("achievement", achievementId + ": not unlocked, not signed in");
		}
	}
}
