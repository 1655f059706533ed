// Stand-in for Google Play Games for Unity (GooglePlayGames): signs in the account named by PLAY_GAMES_ACCOUNT, keeps the best score per leaderboard.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public bool IsRequestingAuthCode { get; private set; }
		public bool IsRequestingIdToken { get; private set; }
		public bool IsRequestingEmail { get; private set; }

		public class Builder
		{
			readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
			public Builder RequestServerAuthCode(bool forceRefresh) { config.IsRequestingAuthCode = true; return this; }
			public Builder RequestIdToken() { config.IsRequestingIdToken = true; return this; }
			public Builder RequestEmail() { config.IsRequestingEmail = true; return this; }
			public PlayGamesClientConfiguration Build() { return config; }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		internal readonly PlayGamesPlatform platform;
		internal string account;
		internal PlayGamesLocalUser(PlayGamesPlatform p) { platform = p; }

		public bool authenticated { get { return account != null; } }
		public string userName { get { return authenticated ? account.Split('@')[0] : string.Empty; } }
		public string id { get { return authenticated ? "g" + BitConverter.ToUInt64(Hash("id"), 0).ToString("D20") : string.Empty; } }
		public string Email { get { return authenticated && platform.config.IsRequestingEmail ? (account.Contains("@") ? account : account + "@gmail.com") : string.Empty; } }

		public void Authenticate(Action<bool> callback)
		{
			string a = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
			account = string.IsNullOrWhiteSpace(a) ? null : a.Trim();
			if (PlayGamesPlatform.DebugLogEnabled) Debug.Log(authenticated ? "Play Games: signed in " + account : "Play Games: sign-in failed");
			if (callback != null) callback(authenticated);
		}

		public string GetIdToken()
		{
			if (!authenticated || !platform.config.IsRequestingIdToken) return string.Empty;
			// A real ID token is a signed JWT; this is only base64 of a small JSON object with the
			// id and account, and carries no signature.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"sub\":\"" + id + "\",\"email\":\"" + account + "\"}"));
		}

		internal byte[] Hash(string what)
		{
			using (SHA256 sha = SHA256.Create()) return sha.ComputeHash(Encoding.UTF8.GetBytes(what + ":" + account));
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance;
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

		internal PlayGamesClientConfiguration config;
		readonly PlayGamesLocalUser user;

		static PlayGamesPlatform()
		{
			Engine.Resetting += () => { instance = null; DebugLogEnabled = false; Scores.Clear(); };
		}

		PlayGamesPlatform(PlayGamesClientConfiguration c) { config = c; user = new PlayGamesLocalUser(this); }

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(new PlayGamesClientConfiguration())); } }
		public static void InitializeInstance(PlayGamesClientConfiguration c) { instance = new PlayGamesPlatform(c); }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		public ILocalUser localUser { get { return user; } }
		public void SignOut() { user.account = null; }

		public string GetServerAuthCode()
		{
			if (!user.authenticated || !config.IsRequestingAuthCode) return null;
			return "4/" + BitConverter.ToString(user.Hash("code")).Replace("-", "").Substring(0, 32).ToLowerInvariant();
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated && !string.IsNullOrEmpty(board);
			// A higher score always replaces the kept one, although Play Games leaderboards can be
			// set so that a smaller score is better.
			if (ok && (!Scores.TryGetValue(board, out long best) || score > best)) Scores[board] = score;
			if (callback != null) callback(ok);
		}

		public void ShowLeaderboardUI()
		{
			// No native leaderboard screen opens here; the kept scores are reported as lines of
			// text instead.
			if (!user.authenticated) { Engine.Tell("leaderboards: not signed in"); return; }
			if (Scores.Count == 0) Engine.Tell("leaderboards: no scores");
			foreach (KeyValuePair<string, long> s in Scores) Engine.Tell("leaderboard " + s.Key + ": " + user.userName + " " + s.Value);
		}
	}
}
