/*
 * Plays a spray attack. A click while unpaused and with no jet active pulses "isSlap", and GasHit
 * plays the jet sound. GasHit also spawns the gas system at gasPos, but at most once per second.
 * The isJet flag acts as that one-second lockout for both paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandsGas : MonoBehaviour

{
    private GameObject player;
    private GameObject mainCamera;
    private GameObject gameScripts;
    public GameObject gasSystem;
    public Transform gasPos;

    public AudioClip jet;
    bool isJet;

    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && gameScripts.GetComponent<Pause>().isPause == false)
        {
            StartCoroutine(GasAnim());
        }
    }

    /// <summary>
    /// Disabling the object stops JetTimer, so the lockout is cleared here; otherwise isJet could
    /// stay true and block every later spray.
    /// </summary>
    void OnEnable()
    {
        isJet = false;
    }

    IEnumerator GasAnim()
    {
        if (!isJet)
        {
            GetComponent<Animator>().SetBool("isSlap", true);

            yield return new WaitForSeconds(0);

            GetComponent<Animator>().SetBool("isSlap", false);
        }
        
    }
    public void GasHit()
    {
        GetComponent<AudioSource>().PlayOneShot(jet, 2.0F);

        
        if (!isJet)
        {
            isJet = true;
            Instantiate(gasSystem, gasPos.position, gasPos.rotation);
            StartCoroutine(JetTimer());
        }
    }

    IEnumerator JetTimer()
    {
        yield return new WaitForSeconds(1);
        isJet = false;
    }
}
