/*
 * Draws a one-pixel black texture stretched over the screen, with its alpha fading up or down at
 * 0.25 per second as FadeIn or FadeOut chose. Fading and drawing stop while the Pause component on
 * this object reports isPause.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour {

	private Texture2D fullTexture;
	
	private Color colorBlack = Color.black;
	
	bool isFading = false;
	
	int fadeMode = 0;
	
	// Use this for initialization
	void Start () {
			fullTexture = new Texture2D(1,1);
			fullTexture.filterMode = FilterMode.Point;
			fullTexture.SetPixel(0, 0, colorBlack);
			fullTexture.Apply();
			// Alpha is zeroed only after the pixel is written, so the texture stays opaque and
			// GUI.color alone sets transparency.
			colorBlack.a = 0f;
	}
	
	// Update is called once per frame
	void Update () {

		// A full fade takes four seconds, and the last step can overshoot 1 or 0 by one frame's
		// amount.
		if(!GetComponent<Pause>().isPause && fadeMode == 1)
		if(colorBlack.a < 1f)
		colorBlack.a += 1f * Time.deltaTime * 0.25f;
		
		
		if(!GetComponent<Pause>().isPause && fadeMode == 2)
		if(colorBlack.a > 0f)
		colorBlack.a -= 1f * Time.deltaTime * 0.25f;

	}
	
	void OnGUI() {
	
		if(!GetComponent<Pause>().isPause)
		{
			GUI.color = colorBlack;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fullTexture);
		}
	
		}
	
	public void FadeIn() {
		colorBlack.a = 0f;
		fadeMode = 1;
	}
	
	public void FadeOut() {
		colorBlack.a = 1f;
		fadeMode = 2;
	}
	
	}
