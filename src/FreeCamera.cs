/*
 * Flies the object with WASD along its own axes at camSpeed, or at camRunSpeed while Left Shift is
 * held. T sets a slow camSpeed of 0.2 and Y restores 1.0.
 */
using UnityEngine;

public class FreeCamera : MonoBehaviour {

	private bool isRun;

	public float camSpeed = 1.0f;
	public float camRunSpeed = 20.0f;

	void Start () 
	{
	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.T))
			camSpeed = 0.2f;

		if (Input.GetKeyDown (KeyCode.Y))
			camSpeed = 1.0f;

		//Run forwards
		if(Input.GetKey(KeyCode.W))
		{
			if (isRun) {
				// Translate defaults to the object's local space, so forward is its own facing;
				// deltaTime makes speed units per second.
				transform.Translate (Vector3.forward * Time.deltaTime * camRunSpeed);
			} 
			else 
			{
				transform.Translate (Vector3.forward * Time.deltaTime * camSpeed);
			}
		}
		
		//Run backwards
		if(Input.GetKey(KeyCode.S))
		{
			if (isRun) {
				transform.Translate (Vector3.back * Time.deltaTime * camRunSpeed);
			} 
			else 
			{
				transform.Translate (Vector3.back * Time.deltaTime * camSpeed);
			}
		}
		
		//Run left
		if(Input.GetKey(KeyCode.A))
		{
			if (isRun) {
				transform.Translate (Vector3.left * Time.deltaTime * camRunSpeed);
			} 
			else 
			{
				transform.Translate (Vector3.left * Time.deltaTime * camSpeed);
			}
		}
		
		//Run right
		if(Input.GetKey(KeyCode.D))
		{
			if (isRun) {
				transform.Translate (Vector3.right * Time.deltaTime * camRunSpeed);
			} 
			else 
			{
				transform.Translate (Vector3.right * Time.deltaTime * camSpeed);
			}
		}

		// isRun is set after this frame's movement, so pressing or releasing Shift changes speed
		// from the next frame.
		if (Input.GetKey (KeyCode.LeftShift)) 
		{
			isRun = true;
		}

		else 
		{
			isRun = false;
		}
	}
}
