/*
 * Runs per-scene mission progress from the object that also holds Weapons, PlayerParams,
 * ScreenFade and an AudioSource. Start grants a scene's starting weapon and hides the task panel
 * and its lines. MissionComplete passes each of four missions once and triggers scene effects. In
 * the motel, Sleep, Knocked and ManWaits chain rounds of sleeping and door knocks around screen
 * and volume fades. The player is found by tag in Start, which must run before the other methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Tasks : MonoBehaviour {

	private GameObject player;
	private GameObject mainCamera;
	
	public GameObject tasksPanel;
	
	public GameObject task1line;
	
	public GameObject task2line;
	
	public GameObject task3line;
	
	public GameObject task4line;

	public GameObject myCar;

	public GameObject myFunnel;

	public GameObject doorTrigger;

	public GameObject motelBed;

	public GameObject motelDoor;

	public GameObject police;

	public GameObject sun;

	public GameObject manPrefab;

	public GameObject motelMan;

	public GameObject musicAudio;

	public GameObject musicFarAudio;

	public GameObject friend;

	public GameObject bombTrigger;

	public GameObject completeTrigger;
	
	public Transform manSpawn;

	public Text task1text;

	/// <summary>
	/// Counts Knocked calls: rounds 1 and 2 re-tag the bed, and round 3 brings the motel man and,
	/// on the next sleep, the police.
	/// </summary>
	private int knockRounds;

	private int taxiCost = 120;

	private bool isMiss1pass;
	
	private bool isMiss2pass;

	private bool isMiss3pass;
	
	private bool isMiss4pass;
	
	private bool isGameCmpl;

	public AudioClip coins;

	// Use this for initialization
	void Start () 
	{

		player = GameObject.FindGameObjectWithTag("Player");
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

		// Scene names must match exactly, and a scene not listed gets no starting weapon.
		if (Application.loadedLevelName == "Town 7")
		{
			GetComponent<Weapons>().AddWeapon(14);
		}

		if (Application.loadedLevelName == "Motel")
		{
			GetComponent<Weapons>().AddWeapon(2);
		}

		if (Application.loadedLevelName == "SmallTown")
		{

		}

		// Each line is shown by MissionComplete when its mission passes.
		tasksPanel.active = false;
		task1line.active = false;
		task2line.active = false;
		task3line.active = false;
		task4line.active = false;
	}

	// Update is called once per frame
	void Update () 
	{

		if (Application.loadedLevelName != "MainMenu")
		{
			// The panel is visible only while Tab is held.
			if(Input.GetKeyDown(KeyCode.Tab))
			{
				tasksPanel.active = true;
			}
			
			if(Input.GetKeyUp(KeyCode.Tab))
			{
				tasksPanel.active = false;
			}
		}


		// In Town 7, within 35 units of the car and until mission 2 passes, the funnel shows only
		// while weapon 15 is current.
		if (Application.loadedLevelName == "Town 7" && Vector3.Distance(player.transform.position, myCar.transform.position) < 35f)
		{
		   if (!isMiss2pass)
			{
				if (GetComponent<Weapons>().CurrWeaponNum() == 15)
				{
					if (!myFunnel.active) 
						myFunnel.active = true;
				}
				else if (myFunnel.active) 
					myFunnel.active = false;
			}
				
		}



	}


	public void MissionComplete(int missionNum) 
	{
		
		// Each mission passes at most once, and repeated calls for it do nothing.
		if(missionNum == 1 && isMiss1pass == false)
		{
			isMiss1pass = true;
			task1line.active = true;
		}
		if(missionNum == 2 && isMiss2pass == false)
		{
			isMiss2pass = true;
			task2line.active = true;

			if (Application.loadedLevelName == "Home")
			{
				
			}
			
			if (Application.loadedLevelName == "Town 7") 
			{
				// Update stops touching the funnel once isMiss2pass is set, so destroying it here
				// is not followed by further access.
				Destroy(myFunnel);
				doorTrigger.active = true;
				
				myCar.GetComponent<Rigidbody>().isKinematic = false;
			}
		}

		if(missionNum == 3 && isMiss3pass == false)
		{
			isMiss3pass = true;
			task3line.active = true;

			if (Application.loadedLevelName == "Town 7") 
			{
				GetComponent<PlayerParams>().GameCompleted();
			}
		}
	
		if(missionNum == 4 && isMiss4pass == false)
		{
			isMiss4pass = true;
			task4line.active = true;
			if (Application.loadedLevelName == "Home") 
			{
				GetComponent<PlayerParams>().GameCompleted();
				player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
			}
		}

		// This is checked on every call, so the Home door trigger appears once missions 1 to 3
		// have all passed, in any order.
		if(Application.loadedLevelName == "Home" && isMiss1pass && isMiss2pass && isMiss3pass) doorTrigger.active = true;
		
	}

	public void Sleep() {
	
	// The bed stays untagged until Knocked (in rounds 1 and 2) or ManKilled restores the MotelBed
	// tag.
	motelBed.gameObject.tag = "Untagged";
	
	StartCoroutine(Sleeping());
	
	}

	IEnumerator Sleeping() {
		
		// Control is off for about 15 seconds, and FadeIn runs in parallel rather than being
		// awaited.
		player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
		
		StartCoroutine(FadeIn());

		yield return new WaitForSeconds(10);

		// Night is set only on the first sleep, before any knock.
		if (knockRounds == 0) ToNight();

		GetComponent<Weapons>().AddWeapon(2);
		
		motelDoor.gameObject.tag = "MotelDoor";
		
		motelDoor.GetComponent<MotelDoor>().isKnocked = false;
		
		// Rounds 0 to 2 play distant music, while round 3 enables the police and the completion
		// trigger instead.
		if(knockRounds < 3) musicFarAudio.GetComponent<AudioSource>().Play();
		
		if(knockRounds == 3)
		{
			police.active = true;
			
			completeTrigger.active = true;
		}
		
		yield return new WaitForSeconds(5);
		// Control returns at once while the screen and volume recover over the next several
		// seconds.
		StartCoroutine(FadeOut());
		
		player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
		
	}
	
	IEnumerator FadeIn() {
	
	GetComponent<ScreenFade>().FadeIn();
	
	// Twenty steps of 0.05, a quarter second apart, take volume from 1 to 0 over 5 seconds, while
	// the screen darkens fully in 4.
	for(int i = 20; i > 0; i--)
	{
	AudioListener.volume -= 0.05f;
	yield return new WaitForSeconds(.25f);
	}
	
	// Nothing yields on this coroutine, so this trailing wait changes no timing.
	yield return new WaitForSeconds(3);
	}

	IEnumerator FadeOut() {
	
	GetComponent<ScreenFade>().FadeOut();
	
	for(int i = 20; i > 0; i--)
	{
	AudioListener.volume += 0.05f;
	yield return new WaitForSeconds(.25f);
	}
	
	// Sets volume exactly to 1 after twenty float additions.
	AudioListener.volume = 1f;
	
	yield return new WaitForSeconds(3);
	}

	public void Knocked(){
	
	knockRounds ++;
	
	motelDoor.GetComponent<MotelDoor>().round = knockRounds;
	
	// Before round 3 the bed is made usable again, so the player can sleep into the next round.
	if(knockRounds < 3)motelBed.gameObject.tag = "MotelBed";
	
	if(knockRounds == 3) 
	{
	motelMan.active = true;
	StartCoroutine(ManWaits());
	}
	
	}

	// The man's own Start sets him walking, so he is told to wait once it has run, a frame later.
	IEnumerator ManWaits(){
	yield return null;
	motelMan.GetComponent<People>().SetWait();
	}
	
	public void ManKilled(){
	motelBed.gameObject.tag = "MotelBed";
	}

	public void ToNight(){
		sun.active = false;
		// Night uses near-black ambient colours for sky, equator and ground, black fog and no
		// reflections.
		RenderSettings.ambientSkyColor = new Color(0.05f, 0.05f, 0.05f, 1);
		RenderSettings.ambientEquatorColor = new Color(0.05f, 0.05f, 0.05f, 1);
		RenderSettings.ambientGroundColor = new Color(0.05f, 0.05f, 0.05f, 1);
		RenderSettings.fogColor = Color.black;
		RenderSettings.reflectionIntensity = 0f;
	}

	public void ToDay(){
		sun.active = true;
		// Restores ambient colours, the sun and reflections, but leaves fog colour as ToNight set
		// it.
		RenderSettings.ambientSkyColor = new Color(0.3895437f, 0.5726368f, 0.9632353f, 1);
		RenderSettings.ambientEquatorColor = new Color(0.1362457f, 0.3247975f, 0.7720588f, 1);
		RenderSettings.ambientGroundColor = new Color(0.2081531f, 0.2501119f, 0.4044118f, 1);
		RenderSettings.reflectionIntensity = 1f;
	}

	public void GetTaxi()
	{
		// For example, 150 money leaves 30 and completes the game, while 100 does nothing.
		if (GetComponent<PlayerParams>().playerMoney >= taxiCost)
		{
			GetComponent<PlayerParams>().playerMoney -= taxiCost;
			GetComponent<AudioSource>().PlayOneShot(coins);
			GetComponent<PlayerParams>().GameCompleted();
		}
	}

	public void PresentToFriend()
	{
		task1text.text = "Game Completed";
		friend.gameObject.tag = "Untagged";
		bombTrigger.active = true;
		// Removes whichever weapon is current, whatever its number.
		GetComponent<Weapons>().RemoveWeapon(GetComponent<Weapons>().CurrWeaponNum());
	}
	
	}
