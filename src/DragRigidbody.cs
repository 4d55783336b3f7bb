/*
 * Lets the player grab physics objects in front of this transform. On left click, a ray picks a
 * "DragObj" and links it to the joint's SpringJoint, or a "HitBox" and links it to its HingeJoint.
 * Releasing the button unlinks both joints. obj keeps the held body between frames, so the grab
 * also drops once the object drifts too far from the joint.
 */
using UnityEngine;

public class DragRigidbody : MonoBehaviour {
	GameObject scripts;
	GameObject player;
	public GameObject joint;
	GameObject obj;
	Ray camRay;

	void Start () {
		scripts =GameObject.FindGameObjectWithTag("Scripts");
		player =GameObject.FindGameObjectWithTag("Player");
	}
	void Update () {
		
		// Ray normalizes its direction, so the reach comes from the 2f limit in Raycast, not from
		// the *2.
		camRay=new Ray(transform.position,transform.TransformDirection(Vector3.forward)*2);
		RaycastHit hit;
		if (Input.GetKeyDown (KeyCode.Mouse0))
		{
			if (Physics.Raycast (camRay, out hit,2f)) {
				if(hit.collider.tag == "DragObj")
				{
					// A kinematic body does not respond to joint forces, so it is made dynamic
					// before it is linked.
					if (hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic){
						hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic=false;
					}
					obj=hit.collider.gameObject;
					joint.GetComponent<SpringJoint>().connectedBody = obj.GetComponent<Rigidbody>();

				}
				if(hit.collider.tag == "HitBox")
				{
					if (hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic){
						hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic=false;
					}
					obj=hit.collider.gameObject;
					joint.GetComponent<HingeJoint>().connectedBody = obj.GetComponent<Rigidbody>();

				}
			}
		}
		if (Input.GetKeyUp (KeyCode.Mouse0)) 
		{
			joint.GetComponent<SpringJoint> ().connectedBody = null;
			joint.GetComponent<HingeJoint> ().connectedBody = null;
		}
		// If a held box snags and ends up 1.3 units from the joint, the spring link is removed and
		// obj is cleared.
		if (obj!=null){
			if (joint.GetComponent<SpringJoint>().connectedBody==obj.GetComponent<Rigidbody>()){
				if (Vector3.Distance(joint.transform.position,obj.transform.position)>1){
					joint.GetComponent<SpringJoint>().connectedBody=null;
					obj=null;
				}
			}
			// obj is checked again because the spring branch above may have just cleared it.
			if (obj!=null && joint.GetComponent<HingeJoint>().connectedBody==obj.GetComponent<Rigidbody>()){
				if (Vector3.Distance(joint.transform.position,obj.transform.position)>1){
					joint.GetComponent<HingeJoint>().connectedBody=null;
					obj=null;
				}
			}
		}
	}
}
