/*
 * Shows the objective for the selected mode and starts play when the player confirms. The OK
 * button restores time, sets GameplayScript.isGameStarted and shows the game controls, which
 * starts the countdown in GameplayScript.Update. Modes other than 1 and 2 leave the text
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogScript : MonoBehaviour {
	public GameObject ObjectiveDialog;
	int selectedmode;
	// Use this for initialization
	void Start () {
		selectedmode = PlayerPrefs.GetInt ("SelectedMode", 0);
		if (GameObject.Find ("ObjectiveText")) {
			if(selectedmode == 1)
			{
				GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = "Reached Final Destination WithIn    Time Limit";
			}
			else if(selectedmode == 2)
			{
				GameObject.Find ("ObjectiveText").transform.GetComponent<Text> ().text = "Get All Checkpoints And Reached At Destination";
			}
		}
	}


	public void ShowObjectiveDialog()
	{   
		Debug.Log ("Show");
		ObjectiveDialog.SetActive (true);

		// GameObject.Find returns only active objects, so the text is refreshed after the dialog
		// is activated.
		if (GameObject.Find ("ObjectiveText")) {
			if(selectedmode==1){
		GameObject.Find ("ObjectiveText").transform.GetComponent<Text> ().text = "Reached Final Destination WithIn    Time Limit";
			}else if(selectedmode==2){
				GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = "Get All Checkpoints And Reached At Destination";
			}
		}

	}

	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive (false);
	}

	/// <summary>
	/// Time is restored before isGameStarted is set, so the countdown begins with time running.
	/// </summary>
	public void OkButtonClicked()
	{
		Time.timeScale=1;
		PlayClickSound();
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog();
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
