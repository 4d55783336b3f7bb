using UnityEngine;

/// <summary>
/// Hinged door: DoorState swings it open or shut unless isClosed holds it, and open tells which.
/// The swing turns the door about its hinge in Update.
/// </summary>
public class Door : MonoBehaviour {
	public bool open;
	public bool isClosed;
	public float openAngle = 90f;

	Quaternion closedRot;

	// Use this for initialization
	void Start () {
		closedRot = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion target = open ? closedRot * Quaternion.Euler(0, openAngle, 0) : closedRot;
		transform.localRotation = Quaternion.Slerp(transform.localRotation, target, Time.deltaTime * 5f);
	}

	public void DoorState () {
		if(!isClosed) {
			open = !open;
		}
	}

	public void LockDoor () {
		open = false;
		isClosed = true;
	}

	public void UnlockDoor () {
		isClosed = false;
	}
}
