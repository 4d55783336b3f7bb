using UnityEngine;

/// <summary>
/// Button relay forwarding presses to the microwave's MWPlay.
/// </summary>
public class MWPlay : MonoBehaviour {
	public Microwave microwave;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MWPlayState() {
		microwave.MWPlay ();
	}
}
