/*
 * Spins the object slowly in place; FloppyDiskState opens the menu and calls ToSave on the
 * MainMenu attached to the object tagged Scripts.
 */
using UnityEngine;

public class FloppyDisk : MonoBehaviour {
	GameObject gameScripts;

	void Start ()
	{
		gameScripts = GameObject.FindGameObjectWithTag ("Scripts");
	}

	void Update () 
	{
		transform.Rotate (Vector3.forward * 25 * Time.deltaTime);
	}

	public void FloppyDiskState ()
	{
		gameScripts.GetComponent<MainMenu> ().MenuOn ();
		gameScripts.GetComponent<MainMenu> ().ToSave ();
	}
}
