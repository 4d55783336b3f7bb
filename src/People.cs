/*
 * Drives one pedestrian or cop NPC as a small state machine held in peopleMode, moved by a
 * NavMeshAgent and shown through Animator bools. Update polls the current mode each frame and
 * switches modes by distance to destObj, while the Set* methods change mode, agent speed and
 * animation together. HitMe takes damage from the player, other NPCs, cars and burps: it lowers
 * health and picks a reaction by peopleType, and on death it turns on ragdoll physics, drops money
 * and starts the despawn coroutine. Coroutines time screams, swings, standing up and cleanup after
 * death.
 */
using UnityEngine;
using System.Collections;
using System;

public class People : MonoBehaviour
{
	/// <summary>
	/// Set by PeopleSpawner after instantiation; type 1 flees when hit, type 2 fights the attacker,
	/// and type 3 (cop) heads for the player from Start.
	/// </summary>
	public int peopleType = 1;

	private Animator anim;
	private UnityEngine.AI.NavMeshAgent agent;
	private GameObject gameScripts; 
	private GameObject[] nodes;
	private GameObject player;
	public GameObject destObj;
	public GameObject peopleBody;
	public GameObject money;
	public GameObject legTriggerBox;
	public GameObject handTriggerBox;
	/// <summary>
	/// Mode values: -1 dead, 0 idle, 1 walking between nodes, 2 fleeing, 3 running at destObj, 4
	/// attacking, 5 waiting near destObj, 6 following the player.
	/// </summary>
	public int peopleMode;
	private int peopleWeapon;
	private float peopleHealth;
	private float peopleSpeed;
	private Vector3 startPos;
	/// <summary>
	/// Number of frames during which Update pins the object back to its starting position.
	/// </summary>
	private int startPosSets = 10;
	public bool isDead;
	private bool isHitTimer;
	private bool isScream;
	private bool isFallen;
	private bool isCanStand;
	public bool isGas;
	public AudioClip[] punches;
	public AudioClip[] screams;
	public AudioClip[] policeScreams;
	public AudioClip[] laughs;
	/// <summary>
	/// All rigidbodies under this object, used as ragdoll bones; they stay kinematic unless the
	/// body is knocked down or dead.
	/// </summary>
	private Rigidbody[] phChild;

    void Start ()
	{
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
		nodes = GameObject.FindGameObjectsWithTag("PeopleNode");
		player = GameObject.FindGameObjectWithTag("Player");
		anim = gameObject.GetComponent<Animator>();
		agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		agent.speed = peopleSpeed;
		peopleHealth = 100;
		peopleSpeed = UnityEngine.Random.Range(1.8f, 2.5f);
		peopleMode = 1;
		// Must be filled before PhysOff, which iterates this array.
		phChild = gameObject.GetComponentsInChildren<Rigidbody>();
		PhysOff();
		SetDestObj();
		SetWalk();
		// Cops skip wandering and go for the player at once.
		if (peopleType == 3)
		{
			destObj = player;
			SetRunToMe();
		}
		foreach(Rigidbody child in phChild)
		{
			child.isKinematic = true;
		}
		startPos = transform.position;
		transform.position = startPos;
	}

	void Update ()
	{
		if(startPosSets > 0)
		{
			transform.position = startPos;
			startPosSets--;
		}

		peopleBody.transform.localRotation = Quaternion.Euler(new Vector3(peopleBody.transform.localRotation.z, 0, peopleBody.transform.localRotation.z));
		
		if(peopleMode == 1)
		{
			// Within 2 units of the current node, another random node is picked, so walkers keep
			// wandering.
			if (Vector3.Distance(transform.position, destObj.transform.position) < 2)
				SetDestObj();
		}
		
		if(peopleMode == 2)
		{
			// Fleeing ends on reaching the node picked by SetRunFromMe, and the NPC walks again.
			if (Vector3.Distance(transform.position, destObj.transform.position) < 2)
			{
				SetWalk();
				SetDestObj();
			}

			// isScream stays true until ScreamTimer finishes, so one scream plays every 2 to 4
			// seconds while fleeing.
			if (!isScream)
			{
				isScream = true;
				StartCoroutine(ScreamTimer());
			}
		}


		
		if(peopleMode == 3 && !isFallen)
		{
			if(!isDead)
				agent.SetDestination(destObj.transform.position);

			// Unarmed attackers switch to mode 4 once they are within 2.5 units.
			if (peopleWeapon == 0)
			{
				if (Vector3.Distance(transform.position, destObj.transform.position) < 2.5f)
					SetHitMe();
			}

			if(peopleType == 3 && !isScream)
			{
				isScream = true;
				StartCoroutine(CopsScreamTimer());
			}
		}

		// Turns toward the target and starts a HitTimer swing when none is pending and the Hit
		// state isn't playing. Past 2.8 units it chases again; the 0.3-unit gap to the 2.5-unit
		// entry distance keeps it from flipping every frame.
		if(peopleMode == 4 && !isFallen)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(destObj.transform.position - transform.position), 4 * Time.deltaTime);
			if (!isHitTimer)
			{
				if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Hit"))
				{
					isHitTimer = true;
					StartCoroutine("HitTimer");
				}
			}
			if ((Vector3.Distance(transform.position, destObj.transform.position) > 2.8f))
			{
				SetRunToMe();
			}
		}
		
		// Waiting ends when the target is beyond 3.5 units; mode 6 stops again at 3, and the gap
		// keeps it from toggling.
		if(peopleMode == 5)
		{
			if ((Vector3.Distance(transform.position, destObj.transform.position) > 3.5f))
			{
				SetFallowMe();
			}
		}
		
		if(peopleMode == 6 && !isFallen)
		{
			if(!isDead)
				agent.SetDestination(destObj.transform.position);

			if (peopleWeapon == 0)
			{
				if (Vector3.Distance(transform.position, destObj.transform.position) < 3)
					SetWait();
			}
		}

		// NPCs more than 100 units from the player are removed; types 1 and 2 ask for a
		// replacement so the crowd size holds, but cops do not.
		if(Vector3.Distance(transform.position, player.transform.position) > 100 && !isDead)
		{
			if(peopleType == 1 || peopleType == 2)
				gameScripts.GetComponent<PeopleSpawner>().NewPeople();

			isDead = true;
			Destroy(gameObject);
		}

		// Once the knocked-down body has settled (first rigidbody slower than 0.2), StandUpTimer
		// starts; it clears isCanStand before its first wait, so only one starts.
		if(isCanStand)
		{
			if(phChild[0].velocity.magnitude < 0.2f)
			{
				StartCoroutine(StandUpTimer());
			}
		}
	}

	public void SetIdle()
	{
		// Ignored while fleeing, chasing or attacking, so an idle request can't cut a reaction
		// short.
		if (peopleMode != 3 && peopleMode != 4 && peopleMode != 2)
		{
			peopleMode = 0;
			agent.Stop();
			anim.SetBool("isIdle", true);
			anim.SetBool("isWalk", false);
			anim.SetBool("isRun", false);
		}
	}

	public void SetWait()
	{
		peopleMode = 5;
		agent.Stop();
		anim.SetBool("isIdle", true);
		anim.SetBool("isWalk", false);
		anim.SetBool("isRun", false);
	}

	public void SetWalk()
	{
		peopleMode = 1;
		agent.speed = peopleSpeed;
		agent.Resume();
		anim.SetBool("isIdle", false);
		anim.SetBool("isWalk", true);
		anim.SetBool("isRun", false);
	}

	public void SetRunFromMe()
	{
		peopleMode = 2;
		// Running uses 2.5 times the walk speed, e.g. 2.0 becomes 5.0.
		agent.speed = peopleSpeed * 2.5f;
		agent.Resume();
		anim.SetBool("isIdle", false);
		anim.SetBool("isWalk", false);
		anim.SetBool("isRun", true);
		// A random node becomes the place to flee to.
		SetDestObj();
	}

	public void SetRunToMe()
	{
		peopleMode = 3;
		agent.speed = peopleSpeed * 2.5f;
		agent.Resume();
		anim.SetBool("isIdle", false);
		anim.SetBool("isWalk", false);
		anim.SetBool("isHit", false);
		anim.SetBool("isRun", true);
		// Clearing isHitTimer lets the next entry into mode 4 start a swing at once.
		isHitTimer = false;
	}

	public void SetFallowMe()
	{
		if (peopleMode != 3 && peopleMode != 4 && peopleMode != 2)
		{
			peopleMode = 6;
			agent.speed = peopleSpeed * 2.5f;
			agent.Resume();
			anim.SetBool("isIdle", false);
			anim.SetBool("isWalk", false);
			anim.SetBool("isHit", false);
			anim.SetBool("isRun", true);
			destObj = player;
			isHitTimer = false;
		}
	}

	public void SetHitMe()
	{
		peopleMode = 4;
		agent.Stop();
		anim.SetBool("isIdle", true);
		anim.SetBool("isWalk", false);
		anim.SetBool("isRun", false);
	}

	public void CopToMe()
	{
		if (!isDead)
			SetRunToMe();
	}

	/// <summary>
	/// Any PeopleNode can be picked, the current one included; at least one tagged node must exist.
	/// </summary>
	public void SetDestObj()
    {
		destObj = nodes[UnityEngine.Random.Range(0,nodes.Length)];
		agent.SetDestination(destObj.transform.position);
	}

	/// <summary>
	/// Non-kinematic bodies hand the character to physics for falls and death.
	/// </summary>
	public void PhysOn()
	{
		foreach (Rigidbody child in phChild)
		{
			child.isKinematic = false;
		}
	}

	public void PhysOff()
	{
		foreach (Rigidbody child in phChild)
		{
			child.isKinematic = true;
		}
	}

	public void HitMe(float hitPower, bool isGun, bool isStrong, GameObject hitObject)
	{
		// Health starts at 100, so five 20-point punches kill; a zero-power hit, as from a burp,
		// only triggers the reaction.
		peopleHealth -= hitPower;
		if(peopleHealth <= 0 && !isDead)
		{
			peopleMode = -1;
			agent.Stop();
			agent.speed = 0;
			anim.enabled = false;
			PhysOn();
            // Each death spawns three money pickups 2 units above the body, thrown upward and
            // spun.
            for(int i = 0, drops = 3; i < drops; i ++)
            {
                GameObject obj = Instantiate(money, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), transform.rotation);
                obj.GetComponent<Rigidbody>().AddForce(transform.up * 1.0f, ForceMode.Impulse);
				obj.GetComponent<Rigidbody>().AddTorque(5.0f, 5.0f, 5.0f, ForceMode.Impulse);
            }
			isDead = true;
			// In SmallTown the wanted level rises by 10 only if the player struck the blow or was
			// this NPC's target.
			if (hitObject == player || destObj == player)
			{
				if (Application.loadedLevelName == "SmallTown")
					gameScripts.GetComponent<PlayerParams>().WantedUp(10);
			}
			StartCoroutine(PeopleDeath());
		}
		// Survivors turn on the attacker's root object; car hits pass a null hitObject, so they
		// only knock the NPC down.
		if (!isDead)
		{
			if (hitObject != null)
			{
				if (peopleType == 1 && peopleMode != 2)
					SetRunFromMe();
				if (peopleType == 2 && peopleMode != 3)
				{
					destObj = hitObject.transform.root.gameObject;
					SetRunToMe();
				}
				if (peopleType == 3 && peopleMode != 3)
				{
					destObj = hitObject.transform.root.gameObject;
					SetRunToMe();
				}
			}

			// A strong hit ragdolls the body; CanStandUpTimer waits one frame before Update starts
			// checking whether the body has come to rest.
			if (isStrong)
			{
				isFallen = true;
				agent.Stop();
				anim.SetBool("isIdle", false);
				anim.SetBool("isWalk", false);
				anim.SetBool("isHit", false);
				anim.SetBool("isRun", false);
				GetComponent<RagdollHelper>().ragdolled = true;
				PhysOn();
				if (!isDead)
					StartCoroutine(CanStandUpTimer());
			}
		}
	}

	/// <summary>
	/// Passes the facing direction to the leg trigger box to deal damage; Hook does the same with
	/// the hand box.
	/// </summary>
	void Kick()
	{
		legTriggerBox.GetComponent<TriggerBox>().EnemyDamage(transform.forward);
	}

	void Hook()
	{
		handTriggerBox.GetComponent<TriggerBox>().EnemyDamage(transform.forward);
	}

	/// <summary>
	/// Lands an unarmed punch if destObj is within 4 units: 20 damage to the player, found by its
	/// CharacterController, or to a living NPC, with a punch sound.
	/// </summary>
	public void PlayerDamage()
	{
		if (Vector3.Distance(transform.position, destObj.transform.position) <= 4)
		{
			if (destObj.GetComponent<CharacterController>())
			{
				if (peopleWeapon == 0)
				{
					gameScripts.GetComponent<PlayerParams>().Damage(20, transform.forward);
					GetComponent<AudioSource>().PlayOneShot(punches[UnityEngine.Random.Range(0, punches.Length)], 2.5f);
				}
			}
			if (destObj.GetComponent<People>())
			{
				if (!destObj.GetComponent<People>().isDead)
				{
					if (peopleWeapon == 0)
					{
						destObj.GetComponent<People>().HitMe(20, false, false, gameObject);
						GetComponent<AudioSource>().PlayOneShot(punches[UnityEngine.Random.Range(0, punches.Length)], 2.5f);
					}
				}
			}
		}
	}




	/// <summary>
	/// Picks one of two hit animations, then one frame later sets idle again so the swing triggers
	/// once; isHitTimer stays set until EndAttack runs.
	/// </summary>
	IEnumerator HitTimer()
	{
		anim.SetBool("isIdle", false);
		anim.SetBool("isHit", true);
		int hitType = UnityEngine.Random.Range(0, 2);
		if(hitType == 0)
			anim.SetFloat("hitType",0);
		if (hitType == 1)
			anim.SetFloat("hitType", 1);
		yield return null;
		anim.SetBool("isIdle", true);
		anim.SetBool("isHit", false);
	}

	void EndAttack()
	{
		StartCoroutine(EndAttackTimer());
	}

	/// <summary>
	/// The 0.2 second delay before clearing isHitTimer spaces out swings.
	/// </summary>
	IEnumerator EndAttackTimer()
	{
		yield return new WaitForSeconds(0.2f);
		isHitTimer = false;
	}

	/// <summary>
	/// Disables the collider at once, asks for a replacement after 10 seconds for types 1 and 2,
	/// and destroys the body 25 seconds later, 35 seconds after death in all.
	/// </summary>
	IEnumerator PeopleDeath()
	{
		if(Application.loadedLevelName == "Motel")
			gameScripts.GetComponent<Tasks>().ManKilled();
		GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(10);
		if(peopleType == 1 || peopleType == 2)
			gameScripts.GetComponent<PeopleSpawner>().NewPeople();
		yield return new WaitForSeconds(25);
		Destroy(gameObject);
	}

	/// <summary>
	/// Car contact is a 10-point strong hit with no attacker, so the NPC falls but keeps its
	/// current reaction.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Car")
		{
			HitMe(10, false, true, null);
		}
	}

	public bool GetIsDead()
	{
		return isDead;
	}



	IEnumerator ScreamTimer()
	{
		GetComponent<AudioSource>().PlayOneShot(screams[UnityEngine.Random.Range(0, screams.Length)], 3.0f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(2.0f,4.0f));
		isScream = false;
	}

	IEnumerator CopsScreamTimer()
	{
		GetComponent<AudioSource>().PlayOneShot(policeScreams[UnityEngine.Random.Range(0, policeScreams.Length)], 3.0f);
		yield return new WaitForSeconds(UnityEngine.Random.Range(2.0f, 4.0f));
		isScream = false;
	}

	IEnumerator CanStandUpTimer()
	{
		yield return null;
		isCanStand = true;
	}

	/// <summary>
	/// Waits about a second, then leaves ragdoll unless the NPC died or was knocked down again
	/// meanwhile, which sets isCanStand again.
	/// </summary>
	IEnumerator StandUpTimer()
	{
		isCanStand = false;
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, 1.1f));
		if(!isDead && !isCanStand)
		{
			GetComponent<RagdollHelper>().ragdolled = false;
			PhysOff();
		}
	}

	/// <summary>
	/// Restores the movement of the mode held before the fall; attackers in mode 4 go back to
	/// chasing, and modes 5 and 6 are left as they are.
	/// </summary>
	void ToLive()
	{
		isFallen = false;
		switch (peopleMode)
		{
			case 0:
				SetIdle();
				break;
			case 1:
				SetWalk();
				break;
			case 2:
				SetRunFromMe();
				break;
			case 3:
				SetRunToMe();
				break;
			case 4:
				SetRunToMe();
				break;
		}
	}

	public void BurpReaction(GameObject obj)
	{
		StartCoroutine(StartBurpReaction(obj));
	}

	IEnumerator StartBurpReaction(GameObject obj)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f,1.0f));
		// One burp in five provokes a zero-damage hit reaction toward the burper; otherwise the
		// NPC laughs.
		if(UnityEngine.Random.Range(0, 5) == 0)
			HitMe(0, false, false, obj);
		else
			GetComponent<AudioSource>().PlayOneShot(laughs[UnityEngine.Random.Range(0, laughs.Length)], 1.5f);
	}

	IEnumerator StartPosTimer()
	{
		for (int i = 0; i < 10; i++)
		{
			transform.position = new Vector3(-157.7224f, 3.049848f, -202.7765f);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
