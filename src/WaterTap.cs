/*
 * Shows or hides a water jet object along with a tap sound. Start hides the jet and loads the
 * clip. Each WaterJetState call flips between shown-and-playing and hidden-and-paused.
 */
using UnityEngine;

public class WaterTap : MonoBehaviour
{
	public GameObject waterJet;

	public AudioClip waterTap;

	private bool isOn;

	private void Start()
	{
		waterJet.active = false;
		GetComponent<AudioSource>().clip = waterTap;
	}

	private void Update()
	{
	}

	public void WaterJetState()
	{
		isOn = !isOn;
		if (isOn)
		{
			waterJet.active = true;
			GetComponent<AudioSource>().Play();
		}
		else
		{
			waterJet.active = false;
			GetComponent<AudioSource>().Pause();
		}
	}
}
