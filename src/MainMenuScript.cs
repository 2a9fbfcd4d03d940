/*
 * Drives the main menu. Static fields keep the logo animation and Play Games sign-in to the first
 * visit in a process. PlayerPrefs hold cash, the rate-dialog counter, and the sound and music
 * settings, where 0 means on. Picking a mode writes SelectedMode, which later scenes use as a key
 * suffix, and loads level selection. Rewarded videos come from Unity Ads first and AdMob second,
 * and each pays 500 cash.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Firebase;
public class MainMenuScript : MonoBehaviour {

	public GameObject MainMenuButtons;
	public GameObject SettingDialog;
	public GameObject ModeSelection;
	public GameObject RateUsDialog;

	public GameObject ExitDialog;
	private bool sound = true;

	/// <summary>
	/// A static value survives scene reloads, so the logo animation plays only on the first menu
	/// visit and later visits end it at once.
	/// </summary>
	static int startlogoval=0;
	public Text cashText;
	public GameObject VideoButton;
	/// <summary>
	/// Automatic sign-in is tried only on the first Start in a process. After that, only OnSignIn
	/// triggers it.
	/// </summary>
	private static bool sAutoAuthenticate = true;
	private Texture orignal;

    // When the app starts, check to make sure that we have
    // the required dependencies to use Firebase, and if not,
    // add them if possible.
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
	void Awake()
	{
		cashText.text=" "+PlayerPrefs.GetInt("UserCash");

	}

	void Start ()
	{  Time.timeScale = 1;
		if (startlogoval == 0) {
			
			FindObjectOfType<ImageScript>().enabled=true;
			FindObjectOfType<RotateAroundScript>().enabled=false;

			startlogoval = 1;
		} else if (startlogoval == 1) {
			FindObjectOfType<ImageScript>().endimage();
		}

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false); 
		RateUsDialog.SetActive (false);
		ExitDialog.SetActive (false);
	

		// The counter starts at 1 and is raised after the check, so the dialog opens on the third
		// visit, then the sixth and so on. Setting AlreadyRated to 1 in LikeButtonClicked stops
		// it.
		int showratedialouge = PlayerPrefs.GetInt ("ShowRateDialog", 1);
		int ratingclicked = PlayerPrefs.GetInt ("AlreadyRated");
		if (ratingclicked == 0) {
			if (showratedialouge % 3 == 0) {
				ShowRateDialog ();
			}
		}

		if (PlayerPrefs.GetInt ("Music") == 0)
			GameObject.Find ("MUSIC").GetComponent<AudioSource> ().Play ();

		showratedialouge++;
		PlayerPrefs.SetInt ("ShowRateDialog", showratedialouge);

		if (sAutoAuthenticate) {
			GameManagerGPGS.Instance.Authenticate ();
			sAutoAuthenticate = false;
		}

        // Analytics collection is enabled only if the async dependency check reports Available;
        // any other status is logged as an error.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            dependencyStatus = task.Result;

            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
        FindObjectOfType<GoogleMobileAdsDemoScript>().RequestRewardBasedVideo();
    }

    void InitializeFirebase()
    {
        Debug.Log("Enabling data collection.");
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }

    public void OnSignIn()
	{
		if (GameManagerGPGS.Instance.Authenticated)
			GameManagerGPGS.Instance.SignOut ();
		else
			GameManagerGPGS.Instance.Authenticate ();
    }

	public void OnHighScores()
	{
		Debug.Log ("Leaderboard Call");
		
			GameManagerGPGS.Instance.ShowLeaderboardUI ();
	}

	public void OnAchievements()
		{
		Debug.Log ("Achievement Call");
		
		GameManagerGPGS.Instance.ShowAchievementsUI ();
	}

	/// <summary>
	/// With Unity Ads, the 500 coins are paid in HandleShowResult, and only if the video finishes.
	/// With the AdMob fallback, they are saved and shown before the video is displayed.
	/// </summary>
	public void GetRewardedVideo()
	{
		
		
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		} 
        else if (FindObjectOfType<GoogleMobileAdsDemoScript>().IsRewardedVideoHasBeenLoaded()) 
        {
			int val = PlayerPrefs.GetInt ("UserCash");
			val += 500;
			PlayerPrefs.SetInt ("UserCash",val);
			cashText.text=""+val;
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowRewardedVideo();
		}

    }

	/// <summary>
	/// Only the Finished result pays; a skipped or failed ad just logs.
	/// </summary>
	private void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
				int val = PlayerPrefs.GetInt ("UserCash");
				val += 500;
				PlayerPrefs.SetInt ("UserCash", val);
				cashText.text = "" + val;
				break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	public void UnlockAchievements()
	{
	}


	public void PostLeaderboardScore()
	{
		GameManagerGPGS.Instance.PostToLeaderboard ();
	}

	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
		{
			ShowExitDialog();
		}
		// The video button is shown while either ad provider has something loaded. IsReady with no
		// argument checks the default placement, not rewardedVideo.
		if(Advertisement.IsReady()) 
        {
			VideoButton.SetActive (true);
		}
        else if(FindObjectOfType<GoogleMobileAdsDemoScript>().IsRewardedVideoHasBeenLoaded())
        {
            VideoButton.SetActive(true);
        }
        else 
        {
			VideoButton.SetActive (false);
		}

	}

	public void PlayButtonClicked()
	{
		PlayClickSound();

		MainMenuButtons.SetActive(false);
		ModeSelection.SetActive (true);
	}

	public void OnSettingClicked()
	{
		PlayClickSound();
		SettingDialog.SetActive (true);
	
			MainMenuButtons.SetActive(false);
	}

	public void OnSettingBackButtonClicked()
	{
		PlayClickSound();
		SettingDialog.SetActive(false);
		MainMenuButtons.SetActive (true);
	}

	public void UserControlsSelection( string controlsactive)
	{
		PlayClickSound();
		PlayerPrefs.SetString ("UserControls", controlsactive);
	}

	public void PromoClicked()
	{
		PlayClickSound();
		Application.OpenURL("market://details?id=com.ralvevel.extremecarstunts2019");
	}

	public void OnModeSelectionBack()
	{
		PlayClickSound();
		
		MainMenuButtons.SetActive(true);
		ModeSelection.SetActive (false);

	}

	/// <summary>
	/// SelectedMode 1 is time trial and 2 is arcade. Level selection and gameplay read it, and it
	/// is appended to the CurrentLevel and totalLevels keys.
	/// </summary>
	public void TimeTrialModeClicked()
	{
		PlayClickSound();
		PlayerPrefs.SetInt ("SelectedMode",1);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("LevelSelection");
	}

	public void ArcadeModeClicked()
	{
		PlayClickSound();
		PlayerPrefs.SetInt ("SelectedMode",2);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("LevelSelection");
	}

	public void ShowRateDialog()
	{
		PlayClickSound();
		RateUsDialog.SetActive(true);
	}
	public void LikeButtonClicked()
	{
		PlayerPrefs.SetInt ("AlreadyRated",1);
		PlayClickSound();
		RateUsDialog.SetActive(false);
		Application.OpenURL("market://details?id=com.ralvevel.bmx.stunts.racer2017.racingfever");
	}

	public void LaterButtonClicked()
	{
		PlayClickSound();
		RateUsDialog.SetActive(false);
	}

	/// <summary>
	/// Hides the menu buttons behind the exit dialog and shows an ad first.
	/// </summary>
	public void ShowExitDialog()
	{
		MainMenuButtons.SetActive(false);
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else 
        {
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		ExitDialog.SetActive(true);
	}

	public void YesButtonClicked()
	{
		PlayClickSound();
			Application.Quit ();
	}

	public void NoButtonClicked()
	{
		PlayClickSound();
		MainMenuButtons.SetActive(true);
		ExitDialog.SetActive(false);
	}

	public void QuitButtonClicked()
	{
		PlayClickSound();
		
		ShowExitDialog();
	}

	public void MoreAppsButtonClicked()
	{
		PlayClickSound();
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	private void PlayClickSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0)
			GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		else
		{
		}
	}

	/// <summary>
	/// The click sound plays before the toggle, so it follows the old setting: switching sound off
	/// still clicks, but switching it on does not. Child 0 of the clicked button is the on
	/// indicator.
	/// </summary>
	public void OnSoundToggleButtonClick()
	{
		PlayClickSound();

		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			PlayerPrefs.SetInt("Sound", 1);
			Debug.Log("Sound Off");
			EventSystem.current.currentSelectedGameObject.transform.GetChild (0).gameObject.SetActive (false);
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 0);
			Debug.Log("Sound On");
			EventSystem.current.currentSelectedGameObject.transform.GetChild (0).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Music starts or stops at once and the choice is saved, with 1 meaning off.
	/// </summary>
	public void OnMusicToggleButtonClick()
	{
		PlayClickSound();

		if(PlayerPrefs.GetInt("Music") == 0)
		{
			EventSystem.current.currentSelectedGameObject.transform.GetChild (0).gameObject.SetActive (false);
			PlayerPrefs.SetInt("Music", 1);
			Debug.Log("music Off");
			GameObject.Find("MUSIC").GetComponent<AudioSource>().Stop();
		}
		else
		{
			GameObject.Find("MUSIC").GetComponent<AudioSource>().Play();
			PlayerPrefs.SetInt("Music", 0);
			Debug.Log("music On");
			EventSystem.current.currentSelectedGameObject.transform.GetChild (0).gameObject.SetActive (true);
		}
	}
}
