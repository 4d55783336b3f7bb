using UnityEngine;

/// <summary>
/// While isInCar the Vertical axis drives the car along its forward axis and Horizontal turns it.
/// </summary>
public class Car : MonoBehaviour {
	public bool isInCar;
	public float speed = 10f;
	public float turnSpeed = 60f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isInCar) {
			transform.Translate(Vector3.forward * Input.GetAxis("Vertical") * speed * Time.deltaTime);
			transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
		}
	}

	public void LeaveCar () {
		// The car stops where it is.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
}
