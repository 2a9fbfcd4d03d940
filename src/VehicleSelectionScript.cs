using UnityEngine;

/// <summary>
/// Saves the chosen vehicle under "SelectedBus", 1-based as GameplayScript reads it, and loads the
/// level chosen in level selection.
/// </summary>
public class VehicleSelectionScript : MonoBehaviour {

	public void VehicleButtonClicked(int vehicle)
	{
		PlayClickSound();
		PlayerPrefs.SetInt ("SelectedBus", vehicle + 1);

		int currentmode = PlayerPrefs.GetInt ("SelectedMode");
		Application.LoadLevel ("Level" + PlayerPrefs.GetInt ("CurrentLevel" + currentmode, 1));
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
