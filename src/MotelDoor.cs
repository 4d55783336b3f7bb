/*
 * Handles the first use of the door. On round 2 the door is hit open, the near music starts and
 * the far music stops; on other rounds the door is only knocked. Either case tells Tasks and stops
 * both music sources after a delay.
 */
using UnityEngine;
using System.Collections;

public class MotelDoor : MonoBehaviour {
	GameObject gameScripts;
	public GameObject musicAudio;
	public GameObject musicFarAudio;
	public int round;
	public bool isKnocked;
	public AudioClip doorKnock;
	public AudioClip doorHit;

	// Use this for initialization
	void Start () {
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MotelDoorState() {
		// isKnocked is never reset here, so later calls do nothing.
		if(!isKnocked) {
			isKnocked = true;
			if(round == 2) {
				GetComponent<AudioSource>().PlayOneShot(doorHit, 1.4f);
				GetComponent<Door>().isClosed = false;
				GetComponent<Door>().DoorState();
				gameObject.tag = "Untagged";
				musicAudio.GetComponent<AudioSource>().Play();
				musicFarAudio.GetComponent<AudioSource>().Stop();
				StartCoroutine(StopMusic(10.0f));
			} else {
				GetComponent<AudioSource>().PlayOneShot(doorKnock, 0.3f);
				StartCoroutine(StopMusic(3.0f));
			}
			gameScripts.GetComponent<Tasks>().Knocked();
		}
	}

	IEnumerator StopMusic(float delay) {
		// The first yield waits one frame before the delay starts.
		yield return null;
		yield return new WaitForSeconds(delay);
		musicAudio.GetComponent<AudioSource>().Stop();
		musicFarAudio.GetComponent<AudioSource>().Stop();
	}
}
