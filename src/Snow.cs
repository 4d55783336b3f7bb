/*
 * Keeps the object 10 units above the player every frame. Each physics step, it hides snowSystem
 * when an upward 20-unit ray from one unit above the player hits something, and shows it
 * otherwise.
 */
using UnityEngine;

public class Snow : MonoBehaviour {

	public GameObject player;
	
	public GameObject snowSystem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		gameObject.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 10, player.transform.position.z);
	
	}

	void FixedUpdate()
	{
		RaycastHit hit;
		if(Physics.Raycast(player.transform.position + player.transform.up * 1f, Vector3.up, out hit, 20f))
		{
			if(snowSystem.active == true)
			{
				snowSystem.active = false;
			}
		}
		else
		{
			if(snowSystem.active == false)
			{
				snowSystem.active = true;
			}
		}
	}

}
