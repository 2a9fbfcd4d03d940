/*
 * Runs a level. Awake turns on the chosen vehicle, and Start freezes time until the objective
 * dialog's OK button sets isGameStarted and restores time. Update then counts LevelTime down,
 * unless PauseMenuScript reports a pause, and calls ShowGameOver once when it runs out.
 * ShowGameComplete pays the level reward, unlocks the next level, posts cash to the leaderboard
 * and opens the complete dialog. Both ends show an interstitial and open their dialog half a
 * second later, then freeze time again. The static flags are shared with the other dialog scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class GameplayScript : MonoBehaviour {
	public GameObject[] GameButtons;
	public GameObject allcontrols;
	public static bool isGameStarted;
	public static bool isGameComplete;
	public Text TimeText;
	public float LevelTime;
   
   


	private float currentTime;
	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	public Text RewardText;
	public GameObject pausedialouge;
	public GameObject nitrobutton;
	public GameObject resetbutton;
	public AudioSource nitrobuttonsound;
	public GameObject Controls;
	int selectedmode;
	public static int mycash;
	public GameObject pleaseWaitimage;
	/// <summary>
	/// SelectedBus is 1-based, so a value of 3 turns on child 2 of the Bicycles object.
	/// </summary>
	void Awake()
	{
		int busval = PlayerPrefs.GetInt ("SelectedBus");
		Debug.Log (" Vehicle Selected " + (busval - 1));
		GameObject.Find ("Bicycles").transform.GetChild (busval-1).gameObject.SetActive (true);

		print (SceneManager.GetActiveScene ().name);

	}

	public void HideControls()
	{
		Controls.SetActive (false);
	}

	public void ShowControls()
	{
		Controls.SetActive (true);
	}

	// Use this for initialization
	void Start () {
        // Time stays frozen until ObjectiveDialogScript.OkButtonClicked sets timeScale back to 1.
        Time.timeScale = 0;
		isGameStarted = false;
		isGameComplete = false;

		if(PlayerPrefs.GetInt("Music") == 0)
		GameObject.Find("GPSound").GetComponent<AudioSource>().Play();
		selectedmode = PlayerPrefs.GetInt ("SelectedMode", 0);

		// Mode 1, time trial, hides the checkpoints. Mode 2, arcade, hides the timer object that
		// holds TimeTrialScript.
		if (selectedmode == 1) {
			GameObject.Find ("checkpoints").SetActive (false);
		}
		if (selectedmode == 2) {
			FindObjectOfType<TimeTrialScript> ().transform.parent.gameObject.SetActive (false);
		}
		if (selectedmode == 3) {
		}
		HideGameButtons ();
		currentTime = LevelTime;
	}

	public void HideGameButtons()
	{
		allcontrols.SetActive (false);
	}

	public void ShowGameButtons()
	{
		allcontrols.SetActive (true);
		int cont = PlayerPrefs.GetInt ("Controls", 2);
	}

	// Update is called once per frame
	void Update () {
		// The countdown only runs after the game starts and while it is not paused. The else
		// branch fires only once, because it sets isGameComplete, which its own condition then
		// rules out.
		if (isGameStarted && currentTime > 0  && PauseMenuScript.isGamePaused == false) {
			currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds (currentTime);
		} else if (isGameStarted && !isGameComplete && currentTime <= 0 && PauseMenuScript.isGamePaused == false) {
			isGameComplete = true;
			ShowGameOver ();
		}
	}

	public void ShowGameOver()
	{
		HideGameButtons ();

		if(PlayerPrefs.GetInt("Music") == 0)
		GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();

		if(PlayerPrefs.GetInt("Music") == 0)
		GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();

		print ("Call to admob ad");
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

		// Invoke runs on scaled time, and time is still running here, so the dialog opens 0.5 s
		// later and then freezes time.
		Invoke ("showfaildialouge", 0.5f);
	}

	void showfaildialouge()
	{
		pleaseWaitimage.SetActive (false);
		GameFailDialog.SetActive (true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// The reward is 1000 times the current level, so finishing level 4 adds 4000 to UserCash and
	/// shows 4000. The new total is saved before PostToLeaderboard, which reads UserCash from
	/// PlayerPrefs.
	/// </summary>
	public void ShowGameComplete()
	{
		int curmode=	PlayerPrefs.GetInt("SelectedMode");
		int totallevels = PlayerPrefs.GetInt ("totalLevels"+curmode, 1);

		int currentlevel = PlayerPrefs.GetInt ("CurrentLevel"+curmode, 1);
		Debug.Log ("Curren Level " + currentlevel);
		int val = PlayerPrefs.GetInt ("UserCash");
		mycash = PlayerPrefs.GetInt ("mycash");

			val += 1000 * (currentlevel);
		RewardText.text = (1000 * (currentlevel)).ToString();
		


		PlayerPrefs.SetInt ("UserCash",val);	
		print (PlayerPrefs.GetInt ("UserCash"));

			GameManagerGPGS.Instance.PostToLeaderboard ();

		// The next level unlocks only when the finished level is the highest unlocked one. For
		// example, with totalLevels 4, finishing level 4 raises it to 5, but replaying level 2
		// leaves it unchanged.
		if (currentlevel == totallevels) {
			totallevels++;
			PlayerPrefs.SetInt ("totalLevels"+curmode, totallevels);
			Debug.Log ("Total Level unlocked Inside " + PlayerPrefs.GetInt ("totalLevels"+curmode) + "selected Mode" + selectedmode);
		}

		if(PlayerPrefs.GetInt("Music") == 0)
		GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
		if(PlayerPrefs.GetInt("Music") == 0)
		GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();

		int adval = PlayerPrefs.GetInt ("AdCallNoComp", 0);
		print ("Call to admob ad");
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke ("showcompdialouge", 0.5f);


	}

	/// <summary>
	/// Achievement unlocks and milestone bonuses apply only to the scenes Level3, Level6, Level9,
	/// Level12 and Level15. The bonus is added to UserCash on top of the level reward.
	/// </summary>
	void showcompdialouge()
	{
		pleaseWaitimage.SetActive (false);
		GameCompleteDialog.SetActive (true);
		Time.timeScale = 0;

		if (SceneManager.GetActiveScene ().name == "Level3") {
			print ("Novice Unlocked");
			GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LEVEL3");
			int val = PlayerPrefs.GetInt ("UserCash");
			val += 2000;
			PlayerPrefs.SetInt ("UserCash", val);
		} else if (SceneManager.GetActiveScene ().name == "Level6") {
			GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LEVEL6");
			int val = PlayerPrefs.GetInt ("UserCash");
			val += 5000;
			PlayerPrefs.SetInt ("UserCash", val);
		} else if (SceneManager.GetActiveScene ().name == "Level9") {
			GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LEVEL9");
			int val = PlayerPrefs.GetInt ("UserCash");
			val += 10000;
			PlayerPrefs.SetInt ("UserCash", val);
		} else if (SceneManager.GetActiveScene ().name == "Level12") {
			GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LEVEL12");
			int val = PlayerPrefs.GetInt ("UserCash");
			val += 15000;
			PlayerPrefs.SetInt ("UserCash", val);
		} else if (SceneManager.GetActiveScene ().name == "Level15") {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LEVEL15");
			int val = PlayerPrefs.GetInt ("UserCash");
			val += 20000;
			PlayerPrefs.SetInt ("UserCash", val);
		}
	}

	/// <summary>
	/// The cast truncates before dividing. For example, 125.7 becomes 125, which gives 2 minutes
	/// and 5 seconds and is shown as "2 : 05".
	/// </summary>
	string ToMinuteSeconds(float time)
	{
		int minute = (int)time / 60;
		int seconds = (int)time % 60;

		if(seconds < 10)
			return minute + " : 0" + seconds;
		else
			return minute + " : " + seconds;
	}

	/// <summary>
	/// Freezes time and shows an ad before opening the pause dialog.
	/// </summary>
	public void pausebuttonclicked()
	{
		
		PlayClickSound();
		HideGameButtons ();

		Time.timeScale=0;

		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
		pausedialouge.SetActive (true);


	}

	/// <summary>
	/// The nitro sound plays only while the button is held down.
	/// </summary>
	public void NitroButtonClickedDown()
	{
		
		nitrobuttonsound.Play ();
	}

	public void NitroButtonClickedUp()
	{
		
		nitrobuttonsound.Stop ();
	}

	private void PlayClickSound()
	{
		if (PlayerPrefs.GetInt ("Sound") == 0)
			GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		else
		{
		}
	}
}
