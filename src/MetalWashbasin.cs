using UnityEngine;

/// <summary>
/// Fixed until both screws are removed, then it becomes a draggable physics object.
/// </summary>
public class MetalWashbasin : MonoBehaviour {
	int screwsCount = 2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void UnfixWashbasin() {
		// A non-kinematic rigidbody needs a convex mesh collider, so convex is set before physics
		// is enabled.
		GetComponent<MeshCollider> ().convex = true;
		GetComponent<Rigidbody>().isKinematic = false;
		gameObject.tag = "DragObj";
	}
	
	public void RemoveScrew() {
		screwsCount--;
		// Only the exact transition to zero unfixes it; further calls push the count negative
		// without effect.
		if (screwsCount == 0) {
			UnfixWashbasin();
		}
	}
}
