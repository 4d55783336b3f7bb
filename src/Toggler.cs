using UnityEngine;

/// <summary>
/// Switched off while the camera leaves the player (car, free camera) and back on after.
/// </summary>
public class Toggler : MonoBehaviour {
}
