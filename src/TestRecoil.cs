/*
 * Produces a short recoil pulse in recoilAccel. ShotRecoil holds it at 20 for the loop, then sets
 * it to -20. Update then eases it toward 0 at a lerp rate of 10 per second whenever no recoil is
 * running.
 */
using UnityEngine;
using System.Collections;

public class TestRecoil : MonoBehaviour {

	public float recoilAccel;
	
	float seconds = 0f;
	
	public float secondsDelay = 0.3f;

	public float recoilSpeed = 1f;

	bool isRecoil = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isRecoil == false)
		{
		recoilAccel = Mathf.Lerp(recoilAccel, 0f, Time.deltaTime * 10);
		}
		
	}
	
	public void ShotRecoil()
	{
	StartCoroutine(CoShotRecoil());
	}

	IEnumerator CoShotRecoil()
	{
		recoilAccel = 0f;
		seconds = 0f;
		recoilSpeed = 4f;

		while (seconds < secondsDelay)
		{
			isRecoil = true;
			
			// With secondsDelay 0.3, one step of 0.3 ends the loop, so the pulse lasts a single
			// 0.1-second wait.
			seconds += 0.3f;
			
			recoilAccel = 20f;
			
			yield return new WaitForSeconds(0.1f);
		}

		isRecoil = false;
		
		recoilAccel = -20f;

		seconds = 0f;

		recoilSpeed = 1f;
	}

	}
