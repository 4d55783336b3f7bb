/*
 * Food that must be heated before eating. Heating counts down five seconds of frame time; once it
 * is warm, Eat reports mission 1 complete, plays a sound and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Food : MonoBehaviour {
	GameObject gameScripts;

	public GameObject textObj;
	public AudioClip eating;
	
	private float heatTime = 5.0f;
	private bool isCold = true;
	
	void Start () 
	{
		gameScripts = GameObject.FindGameObjectWithTag ("Scripts");
	}
	
	void Update () 
	{
	}

	public void Heating ()
	{
		if (isCold == true) 
		{
			// One frame's deltaTime is subtracted per call, so the five seconds pass only if
			// Heating is called on each frame of heating.
			heatTime -= 1 * Time.deltaTime;

			if(heatTime <= 0)
			{
				isCold = false;
				textObj.GetComponent<Text> ().text = "Warm";
			}
		}
	}

	public void Eat ()
	{
		if (isCold == false) 
		{
			gameScripts.GetComponent<Tasks> ().MissionComplete (1);
			gameScripts.GetComponent<AudioSource>().PlayOneShot(eating, 1.8f);
			Destroy (this.gameObject);
		}
	}
}
