/*
 * Runs an unarmed slap. A click while the game isn't paused gives the animator a one-frame isSlap
 * pulse. PlaySlap then sweeps a sphere out from the camera, damages the first HitBox it meets and
 * plays the slap sound only if the hit landed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hand : MonoBehaviour
{
    private GameObject player;
    private GameObject mainCamera;
    private GameObject gameScripts;
    public AudioClip slap;
    public AudioClip attack;
    public float damage;
    /// <summary>
    /// PeopleHit sets this and PlaySlap reads and clears it, so the sound plays only after a real
    /// hit.
    /// </summary>
    private bool isHitted = false;
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if(!gameScripts.GetComponent<Pause>().isPause)
                StartCoroutine(Slap());
        }
    }
    public void PlaySlap()
    {
        PeopleHit();
        if (isHitted)
        {
            GetComponent<AudioSource>().PlayOneShot(slap, 0.5f);
            isHitted = false;
        }
    }
    public void PeopleHit()
    {
        RaycastHit hit;
        // Sweeps a sphere of radius 0.5 for 2 units along the camera's forward axis, and only the
        // first collider it meets counts.
        if (Physics.SphereCast(mainCamera.transform.position,0.5f, mainCamera.transform.TransformDirection(Vector3.forward) * 2, out hit, 2f))
        {
            if (hit.transform.GetComponent<HitBox>())
            {
                hit.transform.GetComponent<HitBox>().HitMe(damage, false, player);
                isHitted = true;
            }                
        }
    }
    IEnumerator Slap()
    {
        GetComponent<Animator>().SetBool("isSlap", true);
        yield return null;
        GetComponent<Animator>().SetBool("isSlap", false);
    }

    public void PlayAttack()
    {
        GetComponent<AudioSource>().PlayOneShot(attack);
    }
}
