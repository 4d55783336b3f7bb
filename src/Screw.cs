/*
 * Loosens once, when ScrewState is called while the Weapons component on the Scripts-tagged object
 * reports current weapon 17. It then plays screwSnd and calls RemoveScrew on the washbasin.
 */
using UnityEngine;

public class Screw : MonoBehaviour {

	private GameObject gameScripts;

	private bool isScrewed = true;

	public GameObject washbasin;

	public AudioClip screwSnd;

	// Use this for initialization
	void Start () {
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ScrewState()
	{
		if(isScrewed == true && gameScripts.GetComponent<Weapons>().CurrWeaponNum() == 17)
		{
			isScrewed = false;
			GetComponent<AudioSource>().PlayOneShot(screwSnd, 1f);
			washbasin.GetComponent<MetalWashbasin>().RemoveScrew();
		}
	}
	
}
