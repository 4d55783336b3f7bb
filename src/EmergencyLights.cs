/*
 * Flashes a blue light and then a red light in a repeating 0.8-second cycle while isOn is set.
 * With isAutoRun, it switches itself on after a short random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmergencyLights : MonoBehaviour {
	public GameObject redLight;
	public GameObject blueLight;

	public bool isOn;
	private bool isRound;
	public bool isAutoRun;

	void Start ()
	{
		if(isAutoRun)
			StartCoroutine (RunTimer());
	}

	void Update ()
	{
		// isRound stays true for the whole coroutine, so Update starts a new cycle only once the
		// previous one has ended.
		if (isOn && isRound == false) 
		StartCoroutine(LightsTimer());
	}

	IEnumerator LightsTimer ()
	{
		isRound = true;

		blueLight.SetActive(true);
		yield return new WaitForSeconds(0.4f);

		blueLight.SetActive (false);
		redLight.SetActive (true);
		yield return new WaitForSeconds(0.4f);

		redLight.SetActive (false);
		isRound = false;
	}

	IEnumerator RunTimer ()
	{
		// Float bounds give a delay anywhere from 0 to 0.5 seconds, so separate instances need not
		// start on the same frame.
		yield return new WaitForSeconds (Random.Range (0, 0.5f));

		isOn = true;
	}
}
