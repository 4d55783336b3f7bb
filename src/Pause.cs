/*
 * Freezes and resumes play. PauseOn unlocks the cursor, sets timeScale to 0, disables the
 * controller and orbit camera and pauses audio. PauseOff reverses this and re-enables the
 * controller or the orbit camera, depending on isInCar.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Pause : MonoBehaviour {
	public GameObject player;
	public GameObject mainCamera;
	public GameObject weaponCamera;
	public bool isPause;

	// Use this for initialization
	void Start () {
		// This overwrites any player assigned in the inspector with the object tagged Player.
		player = GameObject.FindGameObjectWithTag("Player");
		// timeScale and AudioListener.pause are global and survive a scene load, so this clears
		// any pause left from a scene that was changed while paused.
		Time.timeScale = 1;
		if(Application.loadedLevelName != "MainMenu") {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		if(Application.loadedLevelName == "MainMenu") {
			player.GetComponent<FirstPersonController>().enabled = false;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
		AudioListener.pause = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PauseOn() {
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		Time.timeScale = 0;
		player.GetComponent<FirstPersonController>().enabled = false;
		mainCamera.GetComponent<UltimateOrbitCamera>().enabled = false;
		AudioListener.pause = true;
		isPause = true;
	}

	public void PauseOff() {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		Time.timeScale = 1;
		if(!GetComponent<PlayerParams>().isInCar) {
			player.GetComponent<FirstPersonController>().enabled = true;
		} else {
			mainCamera.GetComponent<UltimateOrbitCamera>().enabled = true;
		}

		AudioListener.pause = false;
		// Called in both branches, including while in a car.
		player.GetComponent<FirstPersonController>().UpdateMouseLook();
		isPause = false;
	}
}
