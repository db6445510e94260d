// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi), the sign-in service. Signing in
// always succeeds for the local player whose id is the setting GAME_PLAYER_ID ("local-player" when unset).
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		readonly PlayGamesLocalUser local_user = new PlayGamesLocalUser();

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		// Makes this the platform behind UnityEngine.Social.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return local_user; }
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			local_user.Authenticate(callback);
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		const string DEFAULT_PLAYER_ID = "local-player";

		string player_id = "";
		bool is_authenticated;

		public string id
		{
			get { return player_id; }
		}

		public string userName
		{
			get { return player_id; }
		}

		public bool authenticated
		{
			get { return is_authenticated; }
		}

		public void Authenticate(Action<bool> callback)
		{
			string setting = Environment.GetEnvironmentVariable("GAME_PLAYER_ID");
			player_id = string.IsNullOrEmpty(setting) ? DEFAULT_PLAYER_ID : setting;
			is_authenticated = true;
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}
