using UnityEngine;

public class Global : MonoBehaviour {

	/// <summary>
	/// Static, so the value is shared by every instance and survives scene loads.
	/// </summary>
	public static int curLevel = 0;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
