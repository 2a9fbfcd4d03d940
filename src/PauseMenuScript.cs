using UnityEngine;

/// <summary>
/// The pause dialog; GameplayScript freezes the game and shows it, and its resume button carries
/// on.
/// </summary>
public class PauseMenuScript : MonoBehaviour {
	public static bool isGamePaused;

	void Update ()
	{
		isGamePaused = true;
	}

	public void ResumeButtonClicked()
	{
		PlayClickSound();
		Time.timeScale = 1.0f;
		isGamePaused = false;
		gameObject.SetActive (false);
		FindObjectOfType<GameplayScript> ().ShowGameButtons ();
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
