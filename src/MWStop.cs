using UnityEngine;

/// <summary>
/// Button relay forwarding presses to the microwave's MWStop.
/// </summary>
public class MWStop : MonoBehaviour {
	public Microwave microwave;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MWStopState() {
		microwave.MWStop ();
	}
}
