using UnityEngine;

/// <summary>
/// Leg or hand box of a person: it notes the player entering and leaving its trigger, and
/// EnemyDamage hurts the player only while inside.
/// </summary>
public class TriggerBox : MonoBehaviour {
	GameObject gameScripts;
	bool isPlayer;

	// Use this for initialization
	void Start () {
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") isPlayer = true;
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player") isPlayer = false;
	}

	public void EnemyDamage(Vector3 direction) {
		if(isPlayer) {
			gameScripts.GetComponent<PlayerParams>().Damage(20, direction);
		}
	}
}
