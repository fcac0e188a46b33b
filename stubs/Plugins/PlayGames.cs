// Stand-in for the Google Play Games plugin and the engine's Social API: a stand-in player signs in once the platform is active.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static bool Activated { get; private set; }

		public static PlayGamesPlatform Activate()
		{
			Activated = true;
			return Instance;
		}

		public void SignOut() { UnityEngine.Social.LocalUser.authenticated = false; }
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal class User : ILocalUser
		{
			public bool authenticated { get; set; }

			/// <summary>
			/// Succeeds exactly when Activate has been called, and no sign-in screen is shown, as
			/// the plugin would show.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = GooglePlayGames.PlayGamesPlatform.Activated;
				callback(authenticated);
			}
		}

		internal static readonly User LocalUser = new User();

		// What was reported, by achievement and by leaderboard.
		public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

		public static ILocalUser localUser { get { return LocalUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (LocalUser.authenticated)
				Progress[achievementID] = progress;
			callback(LocalUser.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (LocalUser.authenticated)
				Scores[board] = score;
			callback(LocalUser.authenticated);
		}

		// What the platform's own screens were asked to show, in order.
		public static readonly List<string> Shown = new List<string>();

		public static void ShowAchievementsUI() { Show("achievements", Progress.Select(p => p.Key + " " + p.Value)); }

		public static void ShowLeaderboardUI() { Show("leaderboard", Scores.Select(p => p.Key + " " + p.Value)); }

		/// <summary>
		/// Only records the request and logs the rows; Unity opens the platform's own screen
		/// instead.
		/// </summary>
		static void Show(string screen, IEnumerable<string> rows)
		{
			Shown.Add(screen);
			Debug.Log("[Social] " + screen + ": " + string.Join(", ", rows));
		}
	}
}
