using UnityEngine;

/// <summary>
/// Pickup worth a fixed 20; it destroys itself so it can be collected once.
/// </summary>
public class Money : MonoBehaviour {
	GameObject scripts;

	// Use this for initialization
	void Start () {
		scripts = GameObject.FindGameObjectWithTag("Scripts");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MoneyState() {
		scripts.GetComponent<PlayerParams>().GetMoney(20);
		Destroy(gameObject);
	}
}
