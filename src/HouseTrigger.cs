/*
 * Lowers the outdoor day sound while the player is inside a house trigger and raises it on
 * leaving. The volume goes back up only when PlayerParams reports that the player is no longer in
 * a house. On leaving, a voice line may also play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseTrigger : MonoBehaviour
{
    private GameObject gameScripts;

    public AudioSource dayAudio;
    public AudioClip watADay;
    bool isVoiceTimer;

    // Use this for initialization
    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            dayAudio.volume = 0.1f;
            gameScripts.GetComponent<PlayerParams>().UpdateHouseTriggers(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameScripts.GetComponent<PlayerParams>().UpdateHouseTriggers(false);
            if (!gameScripts.GetComponent<PlayerParams>().GetInHouse())
            {
                dayAudio.volume = 0.3f;
                if (!isVoiceTimer)
                {
                    isVoiceTimer = true;
                    StartCoroutine(VoiceTimer());
                }
            }
        }
    }

    IEnumerator VoiceTimer()
    {
        // After a 1 to 3 second delay the line plays at triple volume scale. isVoiceTimer then
        // stays set for 50 seconds, so exits during that span play nothing.
        yield return new WaitForSeconds(Random.Range(1f, 3f));
        dayAudio.PlayOneShot(watADay, 3f);
        yield return new WaitForSeconds(50f);
        isVoiceTimer = false;
    }
}
