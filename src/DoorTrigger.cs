/*
 * Moves the player into and out of a car. PlayerToCar parks the first-person player at playerSpawn
 * and parents it there, turns off first-person control, and moves the main camera under the car
 * with an orbit camera aimed at cameraPos. While isInCar is set, pressing E runs the reverse
 * steps. The flag is copied into PlayerParams and the Car component so those scripts share the
 * state. Start finds the player, camera and "Scripts" objects by tag, so both transitions need
 * Start to have run first.
 */
using UnityEngine;
using System.Collections;

public class DoorTrigger: MonoBehaviour {

	public GameObject car;
	public GameObject peopleMesh;
	GameObject player;
	GameObject mainCamera;
	public GameObject playerSpawn;
	GameObject gameScripts;
	public Transform cameraPos;

	bool isInCar;

	void Start() {
		player=GameObject.FindGameObjectWithTag("Player");
		mainCamera=GameObject.FindGameObjectWithTag("MainCamera");
		gameScripts=GameObject.FindGameObjectWithTag("Scripts");
		if (peopleMesh!=null){
			peopleMesh.active=false;
		}
	}

	void Update () {
		if (isInCar) {
			if (Input.GetKeyDown (KeyCode.E)) {
				PlayerFromCar ();
			}
		}
	}

	public void PlayerToCar () {
		if (!isInCar){
			StartCoroutine (StartPlayerToCar());	
		}
	}

	public void PlayerFromCar () {
		StartCoroutine (StartPlayerFromCar());
	}

	/// <summary>
	/// The body has no yield before its end, so StartCoroutine runs all of it at once, and isInCar
	/// is already true for any later PlayerToCar call.
	/// </summary>
	IEnumerator StartPlayerToCar () {
		isInCar=true;
		gameScripts.GetComponent<PlayerParams>().SetInCar(true,this.gameObject);
		car.GetComponent<Car>().isInCar=true;

		gameScripts.GetComponent<Weapons>().ChangeWeapon(0);
		player.transform.position=playerSpawn.transform.position;
		player.transform.parent=playerSpawn.transform;
		// Setting parent keeps the world position, so the camera stays where it was while it moves
		// from the player to the car.
		mainCamera.transform.parent=null;
		player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled=false;
		mainCamera.transform.parent=car.transform;
		mainCamera.GetComponent<UltimateOrbitCamera>().enabled=true;
		mainCamera.GetComponent<UltimateOrbitCamera>().target=cameraPos;
		mainCamera.GetComponent<Toggler>().enabled=false;
		
		if (peopleMesh!=null){
			peopleMesh.active=true;
		}
		yield return null;
	}

	IEnumerator StartPlayerFromCar () {
		player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled=true;
		player.transform.position=playerSpawn.transform.position;
		player.transform.parent=null;
		mainCamera.transform.parent=player.transform;
		mainCamera.GetComponent<UltimateOrbitCamera>().target=null;
		mainCamera.GetComponent<UltimateOrbitCamera>().enabled=false;
		// Reparenting kept the camera where it was around the car, so zeroing localPosition snaps
		// it back to the player's pivot.
		mainCamera.transform.localPosition=new Vector3(0,0,0);
		mainCamera.GetComponent<Toggler>().enabled=true;
		// Update only calls the exit while this flag is set, and the flag is cleared only after
		// the camera and controller are restored.
		isInCar=false;
		gameScripts.GetComponent<PlayerParams>().SetInCar(false,null);
		car.GetComponent<Car>().isInCar=false;

		car.GetComponent<Car>().LeaveCar();
		
		if (peopleMesh!=null){
			peopleMesh.active=false;
		}
		yield return null;
	}
}
