/*
 * Slides this object toward an offset position or back toward its start, switched by DrawerState,
 * which also plays a sound.
 */
using UnityEngine;

public class Drawer : MonoBehaviour {

	bool isOpen;
	public float xOffset;
	public float yOffset;
	public float zOffset;
	Vector3 startPos;
	Vector3 endPos;

	public AudioClip drawerSnd;

	void Start () {
		startPos=this.transform.position;
		// xOffset moves along forward and zOffset along right.
		endPos=startPos+transform.forward*xOffset+transform.right*zOffset+transform.up*yOffset;
	}
	
	void Update () {
		if (isOpen){
			// Moves at 2 units per second, so a 0.4-unit offset takes 0.2 seconds.
			this.transform.position=Vector3.MoveTowards(transform.position,endPos,Time.deltaTime*2);
		}else{
			this.transform.position=Vector3.MoveTowards(transform.position,startPos,Time.deltaTime*2);
		}
	}

	public void DrawerState () {
		isOpen=!isOpen;
		this.GetComponent<AudioSource>().PlayOneShot(drawerSnd,2);
	}
}
