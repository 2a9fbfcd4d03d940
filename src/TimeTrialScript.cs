using UnityEngine;

/// <summary>
/// Sits on the level's timer, whose parent arcade mode hides.
/// </summary>
public class TimeTrialScript : MonoBehaviour {
}
