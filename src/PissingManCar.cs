/*
 * When PissingManCarState is called, it completes the game in RoadsPrison or mission 4 in Home,
 * then deactivates its own object.
 */
using UnityEngine;

public class PissingManCar : MonoBehaviour
{
	private GameObject gameScripts;
	private bool isAllow;

	// Use this for initialization
	void Start ()
	{
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void PissingManCarState()
	{
		if(Application.loadedLevelName == "RoadsPrison")
			gameScripts.GetComponent<PlayerParams>().GameCompleted();
		if(Application.loadedLevelName == "Home")
			gameScripts.GetComponent<Tasks>().MissionComplete(4);
		gameObject.active = false;
	}

	public void CarAllow()
	{
		isAllow = true;
	}
}
