// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): no
// service; sign-in succeeds, reports are kept and said, its screens are only said.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled = false;
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();
		/// <summary>
		/// Kept for tests to read; the real PlayGamesPlatform has no such list.
		/// </summary>
		public List<string> reported = new List<string> ();
		string leaderboard;

		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void SetDefaultLeaderboardForUI (string leaderboardId)
		{
			leaderboard = leaderboardId;
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Debug.Log ("Play Games: signed in");
			callback (true);
		}

		public void SignOut ()
		{
			authenticated = false;
			Debug.Log ("Play Games: signed out");
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Report ("score " + score + " on " + board);
			callback (true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Report ("achievement " + achievementID + " at " + progress + "%");
			callback (true);
		}

		void Report (string what)
		{
			reported.Add (what);
			Debug.Log ("Play Games: reported " + what);
		}

		public void ShowLeaderboardUI ()
		{
			Debug.Log ("Play Games: showing leaderboard " + leaderboard);
		}

		public void ShowAchievementsUI ()
		{
			Debug.Log ("Play Games: showing achievements");
		}
	}
}

namespace GooglePlayGames.BasicApi {
}
