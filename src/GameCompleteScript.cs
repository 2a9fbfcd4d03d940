/*
 * Handles the level-complete dialog's buttons: go to the next level of the current mode, return to
 * the main menu, or replay the scene. Each button resets time scale to 1 because the dialog is
 * shown with time frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameCompleteScript : MonoBehaviour {
	int currentLevel;
	int currentMode;


	void OnStart()
	{
	}
		
	public void NextButtonClicked()
	{
		PlayClickSound();
		Time.timeScale = 1.0f;

		currentMode=PlayerPrefs.GetInt("SelectedMode");
		// Progress is kept per mode, so mode 2 reads the key CurrentLevel2, with level 1 as the
		// default.
		currentLevel=PlayerPrefs.GetInt("CurrentLevel"+currentMode,1);
		// The next level is saved before loading; after the last level, 20, the player goes to
		// the main menu.
		currentLevel++;
		PlayerPrefs.SetInt("CurrentLevel"+currentMode,currentLevel);

		if(currentLevel<=20)
		{
			 SceneManager.LoadScene("Level"+currentLevel,LoadSceneMode.Single);
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
		
		Debug.Log("Going to call level "+currentLevel);
	}


	public void HomeButtonClicked()
	{
			PlayClickSound();
			Time.timeScale = 1.0f;
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
            Application.LoadLevel ("MainMenu");

	}

	public void RestartButtonClicked()
	{
		Time.timeScale = 1.0f;

		PlayClickSound();
		Application.LoadLevel (Application.loadedLevel);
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
