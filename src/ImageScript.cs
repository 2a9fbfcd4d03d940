using UnityEngine;

/// <summary>
/// The main menu's logo intro; MainMenuScript enables it on the first visit, and it ends after
/// logoTime seconds, or at once when endimage is called.
/// </summary>
public class ImageScript : MonoBehaviour {
	public float logoTime = 3.0f;

	void Start ()
	{
		Invoke ("endimage", logoTime);
	}

	public void endimage()
	{
		gameObject.SetActive (false);
		FindObjectOfType<RotateAroundScript> ().enabled = true;
	}
}
