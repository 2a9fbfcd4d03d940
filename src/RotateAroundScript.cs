using UnityEngine;

/// <summary>
/// The main menu camera's script; MainMenuScript holds it still during the logo intro.
/// </summary>
public class RotateAroundScript : MonoBehaviour {
}
