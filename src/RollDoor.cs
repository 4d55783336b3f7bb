/*
 * Slides the object between its starting local position and a point zOffset along local x. It
 * moves at 0.4 units per second toward the target the open flag selects, and the three public
 * methods only set that flag.
 */
using UnityEngine;

public class RollDoor : MonoBehaviour {

	public float zOffset;


	private bool open = true;
	private Vector3 startPos;
	private Vector3 endPos;
	// Use this for initialization
	void Start () {
		startPos = transform.localPosition;
		endPos = new Vector3(transform.localPosition.x + zOffset, transform.localPosition.y, transform.localPosition.z);

	}
	
	// Update is called once per frame
	void Update () {
		// When open is true the target is startPos, and when it is false the target is endPos.
		if(!open)
		   transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPos, Time.deltaTime * 0.4f);
		else transform.localPosition = Vector3.MoveTowards(transform.localPosition, startPos, Time.deltaTime * 0.4f);
				}

	public void DoorState() {
		if (open) open = false;
		else open = true;
	}

	public void OpenDoor() {
		open = false;
	}

	public void CloseDoor()
	{
		open = true;
	}

	}
