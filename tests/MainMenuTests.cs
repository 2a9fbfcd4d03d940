/*
 * Tests drive the main menu by named actions and keys through GameTest helpers, then assert on the
 * shared Log text, on which objects are shown and on saved PlayerPrefs values. Do runs one or more
 * actions in order, and Did returns the log output they produce. Several tests count visits across
 * repeated Revisit calls or switch Advertisement.noFill to move ad requests from Unity Ads to
 * AdMob.
 */
using System.Linq;
using System.Threading;
using Firebase.Analytics;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MainMenuTests : GameTest {

	[Fact]
	public void OpeningTheMenuShowsCoinsMusicAndTheIntroOnceAndSignsInOnce ()
	{
		Assert.True (Find<ImageScript> ().enabled);
		Assert.False (Find<RotateAroundScript> ().enabled);
		Assert.Contains ("Sound: MUSIC plays", Log);
		Assert.True (Social.localUser.authenticated);
		// SpinUntil polls for up to 5000 ms, so analytics collection may switch on after the menu
		// opens and the test still passes if it does so within five seconds.
		Assert.True (SpinWait.SpinUntil (() => FirebaseAnalytics.collectionEnabled, 5000));
		Assert.True (Find<GoogleMobileAdsDemoScript> ().IsRewardedVideoHasBeenLoaded ());
		Do ("wait 3.5");
		Assert.False (Shown ("Logo"));
		Assert.True (Find<RotateAroundScript> ().enabled);

		PlayerPrefs.SetInt ("UserCash", 700);
		PlayerPrefs.SetInt ("Music", 1);
		// Later checks use Log.Substring(start), so only output written after this point counts.
		// For example, if Log already holds 120 characters, only text from index 120 on is
		// searched.
		int start = Log.Length;
		Revisit ();
		Assert.Equal (" 700", TextOf ("Cash"));
		Assert.False (Shown ("Logo"));
		Assert.True (Find<RotateAroundScript> ().enabled);
		Assert.DoesNotContain ("MUSIC plays", Log.Substring (start));
		Assert.DoesNotContain ("Authenticate", Log.Substring (start));
		// Splitting on the phrase gives n+1 pieces for n occurrences, and Skip(1) leaves n. Single
		// therefore requires exactly one sign-in message across both visits.
		Assert.Single (Log.Split ("Play Games: signed in").Skip (1));
	}

	[Fact]
	public void RatePromptShowsOnEveryThirdVisitUntilLiked ()
	{
		// Counting the opening visit as the first, this revisit is the second and shows no prompt,
		// while the next one is the third and shows it.
		Revisit ();
		Assert.False (Shown ("RateUsDialog"));
		Revisit ();
		Assert.True (Shown ("RateUsDialog"));
		Do ("MainMenuScript.LaterButtonClicked");
		Assert.False (Shown ("RateUsDialog"));
		// These three revisits reach the sixth visit, the next multiple of three, before Like is
		// clicked. After that, AlreadyRated keeps the prompt hidden even on the ninth visit.
		Revisit ();
		Revisit ();
		Revisit ();
		Assert.Contains ("Opening market://details?id=", Did ("MainMenuScript.LikeButtonClicked"));
		Assert.Equal (1, Pref ("AlreadyRated"));
		Assert.False (Shown ("RateUsDialog"));
		Revisit ();
		Revisit ();
		Revisit ();
		Assert.False (Shown ("RateUsDialog"));
	}

	[Fact]
	public void PlayOpensModeSelectionAndBackReturns ()
	{
		Do ("MainMenuScript.PlayButtonClicked");
		Assert.True (Shown ("ModeSelection"));
		Assert.False (Shown ("MainMenuButtons"));
		Do ("MainMenuScript.OnModeSelectionBack");
		Assert.False (Shown ("ModeSelection"));
		Assert.True (Shown ("MainMenuButtons"));
	}

	[Fact]
	public void EachModeIsSavedAndShowsAnAdBeforeLevelSelection ()
	{
		// The ad line must come directly before the scene line, so the interstitial is checked to
		// show before LevelSelection loads.
		Assert.Contains ("AdMob: interstitial shown\nScene: LevelSelection", Did ("MainMenuScript.TimeTrialModeClicked"));
		Assert.Equal (1, Pref ("SelectedMode"));
		Do ("LevelSelectionScript.BackButtonClicked");
		Assert.Contains ("AdMob: interstitial shown\nScene: LevelSelection", Did ("MainMenuScript.ArcadeModeClicked"));
		Assert.Equal (2, Pref ("SelectedMode"));
	}

	[Fact]
	public void SettingsToggleSoundAndMusicAndSaveTheControls ()
	{
		Do ("MainMenuScript.OnSettingClicked", "MainMenuScript.OnSoundToggleButtonClick");
		Assert.True (Shown ("SettingDialog"));
		// The sound toggle stores 1 while SoundOn is hidden, so 1 means off here and 0 means on,
		// as checked further down.
		Assert.Equal (1, Pref ("Sound"));
		Assert.False (Shown ("SoundOn"));
		var musicOff = Did ("MainMenuScript.OnMusicToggleButtonClick");
		Assert.Contains ("Sound: MUSIC stops", musicOff);
		// Turning music off must not play the button-click sound.
		Assert.DoesNotContain ("buttonclick", musicOff);
		Assert.Equal (1, Pref ("Music"));
		Assert.False (Shown ("MusicOn"));
		Do ("MainMenuScript.OnMusicToggleButtonClick", "MainMenuScript.OnSoundToggleButtonClick", "MainMenuScript.UserControlsSelection tilt");
		Assert.Equal (0, Pref ("Sound"));
		Assert.Equal (0, Pref ("Music"));
		Assert.True (Shown ("SoundOn") && Shown ("MusicOn"));
		Assert.True (GameObject.Find ("MUSIC").GetComponent<AudioSource> ().isPlaying);
		Assert.Contains ("UserControls=\"tilt\"", Player.Status ());
		Assert.Contains ("buttonclick plays", Did ("MainMenuScript.OnSettingBackButtonClicked"));
		Assert.False (Shown ("SettingDialog"));
		Assert.True (Shown ("MainMenuButtons"));
	}

	[Fact]
	public void EscapeOrQuitOpensTheExitDialogWithAnAd ()
	{
		Assert.Contains ("Unity Ads: video shown", Did ("key Escape"));
		Assert.True (Shown ("ExitDialog"));
		Assert.False (Shown ("MainMenuButtons"));
		Do ("MainMenuScript.NoButtonClicked");
		Assert.False (Shown ("ExitDialog"));
		Assert.True (Shown ("MainMenuButtons"));
		// With noFill set, Unity Ads has no video, and the quit path is expected to show an AdMob
		// interstitial instead.
		Advertisement.noFill = true;
		Assert.Contains ("AdMob: interstitial shown", Did ("MainMenuScript.QuitButtonClicked"));
		Assert.True (Shown ("ExitDialog"));
		Do ("MainMenuScript.YesButtonClicked");
		Assert.True (Application.isQuitting);
	}

	[Fact]
	public void RewardedVideoGives500CoinsWhileEitherNetworkHasOne ()
	{
		Assert.True (Shown ("VideoButton"));
		Do ("MainMenuScript.GetRewardedVideo");
		// Each rewarded video adds 500 coins. The second one comes from AdMob and brings the total
		// to 1000, after which the button hides and a third call adds nothing.
		Assert.Equal (500, Pref ("UserCash"));
		Advertisement.noFill = true;
		Assert.Contains ("AdMob: rewarded video shown", Did ("MainMenuScript.GetRewardedVideo"));
		Assert.Equal (1000, Pref ("UserCash"));
		Assert.Equal ("1000", TextOf ("Cash"));
		Assert.False (Shown ("VideoButton"));
		Do ("MainMenuScript.GetRewardedVideo");
		Assert.Equal (1000, Pref ("UserCash"));
	}

	[Fact]
	public void SignInButtonSwitchesAndTheScreensNeedSignIn ()
	{
		Assert.Contains ("Play Games: showing leaderboard", Did ("MainMenuScript.OnHighScores"));
		Assert.Contains ("Play Games: showing achievements", Did ("MainMenuScript.OnAchievements"));
		PlayerPrefs.SetInt ("UserCash", 300);
		// The reported score equals the saved UserCash value.
		Assert.Contains ("Play Games: reported score 300", Did ("MainMenuScript.PostLeaderboardScore"));
		Do ("MainMenuScript.OnSignIn");
		// OnSignIn toggles the state, so a signed-in user is signed out and the two screens then
		// show nothing.
		Assert.False (Social.localUser.authenticated);
		Assert.DoesNotContain ("showing", Did ("MainMenuScript.OnHighScores", "MainMenuScript.OnAchievements"));
		Do ("MainMenuScript.OnSignIn");
		Assert.True (Social.localUser.authenticated);
	}

	[Fact]
	public void PlayGamesRulesSkipWhatIsSignedOutRepeatedOrNotHigher ()
	{
		var games = GameManagerGPGS.Instance;
		var reported = PlayGamesPlatform.Instance.reported;
		games.Authenticate ();
		Assert.Contains ("Ignoring repeated call", Log);
		games.SignOut ();
		games.UnlockAchievement ("first");
		PlayerPrefs.SetInt ("UserCash", 20);
		games.PostToLeaderboard ();
		Assert.Empty (reported);
		games.Authenticate ();
		games.UnlockAchievement ("first");
		games.UnlockAchievement ("first");
		games.PostToLeaderboard ();
		games.PostToLeaderboard ();
		PlayerPrefs.SetInt ("UserCash", 10);
		games.PostToLeaderboard ();
		// Only two entries remain: the unlock while signed out, the repeated unlock, the repeated
		// score of 20 and the lower score of 10 are all skipped.
		Assert.Equal (new[] { "achievement first at 100%", "score 20 on YOUR_LEADERBOARD_ID" }, reported);
	}

	[Fact]
	public void PromoAndMoreAppsOpenTheirStorePages ()
	{
		Assert.Contains ("Opening market://details?id=", Did ("MainMenuScript.PromoClicked"));
		Assert.Contains ("Opening https://play.google.com/store/apps/dev?id=", Did ("MainMenuScript.MoreAppsButtonClicked"));
	}
}
