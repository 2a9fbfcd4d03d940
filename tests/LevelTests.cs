/*
 * Level-flow tests, each run on a fresh game set up by GameTest. They drive the game through
 * Player.Run commands and then check the scene name, PlayerPrefs, what GameObject.Find sees and
 * what was printed. Play takes the game from the main menu to a level's objective dialog, and
 * Finish takes it to a completed level. Some tests set or read the stub services directly, through
 * Advertisement.noFill and PlayGamesPlatform.Instance.reported. Checks on Did output also depend
 * on the order in which lines are printed.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest {

	static void Finish ()
	{
		// ShowGameComplete is called as a command after OK starts play; half a second is 10 frames
		// at 0.05 s, enough for the delayed dialog to appear.
		Do ("ObjectiveDialogScript.OkButtonClicked", "GameplayScript.ShowGameComplete", "wait 0.5");
	}

	// The level's end dialog shows half a second later and freezes the game.
	static void ShowsHalfASecondLater (string dialog)
	{
		Assert.False (Shown (dialog));
		Do ("wait 0.5");
		Assert.True (Shown (dialog));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LevelSelectionShowsTheModeAndHidesALockPerUnlockedLevelUpTo20 ()
	{
		PlayerPrefs.SetInt ("totalLevels1", 3);
		Do ("MainMenuScript.TimeTrialModeClicked");
		Assert.True (Shown ("TimeTrialImage"));
		Assert.False (Shown ("ArcadeImage"));
		// FindObjectsOfType skips inactive objects, so 17 of the 20 locks stay active when 3
		// levels are unlocked; CurrentLevel1 becomes the highest unlocked level.
		Assert.Equal (17, UnityEngine.Object.FindObjectsOfType<Image> ().Count (i => i.name == "Lock"));
		Assert.Equal (3, Pref ("CurrentLevel1"));

		PlayerPrefs.SetInt ("totalLevels2", 25);
		Do ("LevelSelectionScript.BackButtonClicked", "MainMenuScript.ArcadeModeClicked");
		Assert.True (Shown ("ArcadeImage"));
		Assert.False (Shown ("TimeTrialImage"));
		// 25 unlocked levels exceed the 20 locks, so no Lock object stays active.
		Assert.False (Shown ("Lock"));
		Assert.Equal (25, Pref ("CurrentLevel2"));
		Assert.DoesNotContain ("Error", Log);
	}

	[Fact]
	public void LevelButtonSavesTheLevelAndOpensVehicleSelectionAfterAnAd ()
	{
		Do ("MainMenuScript.TimeTrialModeClicked");
		// Called directly rather than through Do, so no frame runs: the Loading image and the
		// pending load can be checked before the scene changes, and wait 0.1 (two frames) then
		// performs the load.
		Find<LevelSelectionScript> ().LevelButtonClicked (4);
		Assert.Equal (5, Pref ("CurrentLevel1"));
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Assert.Contains ("AdMob: interstitial shown\nScene: VehicleSelection", Did ("wait 0.1"));
	}

	[Fact]
	public void BackFromLevelSelectionShowsAnAdAndTheMainMenu ()
	{
		Do ("MainMenuScript.TimeTrialModeClicked");
		Assert.Contains ("AdMob: interstitial shown\nScene: MainMenu", Did ("LevelSelectionScript.BackButtonClicked"));
	}

	[Fact]
	public void VehicleButtonSavesTheVehicleAndLoadsTheChosenLevel ()
	{
		// Button index 6 is Level7, and vehicle index 2 is saved 1-based as 3.
		Do ("MainMenuScript.ArcadeModeClicked", "LevelSelectionScript.LevelButtonClicked 6", "VehicleSelectionScript.VehicleButtonClicked 2");
		Assert.Equal (3, Pref ("SelectedBus"));
		Assert.Equal ("Level7", Scene);
	}

	[Theory]
	[InlineData ("TimeTrial", "Timer", "checkpoints", "Reached Final Destination WithIn    Time Limit")]
	[InlineData ("Arcade", "checkpoints", "Timer", "Get All Checkpoints And Reached At Destination")]
	public void LevelStartsFrozenWithTheModesObjectiveUntilOk (string mode, string shown, string hidden, string objective)
	{
		Play (mode, 1);
		// Play picks vehicle index 1, saved as SelectedBus 2, so only Bicycle2 is activated.
		Assert.True (Shown ("Bicycle2"));
		Assert.False (Shown ("Bicycle1"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown (shown));
		Assert.False (Shown (hidden));
		Assert.Equal (objective, TextOf ("ObjectiveText"));
		Assert.False (Shown ("GameButtons"));
		Do ("ObjectiveDialogScript.OkButtonClicked");
		Assert.Equal (1, Time.timeScale);
		Assert.True (GameplayScript.isGameStarted);
		Assert.True (Shown ("GameButtons"));
		Assert.False (Shown ("ObjectiveDialog"));
	}

	[Fact]
	public void TimerCountsDownAndFailsTheLevelOnceAtZero ()
	{
		Play ("TimeTrial", 1);
		Do ("ObjectiveDialogScript.OkButtonClicked", "wait 1");
		Assert.Equal ("1 : 28", TextOf ("TimeText"));
		// Splitting on the sound's log line and skipping the first piece counts how often the
		// sound played during 90 more seconds (1800 frames); Single requires exactly one failure.
		Assert.Single (Did ("wait 90").Split ("LevelFailsound plays").Skip (1));
		Assert.True (Shown ("GameFailDialog"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesWithAnAdAndResumeCarriesOn ()
	{
		Play ("TimeTrial", 1);
		Do ("ObjectiveDialogScript.OkButtonClicked");
		// While paused, timeScale 0 makes RunFrame's deltaTime 0, so the timer still reads 1 : 29
		// after a second of frames; after resuming, the same wait brings it to 1 : 28.
		Assert.Contains ("Unity Ads: video shown", Did ("GameplayScript.pausebuttonclicked", "wait 1"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("PauseDialog") && PauseMenuScript.isGamePaused);
		Assert.False (Shown ("GameButtons"));
		Assert.Equal ("1 : 29", TextOf ("TimeText"));
		Do ("PauseMenuScript.ResumeButtonClicked", "wait 1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("PauseDialog") || PauseMenuScript.isGamePaused);
		Assert.True (Shown ("GameButtons"));
		Assert.Equal ("1 : 28", TextOf ("TimeText"));
	}

	[Fact]
	public void NitroSoundPlaysWhileHeldAndControlsHideAndShow ()
	{
		Play ("Arcade", 1);
		Do ("ObjectiveDialogScript.OkButtonClicked", "GameplayScript.NitroButtonClickedDown");
		Assert.True (Find<GameplayScript> ().nitrobuttonsound.isPlaying);
		Do ("GameplayScript.NitroButtonClickedUp", "GameplayScript.HideControls");
		Assert.False (Find<GameplayScript> ().nitrobuttonsound.isPlaying);
		Assert.False (Shown ("Controls"));
		Do ("GameplayScript.ShowControls");
		Assert.True (Shown ("Controls"));
	}

	[Fact]
	public void CompletingTheHighestLevelRewardsPostsUnlocksAndShowsTheDialog ()
	{
		// With totalLevels1 at 2, level 2 is the highest unlocked, so finishing it raises
		// totalLevels1 to 3, and 2000 goes to UserCash, RewardText and the reported score.
		PlayerPrefs.SetInt ("totalLevels1", 2);
		Play ("TimeTrial", 2);
		Do ("ObjectiveDialogScript.OkButtonClicked");
		var done = Did ("GameplayScript.ShowGameComplete");
		Assert.Equal (2000, Pref ("UserCash"));
		Assert.Equal ("2000", Find<GameplayScript> ().RewardText.text);
		Assert.Contains ("Play Games: reported score 2000", done);
		Assert.Equal (3, Pref ("totalLevels1"));
		Assert.Contains ("Sound: GPSound stops\nSound: LevelCompleteSound plays", done);
		Assert.Contains ("AdMob: interstitial shown", done);
		ShowsHalfASecondLater ("GameCompleteDialog");
	}

	[Fact]
	public void ALevelBelowTheHighestUnlocksNothingAndAMilestoneAddsItsBonus ()
	{
		PlayerPrefs.SetInt ("totalLevels1", 5);
		Play ("TimeTrial", 3);
		Finish ();
		Assert.Equal (5, Pref ("totalLevels1"));
		// Level 3 with 5 levels unlocked leaves totalLevels1 unchanged; the cash expected is 3000
		// plus a 2000 milestone bonus, and the level-3 achievement is reported complete.
		Assert.Equal (3000 + 2000, Pref ("UserCash"));
		Assert.Contains ("achievement YOUR_ACHIEVEMENT_ID_LEVEL3 at 100%", PlayGamesPlatform.Instance.reported);
	}

	[Fact]
	public void FailingPlaysTheFailSoundAndShowsTheDialogHalfASecondLater ()
	{
		Play ("TimeTrial", 1);
		Do ("ObjectiveDialogScript.OkButtonClicked");
		var over = Did ("GameplayScript.ShowGameOver");
		Assert.False (Shown ("GameButtons"));
		Assert.Contains ("Sound: GPSound stops\nSound: LevelFailsound plays", over);
		Assert.Contains ("AdMob: interstitial shown", over);
		ShowsHalfASecondLater ("GameFailDialog");
	}

	[Fact]
	public void CompleteDialogGoesToTheNextLevelRestartsOrGoesHome ()
	{
		Play ("Arcade", 1);
		Finish ();
		Do ("GameCompleteScript.NextButtonClicked");
		Assert.Equal ("Level2", Scene);
		// In arcade mode Next stores the new level under CurrentLevel2, the key
		// VehicleSelectionScript reads for mode 2.
		Assert.Equal (2, Pref ("CurrentLevel2"));
		Finish ();
		Assert.Contains ("Scene: Level2", Did ("GameCompleteScript.RestartButtonClicked"));
		Assert.True (Shown ("ObjectiveDialog"));
		Finish ();
		Assert.Contains ("AdMob: interstitial shown\nScene: MainMenu", Did ("GameCompleteScript.HomeButtonClicked"));
		// The finished level left timeScale at 0, so going home must set it back to 1.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void NextAfterLevel19IsLevel20AndAfterLevel20TheMainMenu ()
	{
		Play ("Arcade", 19);
		Finish ();
		Do ("GameCompleteScript.NextButtonClicked");
		Assert.Equal ("Level20", Scene);
		Finish ();
		Do ("GameCompleteScript.NextButtonClicked");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void FailDialogRestartsOrGoesHomeWithUnityAdsElseAdMob ()
	{
		Play ("TimeTrial", 4);
		Do ("ObjectiveDialogScript.OkButtonClicked", "GameplayScript.ShowGameOver", "wait 0.5");
		Assert.Contains ("Scene: Level4", Did ("GameFailScript.RestartButtonClicked"));
		Assert.True (Shown ("ObjectiveDialog"));
		Do ("ObjectiveDialogScript.OkButtonClicked", "GameplayScript.ShowGameOver", "wait 0.5");
		Assert.Contains ("Unity Ads: video shown\nScene: MainMenu", Did ("GameFailScript.HomeButtonClicked"));

		// GameTest resets this static flag for each test; with it set, IsReady is false and Home
		// must fall back to the AdMob interstitial.
		Advertisement.noFill = true;
		Play ("TimeTrial", 4);
		Do ("ObjectiveDialogScript.OkButtonClicked", "GameplayScript.ShowGameOver", "wait 0.5");
		Assert.Contains ("AdMob: interstitial shown\nScene: MainMenu", Did ("GameFailScript.HomeButtonClicked"));
	}
}
