using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
/// <summary>
/// Plain singleton, not a MonoBehaviour; its cached state lives for the whole process and survives
/// scene changes.
/// </summary>
public class GameManagerGPGS {
	private static GameManagerGPGS sInstance = new GameManagerGPGS();


	private bool mAuthenticating = false;


	/// <summary>
	/// Local cache so each achievement id is reported at most once per session, whether or not the
	/// report succeeded.
	/// </summary>
	private Dictionary<string, bool> mUnlockedAchievements = new Dictionary<string, bool>();

	/// <summary>
	/// Starts at 0 every launch, so the first post of a session sends any positive cash value even
	/// if the service already holds it.
	/// </summary>
	private int mHighestPostedScore = 0;

	public static GameManagerGPGS Instance {
		get {
			return sInstance;
		}
	}

	public void UnlockAchievement(string achId) {
		// Skipped entirely when signed out, and the id is not cached, so a later call after
		// sign-in can still report it.
		if (Authenticated && !mUnlockedAchievements.ContainsKey(achId)) {
			Social.ReportProgress(achId, 100.0, (bool success) => {
			});

			mUnlockedAchievements[achId] = true;
		}
	}

	// Call to initialize GPGS and try to authenticate. Only call it once, on app startup.
	public void Authenticate() {
		// Guards against a second sign-in flow while one is pending; mAuthenticating is cleared
		// only inside the callback.
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}

		// Enable debug logging for more information
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate Google Play Games platform and automatically try to sign in
		PlayGamesPlatform.Activate();
		((PlayGamesPlatform) Social.Active).SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");
		// Also authenticate the Social API (which will delegate it to the Play Games platform)
		mAuthenticating = true;
		Social.localUser.Authenticate((bool success) => {
			mAuthenticating = false;

			if (success) {
				Debug.Log ("Login successful!");
			} else {
				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
		});
	}

	public bool Authenticating {
		get {
			return mAuthenticating;
		}
	}

	public bool Authenticated {
		get {
			return Social.Active.localUser.authenticated;
        }
	}

	// Sign out of Google Play Games.
	public void SignOut() {
		((PlayGamesPlatform) Social.Active).SignOut();
	}

	public void ShowLeaderboardUI() {
		if (Authenticated) {
			Social.ShowLeaderboardUI();
		}
	}

	public void ShowAchievementsUI() {
		if (Authenticated) {
			Social.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// Posts the saved coin total "UserCash" as the score, only when signed in and higher than
	/// anything posted this session.
	/// </summary>
	public void PostToLeaderboard() {
		int newscore = PlayerPrefs.GetInt("UserCash");
		Debug.Log("Call to post score = "+newscore);
		if (Authenticated && newscore > mHighestPostedScore) {
			Social.ReportScore(newscore, "YOUR_LEADERBOARD_ID", (bool success) => {
			});
			// Recorded before the callback runs, so a failed report is not retried for the same
			// value.
			mHighestPostedScore = newscore;
		}
		 else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated + " " + newscore + " <= " + mHighestPostedScore);
		}
	}
}
