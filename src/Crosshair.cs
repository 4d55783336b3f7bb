/*
 * Draws an OnGUI crosshair centred on the screen: a dot, plus four arms pushed out from the centre
 * by crossOffset when crossShow is on. StartCrossRecoil spreads the arms, and Update then eases
 * them back toward 20. Nothing is drawn while the Pause component on this object reports isPause.
 */
using UnityEngine;
using System.Collections;

public class Crosshair : MonoBehaviour {
	Texture2D crosshairDot;
	Texture2D crosshairUp;
	Texture2D crosshairRight;
	Texture2D crosshairDown;
	Texture2D crosshairLeft;

	/// <summary>
	/// Static, so every Crosshair shares these flags; Start resets only dotShow.
	/// </summary>
	public static bool dotShow;
	public static bool crossShow;

	float crossOffset = 20;
	float recoilOffset = 100f;
	bool isRecoil;

	void Start () {
		dotShow = true;
		crosshairDot = Resources.Load<Texture2D>("Crosshair_Dot");
		crosshairUp = Resources.Load<Texture2D>("CrosshairUp");
		crosshairRight = Resources.Load<Texture2D>("CrosshairRight");
		crosshairDown = Resources.Load<Texture2D>("CrosshairDown");
		crosshairLeft = Resources.Load<Texture2D>("CrosshairLeft");
	}

	void Update () {
		// Lerp with a factor of deltaTime*5 closes that fraction of the remaining gap each frame,
		// so the arms slow down as they settle.
		if(!isRecoil){crossOffset = Mathf.Lerp(crossOffset, 20, Time.deltaTime*5f);}
	}

	 void OnGUI () {
	 	if(!GetComponent<Pause>().isPause){
	 		if(dotShow){GUI.DrawTexture(new Rect((Screen.width / 2) - crosshairDot.width/2,(Screen.height / 2) - crosshairDot.height/2,crosshairDot.width,crosshairDot.height),crosshairDot);}
	 		if(crossShow){
				GUI.DrawTexture(new Rect((Screen.width / 2) - crosshairUp.width/2,(Screen.height / 2) - crosshairUp.height/2 - crossOffset,crosshairUp.width,crosshairUp.height),crosshairUp);
				GUI.DrawTexture(new Rect((Screen.width / 2) - crosshairRight.width/2 + crossOffset,(Screen.height / 2) - crosshairRight.height/2,crosshairRight.width,crosshairRight.height),crosshairRight);
				GUI.DrawTexture(new Rect((Screen.width / 2) - crosshairDown.width/2,(Screen.height / 2) - crosshairDown.height/2 + crossOffset,crosshairDown.width,crosshairDown.height),crosshairDown);
				GUI.DrawTexture(new Rect((Screen.width / 2) - crosshairLeft.width/2 - crossOffset,(Screen.height / 2) - crosshairLeft.height/2,crosshairLeft.width,crosshairLeft.height),crosshairLeft);
	 		}
	 	}
	}

	public void StartCrossRecoil(){
		StartCoroutine(CrossRecoil());
	}

	IEnumerator CrossRecoil(){
		isRecoil = true;
		// From the resting 20 this takes four steps to reach 100. A partly eased value such as 50
		// goes 70, 90, 110 and overshoots.
		while(crossOffset < recoilOffset){
			crossOffset += 20;
			yield return new WaitForSeconds(0.01f);
		}
		isRecoil = false;
	}

	public void SetCrosshireDot(){
		dotShow = true;
		crossShow = false;
	}

	public void SetCrosshireCross(){
		dotShow = true;
		crossShow = true;
	}
}
