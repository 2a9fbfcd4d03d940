/*
 * Sets up level selection for the current mode. It shows that mode's banner image and caches the
 * first 20 children of the Locks object. For modes 1 and 2 it hides the locks of every unlocked
 * level. A level button stores the chosen level for the mode, shows the loading image, then
 * schedules an interstitial and the load of the vehicle selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour {
	GameObject[] locks;
	int selectedLevel;

	public GameObject timemodeImage;
	public GameObject AracdeModeImage;

	// Use this for initialization
	void Start () 
	{
		int selectedmode=PlayerPrefs.GetInt ("SelectedMode");
		if(PlayerPrefs.GetInt("Music") == 0)
			GameObject.Find("MUSIC").GetComponent<AudioSource>().Play();
		if(selectedmode == 1)
		{
			timemodeImage.SetActive(true);
			AracdeModeImage.SetActive(false);
		}
		else
		{
			AracdeModeImage.SetActive(true);
			timemodeImage.SetActive(false);

		}
		Time.timeScale=1;
		// The Locks object must have at least 20 children, or the GetChild calls below throw.
		locks= new GameObject[20];

		int totallevels = PlayerPrefs.GetInt ("totalLevels"+selectedmode,1);
		Debug.Log ("Total Levels " + totallevels);


		// CurrentLevel defaults to the highest unlocked level. For example, totalLevels 3 gives
		// selectedLevel 2, stores CurrentLevel 3, and hides locks 0 to 2.
		selectedLevel = totallevels - 1;
		PlayerPrefs.SetInt ("CurrentLevel"+selectedmode, selectedLevel + 1);
		Debug.Log ("Current Mode " + selectedmode);


		GameObject levelSelectedPanel = GameObject.Find ("Locks");

		for(int i=0;i<locks.Length;i++)
		{
			locks[i] = levelSelectedPanel.transform.GetChild(i).gameObject;
		}
		if (selectedmode == 1) {
			for (int j = 0; j <totallevels && j < locks.Length; j++) {

				locks [j].SetActive (false);

			}
		} else if (selectedmode == 2) {

			for (int j = 0; j <totallevels && j < locks.Length; j++) {

				locks [j].SetActive (false);

			}

		} else {
			Debug.Log ("No Levelselect");
		}
	}

	/// <summary>
	/// level is the 0-based button index, so button 0 stores level 1. The ad and the scene load are
	/// both scheduled through Invoke with zero delay.
	/// </summary>
	public void LevelButtonClicked(int level)
	{
		int currentmode = PlayerPrefs.GetInt ("SelectedMode");
		int currentlevel = level + 1;
		PlayerPrefs.SetInt ("CurrentLevel"+currentmode, currentlevel);
		Debug.Log(PlayerPrefs.GetInt("CurrentLevel"+currentmode));
		GameObject.Find("Loading").GetComponent<Image>().enabled = true;


		Invoke ("AdsCalling", 0);
		Invoke("nextLevelCalling",0);
	}

	void nextLevelCalling()
	{
		
		Application.LoadLevel ("VehicleSelection");
	}

	public void SelectButtonClicked()
	{
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
	}

	void AdsCalling()
	{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	// Update is called once per frame
	void Update () 
	{
	}

	public void BackButtonClicked()
	{
		PlayClickSound();
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel ("MainMenu");
        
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
