/*
 * Runs a three-step dialogue with a character: opening it pauses the game, blurs the camera and
 * shows the canvas, and each button reveals the next dialogue part and the next button. The third
 * button marks the player as allowed, hides the close button and activates carTrigger, after which
 * PissingManState no longer reopens the dialogue.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PissingMan : MonoBehaviour
{
	private GameObject gameScripts;
	private GameObject mainCamera;
	public GameObject carTrigger;
	public GameObject manCanvas;
	public GameObject dialogPart1;
	public GameObject dialogPart2;
	public GameObject dialogPart3;
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	public GameObject buttonClose;
	private bool isAllowed;

	void Start ()
	{
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// Hidden until the dialogue is finished; Button3 turns it on.
		carTrigger.active = false;
		DialogClose();

		dialogPart1.active = false;
		dialogPart2.active = false;
		dialogPart3.active = false;
		button1.active = true;
		button2.active = false;
		button3.active = false;
		button4.active = false;
		buttonClose.active = true;
	}

	void Update()
	{
	}

	public void PissingManState()
	{
		if(!isAllowed)
			DialogOpen();
	}

	public void DialogOpen()
	{
		gameScripts.GetComponent<Pause>().PauseOn();
		mainCamera.GetComponent<Blur>().enabled = true;
		manCanvas.active = true;
		// Flags the Dialogues component while the dialogue is open.
		gameScripts.GetComponent<Dialogues>().isDialogue = true;
	}

	public void DialogClose()
	{
		manCanvas.active = false;
		gameScripts.GetComponent<Pause>().PauseOff();
		mainCamera.GetComponent<Blur>().enabled = false;
		gameScripts.GetComponent<Dialogues>().isDialogue = false;
	}

    /// <summary>
    /// The buttons work in order, since each one shows only the next.
    /// </summary>
    public void Button1()
    {
		dialogPart1.active = true;
		button1.active = false;
		button2.active = true;
    }

    public void Button2()
    {
		dialogPart2.active = true;
		button2.active = false;
		button3.active = true;
	}

    public void Button3()
    {
		dialogPart3.active = true;
		button3.active = false;
		button4.active = true;
		buttonClose.active = false;
		isAllowed = true;
		carTrigger.active = true;
    }
}
