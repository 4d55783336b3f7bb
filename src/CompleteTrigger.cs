/*
 * Ends the game when a Player-tagged collider enters this trigger, calling GameCompleted one frame
 * plus endDelay seconds later.
 */
using UnityEngine;
using System.Collections;

public class CompleteTrigger : MonoBehaviour {
	GameObject gameScripts;

	public float endDelay = 0.5f;

	void Start () {
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
	}

	void Update () {
	
	}

	 void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			 // Each entry starts its own coroutine, so entering again calls GameCompleted again.
			 StartCoroutine(CompleteGame());
		}
	 }

	 IEnumerator CompleteGame(){
	 	yield return null;
	 	yield return new WaitForSeconds(endDelay);
	 	gameScripts.GetComponent<PlayerParams>().GameCompleted();
	 }
}
