/*
 * Handles drinking from a held beer. A click while the game isn't paused gives the animator a
 * one-frame isDrunk pulse. PlayDrunk plays the drinking clip, and PlayBurp starts the drunk
 * effects followed by delayed damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class HandBeer : MonoBehaviour
{
    private GameObject gameScripts;
    private GameObject mainCamera;
    private GameObject player;

    public AudioClip drunk;
    public AudioClip beerBurp;

    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!gameScripts.GetComponent<Pause>().isPause)
                StartCoroutine(Drunk());
        }
    }

    public void PlayDrunk()
    {
        GetComponent<AudioSource>().PlayOneShot(drunk, 1f);
    }

    IEnumerator Drunk()
    {
        GetComponent<Animator>().SetBool("isDrunk", true);
        yield return null;
        GetComponent<Animator>().SetBool("isDrunk", false);
    }
    IEnumerator Help()
    {
        GetComponent<Animator>().SetBool("isHelp", true);
        yield return null;
        GetComponent<Animator>().SetBool("isHelp", false);
    }
    public void PlayBurp()
    {
        StartCoroutine(StartPlayBurp());
    }
    /// <summary>
    /// Plays the burp, starts the controller's drunk state and turns on motion blur and vignette on
    /// the camera. After 0.7 seconds it deals a random 30 to 40 damage in the direction of this
    /// object's forward axis.
    /// </summary>
    IEnumerator StartPlayBurp()
    {
        GetComponent<AudioSource>().PlayOneShot(beerBurp, 1f);
        player.GetComponent<FirstPersonController>().StartDrunk();
        mainCamera.GetComponent<MotionBlur>().enabled = true;
        mainCamera.GetComponent<VignetteAndChromaticAberration>().enabled = true;
        yield return new WaitForSeconds(0.7f);
        gameScripts.GetComponent<PlayerParams>().Damage(Random.Range(30f, 40f), this.transform.forward);
    }
}
