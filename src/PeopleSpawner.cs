/*
 * Keeps the crowd topped up: every half second Update counts objects tagged People and, if there
 * are fewer than maxPeople, spawns one type 1 or 2 NPC at a node 50 to 100 units from the player.
 * SpawnPeople scans nodes from the stored cursor k, so successive spawns spread across the node
 * list; People also calls NewPeople to replace NPCs that die or wander off.
 */
using UnityEngine;
using System.Collections;

public class PeopleSpawner : MonoBehaviour
{
	public int maxPeople = 10;
	public GameObject[] people;
	public GameObject cop;
	private GameObject[] nodes;
	private GameObject player;
	/// <summary>
	/// Cursor into nodes kept between calls; set back to 0 after a full pass.
	/// </summary>
	private int k;
	private bool isSpawnTimer;

	void Start ()
	{
		nodes = GameObject.FindGameObjectsWithTag("PeopleNode");
		player = GameObject.FindGameObjectWithTag("Player");
	}

	void Update ()
	{
		if (!isSpawnTimer)
		{
			isSpawnTimer = true;
			GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");

			// Random.Range with int bounds excludes the top, so the type is 1 or 2 and cops are
			// never chosen here.
			if (peoples.Length < maxPeople)
				SpawnPeople(UnityEngine.Random.Range(1, 3), 50.0f);
			StartCoroutine(SpawnTimer());
		}
	}

	public void SpawnPeople(int type, float distance)
	{
		// Takes the first node from k onward that is farther than distance but under 100 units
		// from the player, spawns there and moves k past it; if the scan reaches the end, nothing
		// spawns this call and k resets to 0.
		while(k < nodes.Length)
		{
			if (Vector3.Distance(nodes[k].transform.position, player.transform.position) > distance)
			{
				if (Vector3.Distance(nodes[k].transform.position, player.transform.position) < 100)
				{
					if (type == 1 || type == 2)
					{
						GameObject newPeople = Instantiate(people[UnityEngine.Random.Range(0, people.Length)], nodes[k].transform.position, transform.rotation);
						newPeople.GetComponent<People>().peopleType = type;
					}
					if (type == 3)
					{
						GameObject newCop = Instantiate(cop, nodes[k].transform.position, transform.rotation);
						newCop.GetComponent<People>().peopleType = type;
					}
					k++;
					break;
				}
			}
			k++;
		}
		if (k == nodes.Length)
			k = 0;
	}

	void MixArray(GameObject[] array)
	{
		for (int i = 0; i < array.Length; i++)
		{
			int rand = UnityEngine.Random.Range(0, array.Length);
			GameObject tempGO = array[i];
			array[i] = array[rand];
			array[rand] = tempGO;
		}
	}

	IEnumerator SpawnTimer()
	{
		yield return new WaitForSeconds(0.5f);
		isSpawnTimer = false;
	}
	
	public void NewPeople()
	{
		SpawnPeople(UnityEngine.Random.Range(1, 3), 50.0f);
	}
}
