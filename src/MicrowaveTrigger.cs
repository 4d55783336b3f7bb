using UnityEngine;

/// <summary>
/// Forwards Food objects entering and leaving this trigger to the microwave's heating list; other
/// colliders are ignored.
/// </summary>
public class MicrowaveTrigger : MonoBehaviour {
	public GameObject microwave;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.GetComponent<Food>()) {
			microwave.GetComponent<Microwave>().ObjAdd(other.gameObject);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject.GetComponent<Food>()) {
			microwave.GetComponent<Microwave>().ObjRemove(other.gameObject);
		}
	}
}
