using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Countdown timer of up to five minutes that heats every Food object inside while running and
/// locks the door.
/// </summary>
public class Microwave : MonoBehaviour {
	public GameObject door;
	public Text mwText;

	int minutes = 0;
	float seconds = 0.0f;

	public AudioClip beep, noise, finish;
	bool isPlay = false;

	public List<GameObject> trigObjects = new List<GameObject>();

	// Use this for initialization
	void Start () {
		UpdateText();
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlay) {
			seconds -= 1.0f*Time.deltaTime;
			// Heating is called every frame, so the heat each item gains depends on frame rate.
			for(int i = 0; i < trigObjects.Count; i++) {
				if(trigObjects[i] != null) {
					trigObjects[i].GetComponent<Food>().Heating();
				}
			}
			// Borrowing a minute adds 60 to the leftover, so the frame's overshoot carries.
			if(seconds <= 0) {
				if(minutes > 0) {
					seconds += 60;
					minutes--;
				} else {
					seconds = 0;
					isPlay = false;
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().PlayOneShot(finish, 1f);
					door.GetComponent<Door>().isClosed = false;
				}
			}
		}
	}

	/// <summary>
	/// Display refresh rides on the physics tick; with timeScale 0 during pause it stops updating.
	/// </summary>
	void FixedUpdate() {
		if(isPlay) {
			UpdateText();
		}
	}

	public void MWLeft() {
		if(!isPlay) {
			seconds -= 10.0f;
			// Going below zero borrows a minute, e.g. 1:05 minus 10 becomes 0:55; at 0:00 it stays.
			if(seconds < 0) {
				if(minutes > 0) {
					minutes--;
					seconds += 60;
				} else {
					seconds = 0;
				}
			}
			UpdateText();
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(beep, 1f);
		}
	}

	public void MWRight() {
		if(!isPlay) {
			// At 5 minutes no more seconds are added; past a minute the leftover seconds carry.
			if(minutes < 5) {
				seconds += 10.0f;
			}
			if(seconds >= 60) {
				seconds -= 60;
				minutes++;
			}
			UpdateText();
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(beep, 1f);
		}
	}

	public void MWPlay() {
		// Starts only with the door shut; a zero time starts and finishes on the next frame.
		if(!isPlay && !door.GetComponent<Door>().open) {
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = noise;
			GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().PlayOneShot(beep, 1f);
			door.GetComponent<Door>().isClosed = true;
			isPlay = true;
		}
	}

	/// <summary>
	/// First press pauses a running timer keeping its time; a press while stopped clears it to
	/// 0:00.
	/// </summary>
	public void MWStop() {
		if(isPlay) {
			isPlay = false;
		} else {
			seconds = 0;
			minutes = 0;
		}
		UpdateText();
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(beep, 1f);
		door.GetComponent<Door>().isClosed = false;
	}

	void UpdateText() {
		mwText.text = minutes.ToString() + ":" + ((int)seconds).ToString("00");
	}

	public void ObjAdd(GameObject obj) {
		trigObjects.Add(obj);
	}
	
	/// <summary>
	/// Removes every copy, so an object added twice stops heating once it leaves.
	/// </summary>
	public void ObjRemove(GameObject obj) {
		trigObjects.RemoveAll(o => o == obj);
	}
}
