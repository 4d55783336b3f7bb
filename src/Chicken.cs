/*
 * Drives a NavMesh chicken that wanders between random nodes, flees at double speed while crying
 * once it is set on fire, and dies from damage. chickenMode is 0 for idle, 1 for walk, 2 for run
 * and -1 for dead. Burning counts fireTime down and then calls HitMe, and HitMe scales its power
 * by 100, so the burn kills from full health. Death turns the model into a free physics body and
 * removes the object after 120 seconds. GetChicken instead grants weapon 12 and removes the
 * chicken at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class Chicken : MonoBehaviour {
	GameObject gameScripts;

	public GameObject chickenModel;
	public GameObject[] chickenNodes;
	public GameObject destObj;

	GameObject fireObj;
	public GameObject firePrefab;

	Animator anim;
	NavMeshAgent agent;

	public int chickenMode;
	public float chickenHealth;

	bool isDead;
	bool isFire;
	bool isCryTimer;

	public float chickenSpeed = 0.5f;
	/// <summary>
	/// Seconds of burning left, counted down by Update; it is never reset.
	/// </summary>
	float fireTime = 10f;
	public AudioClip chickenCry;

	void Start () {
		gameScripts = GameObject.FindGameObjectWithTag("Scripts");
		anim = gameObject.GetComponent<Animator>();
		agent = gameObject.GetComponent<NavMeshAgent>();
		agent.speed = chickenSpeed;
		chickenHealth = 100;
		SetDestObj();
		SetWalk();
	}

	void Update () {
		// Within 3 units of the current node a new random node is picked, which may be the same
		// one.
		if(chickenMode == 1 && Vector3.Distance(transform.position, destObj.transform.position) < 3){
			SetDestObj();
		}

		if(chickenMode == 2){
			if(Vector3.Distance(transform.position, destObj.transform.position) < 3){
				SetDestObj();
			}
			// isCryTimer keeps one CryTimer running at a time, so a fleeing chicken cries about
			// once per second.
			if(!isCryTimer){
				StartCoroutine(CryTimer());
			}
		}

		if(chickenHealth <= 0 && !isDead){

			StartCoroutine(Death());
		}

		if(isFire){
			fireTime -= 1f *Time.deltaTime;
			if(fireObj != null){
				fireObj.transform.position = new Vector3(transform.position.x, transform.position.y+1.2f, transform.position.z);
				fireObj.transform.rotation = Quaternion.Euler(new Vector3(-90f,0,0));
			}
			if(fireTime <= 0){
				isFire = false;
				Destroy(fireObj);
				// A hit of 10 becomes 1000 damage in HitMe, well past the 100 health set in Start;
				// destObj only gives the knockback direction.
				HitMe(10f, destObj);
			}
		}
	}

	public void SetIdle(){
		chickenMode = 0;
		agent.Stop();
		anim.SetBool("isIdle", true);
		anim.SetBool("isWalk", false);
		anim.SetBool("isRun", false);
	}

	public void SetWalk(){
		chickenMode = 1;
		agent.speed = chickenSpeed;
		agent.Resume();

		anim.SetBool("isIdle", false);
		anim.SetBool("isWalk", true);
		anim.SetBool("isRun", false);
	}

	public void SetRunFromMe(){
		chickenMode = 2;
		agent.speed = chickenSpeed*2f;
		agent.Resume();

		anim.SetBool("isIdle", false);
		anim.SetBool("isWalk", false);
		anim.SetBool("isRun", true);
	}

	public void SetDestObj(){
		// The int overload of Random.Range excludes its upper bound, so any index from 0 to
		// Length-1 can be chosen; an empty chickenNodes throws here.
		destObj = chickenNodes[Random.Range(0, chickenNodes.Length)];
		agent.SetDestination(destObj.transform.position);
	}
	public void HitMe(float hitPower, GameObject hitObject){
		if(!isDead){
			// Example: hitPower 0.5 takes 50 of the 100 health. Death sets isDead before its first
			// yield, so the health check in Update doesn't start it a second time.
			chickenHealth -= hitPower*100;
			if(chickenHealth <= 0){
				StartCoroutine(Death());
			}
			chickenModel.GetComponent<Rigidbody>().AddForce(hitObject.transform.forward * 50f);
		}
	}

	IEnumerator Death(){
		isDead = true;
		chickenHealth = 0;
		chickenMode = -1;
		agent.Stop();
		agent.speed = 0;
		anim.enabled = false;
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(chickenCry, 1);
		// Clearing the trigger and kinematic flags lets the model collide and fall, pushed along
		// the forward axis of the Scripts object.
		chickenModel.GetComponent<BoxCollider>().isTrigger = false;
		chickenModel.GetComponent<Rigidbody>().isKinematic = false;
		chickenModel.GetComponent<Rigidbody>().AddForce(gameScripts.transform.forward * 500f);
		yield return new WaitForSeconds(120);
		Destroy(gameObject);
	}

	public void GetChicken(){
		// Burning or dead chickens can't be picked up.
		if(!isDead && !isFire){
			gameScripts.GetComponent<Weapons>().AddWeapon(12);
			Destroy(gameObject);
		}
	}

	public void SetFire(){
		if(!isFire && !isDead){
			isFire = true;
			GetComponent<AudioSource>().PlayOneShot(chickenCry, 1);
			SetRunFromMe();
			fireObj = Instantiate(firePrefab, new Vector3(transform.position.x, transform.position.y+1.2f, transform.position.z), transform.rotation);
		}
	}

	IEnumerator CryTimer(){
		isCryTimer = true;
		yield return new WaitForSeconds(1);
		GetComponent<AudioSource>().PlayOneShot(chickenCry, 1);
		isCryTimer = false;
	}
}
