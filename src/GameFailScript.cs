/*
 * Handles the fail dialog's buttons. Restart reloads the current scene, and home shows an ad and
 * then loads the main menu; both unfreeze time first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class GameFailScript : MonoBehaviour {
	
	public void RestartButtonClicked()
	{
		Time.timeScale = 1.0f;
		
		PlayClickSound();
		Application.LoadLevel (Application.loadedLevel);
	}

	public void HomeButtonClicked()
	{
		PlayClickSound();
		Time.timeScale = 1.0f;

		// A ready Unity ad is shown if there is one; otherwise the AdMob interstitial is
		// requested.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		Application.LoadLevel ("MainMenu");
	}
	private void PlayClickSound()
	{
		// A Sound value of 0 means on, and an unset key reads as 0, so clicks play by default.
		if (PlayerPrefs.GetInt ("Sound") == 0)
			GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		else
		{
		}
	}
}
