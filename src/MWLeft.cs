using UnityEngine;

/// <summary>
/// Button relay forwarding presses to the microwave's MWLeft.
/// </summary>
public class MWLeft : MonoBehaviour {
	public Microwave microwave;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MWLeftState() {
		microwave.MWLeft ();
	}
}
