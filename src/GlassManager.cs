/*
 * At start, hides every object tagged GlassPiece or BrickPiece and makes their mesh colliders
 * convex; brick colliders also become triggers, so they detect overlaps without physical
 * collision.
 */
using UnityEngine;

public class GlassManager : MonoBehaviour {

	GameObject[] glass;
	GameObject[] brick;

	void Start () 
	{
		glass = GameObject.FindGameObjectsWithTag ("GlassPiece");
		brick = GameObject.FindGameObjectsWithTag ("BrickPiece");

		for (int i = 0; i < glass.Length; i++) 
		{
			// Glass pieces are read without null checks, so each must carry a Renderer and a
			// MeshCollider.
			glass [i].GetComponent<Renderer> ().enabled = false;
			glass [i].GetComponent<MeshCollider> ().convex = true;
		}

		for (int i = 0; i < brick.Length; i++) 
		{
			if(brick[i].GetComponent<Renderer>() != null)
			brick [i].GetComponent<Renderer> ().enabled = false;

			if(brick[i].GetComponent<MeshCollider>() != null)
			{
				// Unity allows only a convex MeshCollider to be a trigger, so convex is set before
				// isTrigger.
				brick [i].GetComponent<MeshCollider> ().convex = true;
				brick[i].GetComponent<MeshCollider>().isTrigger = true;
			}
		}
	}

	void Update () 
	{
	}
}
