// Stand-in for the Google Play Games plugin (GooglePlayGames). No server is reached: `account` is the Google
// account on the device (null: sign-in fails), set by the host or a test; `leaderboards` keeps the best
// score reported per leaderboard id. Not the plugin.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }
			public Builder RequireGooglePlus() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static string account;
		public static readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }
		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		bool authenticated;
		public void Authenticate(Action<bool> callback)
		{
			authenticated = account != null;
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (authenticated) leaderboards[board] = leaderboards.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			callback(authenticated);
		}
	}
}
