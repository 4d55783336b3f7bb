/*
 * Tracks objects with a Rigidbody that are inside this trigger and drives every RollDoor in
 * rollDoors. Any such entry calls OpenDoor, and an exit that leaves the list empty calls
 * CloseDoor.
 */
using UnityEngine;
using System.Collections.Generic;

public class RollDoorTrigger : MonoBehaviour {

	public GameObject[] rollDoors;

	public List<GameObject> trigObjects = new List<GameObject>();
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<Rigidbody>())
		{
			// Re-entry by an object already listed is not added twice, so one exit is enough to
			// remove it.
			if (!trigObjects.Contains(other.gameObject))
			{
				trigObjects.Add(other.gameObject);
			}

			for (int i = 0; i < rollDoors.Length; i++)
			{
				rollDoors[i].GetComponent<RollDoor>().OpenDoor();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{

		if (trigObjects.Contains(other.gameObject))
		{
			trigObjects.Remove(other.gameObject);
		}

		// This runs on every exit, including exits of objects that were never listed.
		if (trigObjects.Count == 0)
		{
			for (int i = 0; i < rollDoors.Length; i++)
			{
				rollDoors[i].GetComponent<RollDoor>().CloseDoor();
			}
		}
	}
	

}
