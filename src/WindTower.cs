/*
 * Spins its object about its local z axis at 10 degrees per second.
 */
using UnityEngine;

public class WindTower : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		transform.Rotate(Vector3.forward * 10f * Time.deltaTime);
	}
}
