/*
 * Runs an accelerated in-game clock and drives the sun and scene lighting from it. Update advances
 * minutes at timeFactor game minutes per real second, rolls them into hours and sets the sun's
 * angle from the time. SetAmbient then blends sun intensity, fog and ambient light across the dusk
 * hours 17–18 and the dawn hours 8–9. Start fills the colour fields that SetAmbient and the
 * coroutines read, so it must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameTime : MonoBehaviour {
	
	GameObject mainCamera;
	public GameObject sunObj;

	public AudioSource dayAudio;
	public AudioSource nightAudio;

	public float hrs = 17f;
	public float min;

	public float timeFactor = 120.0f;

	private float survivedMin = 0;
	private int survivedHrs = 0;
	private int survivedDays = 0;

	private float startSunInt = 1.0f;
	private float midSunInt = 0.5f;
	private float endSunInt = 0;
	private Color startFogColor;
	private Color endFogColor;
	private Color midFogColor;
	private Color startCamColor;
	private Color endCamColor;
	private Color startSunColor;
	private Color endSunColor;

	private float startFogDens = 0.003f;
	private float endFogDens = 0.02f;
	private float midFogDens = 0.012f;

	void Start () 
	{
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");

		startFogColor = new Color32 (255, 255, 255, 255);
		endFogColor = new Color32 (9, 9, 9, 255);
		midFogColor = new Color32 (25, 25, 25, 255);

		startCamColor = new Color32 (141, 173, 223, 255);
		endCamColor = new Color32 (12, 16, 23, 255);

		startSunColor = new Color32 (255, 246, 229, 255);
		endSunColor = new Color32 (255, 164, 0, 255);
	}

	void Update () 
	{
		 // With timeFactor 120, one real second adds 120 game minutes, so a 1440-minute day passes
		 // in 12 real seconds.
		 min += timeFactor * Time.deltaTime;

		if (min >= 60.0f) 
		{
			// Leftover minutes past 60 carry into the next hour.
			min -= 60;
			hrs += 1;

			// Wrapping from 23 to 0 keeps hrs in 0–23.
			if(hrs > 23)
			{
				hrs = 0;
			}

			if(hrs == 17.0f)
			{
			}
		}

		// The sun's X angle is the fraction of a day since 08:00 times 360, e.g. 17:30 gives
		// (9*60+30)/1440*360 = 142.5 degrees; hours before 8 give negative angles.
		sunObj.transform.rotation = Quaternion.Euler((360 * (((((int) hrs - 8) * 60) + min) / 1440)), -30, 0);

		SetAmbient ();
	}

	void SetAmbient ()
	{
		// hrs changes only by +1 or a reset to 0, so from a whole start value exact equality picks
		// the current hour; min / 60 runs from 0 to 1 across it as the blend factor.
		if (hrs == 17f) 
		{
			sunObj.GetComponent<Light> ().intensity = Mathf.Lerp (startSunInt, midSunInt, min / 60);

			RenderSettings.fogDensity = Mathf.Lerp (startFogDens, midFogDens, min / 60);
			RenderSettings.fogColor = Color.Lerp (startFogColor, midFogColor, min / 60);
		}

		if (hrs == 18f) 
		{
			// Ambient intensity changes only in hours 18 and 8: it falls to 0.2 over 18:00–19:00
			// and rises back to 1 over 08:00–09:00, while sun intensity reaches 0 at 19:00.
			RenderSettings.ambientIntensity = Mathf.Lerp (1f, 0.2f, min / 60);
			sunObj.GetComponent<Light> ().intensity = Mathf.Lerp (midSunInt, endSunInt, min / 60);

			RenderSettings.fogDensity = Mathf.Lerp (midFogDens, endFogDens, min / 60);
			RenderSettings.fogColor = Color.Lerp (midFogColor, endFogColor, min / 60);
		}

		if (hrs == 8f) 
		{
			RenderSettings.ambientIntensity = Mathf.Lerp (0.2f, 1.0f, min / 60);
			sunObj.GetComponent<Light> ().intensity = Mathf.Lerp (endSunInt, midSunInt, min / 60);

			RenderSettings.fogDensity = Mathf.Lerp (endFogDens, midFogDens, min / 60);
			RenderSettings.fogColor = Color.Lerp (endFogColor, midFogColor, min / 60);
		}

		if (hrs == 9f) 
		{
			sunObj.GetComponent<Light> ().intensity = Mathf.Lerp (midSunInt, startSunInt, min / 60);

			RenderSettings.fogDensity = Mathf.Lerp (midFogDens, startFogDens, min / 60);
			RenderSettings.fogColor = Color.Lerp (midFogColor, startFogColor, min / 60);
		}
	}

	IEnumerator AmbientToNight()
	{
		// Each wait of 1/timeFactor seconds is one game minute, so ambient falls by 0.005 per game
		// minute until it is at or below 0.5.
		while (RenderSettings.ambientIntensity > 0.5f) 
		{
			RenderSettings.ambientIntensity -= 0.005f;
			yield return new WaitForSeconds (1 / timeFactor);
		}
	}

	IEnumerator SunToNight()
	{
		// Waits 30 game minutes, then dims the sun by 0.01 per game minute, which takes 100 steps
		// from an intensity of 1.
		yield return new WaitForSeconds (30 / timeFactor);

		while (sunObj.GetComponent<Light>().intensity > 0) 
		{
			sunObj.GetComponent<Light>().intensity -= 0.01f;
			yield return new WaitForSeconds (1 / timeFactor);
		}
	}

	IEnumerator FogToNight()
	{
		float t = 0;
		// t climbs 0.002 every tenth of a game minute, so the fog colour blend finishes after 500
		// steps, or 50 game minutes.
		while (t < 1f) 
		{
			RenderSettings.fogColor = Color.Lerp (startFogColor, endFogColor, t);
			t += 0.002f;
			yield return new WaitForSeconds (0.1f / timeFactor);
		}
	}

	IEnumerator FogDensToNight()
	{
		while (RenderSettings.fogDensity < 0.02f) 
		{
			RenderSettings.fogDensity += 0.001f;
			yield return new WaitForSeconds (1 / timeFactor);
		}
	}

	IEnumerator SkyToNight()
	{
		float t = 0;
		// This wait is 0.1 real seconds, so the sky blend takes about 100 steps, roughly 10 real
		// seconds, whatever timeFactor is.
		while (t < 1f) 
		{
			mainCamera.GetComponent<Camera> ().backgroundColor = Color.Lerp (startCamColor, endCamColor, t);
			t += 0.01f;
			yield return new WaitForSeconds (0.1f);
		}
	}
}
