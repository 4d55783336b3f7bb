using UnityEngine;

/// <summary>
/// Button relay forwarding presses to the microwave's MWRight.
/// </summary>
public class MWRight : MonoBehaviour {
	public Microwave microwave;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MWRightState() {
		microwave.MWRight ();
	}
}
