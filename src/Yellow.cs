using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gas cloud: one hit per 0.5 s, shared across people and funnels, removed after 10 s.
/// </summary>
public class Yellow : MonoBehaviour
{

    GameObject gameScripts;

    GameObject player;

    /// <summary>
    /// True during the 0.5 s delay, and blocks both HitBox and Funnel collisions.
    /// </summary>
    bool isYellow;

    //Needed to create required people for some missions
    public bool isGas;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once, so an object tagged Scripts must exist when this spawns.
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");

        player = GameObject.FindGameObjectWithTag("Player");

        //Start timer till detroyed
        StartCoroutine(LifeTimer());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Particle collision detection
    void OnParticleCollision(GameObject other)
    {
        //Only allow hit after delay is complete
        if (!isYellow)
        {
            //If hit by hitbox, hit person
            if (other.tag == "HitBox" || other.tag == "Funnel")
            {
                //Block further hits until the delay ends
                isYellow = true;

                StartCoroutine(YellowTimer());

                if (other.tag == "HitBox")
                {
                    //Hit person
                    other.GetComponent<HitBox>().HitMe(0, false, player);

                    //Set person to be required for mission
                    other.transform.parent.GetComponent<People>().isGas = true;

                }

                //Funnel has been hit
                if (other.tag == "Funnel")
                {
                    //Start mission success timer
                    StartCoroutine(MissonTimer());                  
                }
            }
        }
    }

    //Triggering time before vulnerable to attacks again
    IEnumerator YellowTimer()
    {
        yield return new WaitForSeconds(0.5f);

        isYellow = false;
    }

    //Checking how long the smoke has been in the scene
    IEnumerator LifeTimer()
    {
        // Destroying the object stops its coroutines, so a funnel hit in the last second never
        // completes the mission.
        yield return new WaitForSeconds(10);

        //Destory the smoke
        Destroy(gameObject);
    }

    //Timer before the mission completes
    IEnumerator MissonTimer()
    {
        // Each accepted funnel hit starts its own timer.
        yield return new WaitForSeconds(1);

        //Mission complete
        gameScripts.GetComponent<Tasks>().MissionComplete(2);        
    }
}
