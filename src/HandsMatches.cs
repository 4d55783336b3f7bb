/*
 * Lights a match in two animated tries. A click while the match is unlit pulses "isTrying",
 * FirstTrying plays a strike, and SecondTrying has even odds of either lighting the flame or
 * dropping the match under physics. While lit, Update burns down fireTime and sets any Chicken
 * straight ahead within 1.6 units on fire each frame. AnimEnd and OnDisable put a dropped match
 * back at its recorded local pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandsMatches : MonoBehaviour
{
    GameObject gameScripts;
    GameObject mainCamera;
    public GameObject fire;
    public GameObject oneMatch;
    float fireTime;
    public AudioClip matchStrike;
    public AudioClip matchLight;
    Vector3 startMatchPos;
    Quaternion startMatchRot;
    bool isFire;
    Ray camRay;

    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        fire.SetActive(false);
        fireTime = 10f;
        startMatchPos = oneMatch.transform.localPosition;
        startMatchRot = oneMatch.transform.localRotation;
    }

    void Update()
    {
        if (!isFire && Input.GetKeyDown(KeyCode.Mouse0) && gameScripts.GetComponent<Pause>().isPause == false)
        {
            StartCoroutine(Trying());
        }

        if (isFire)
        {
            // fireTime starts at 10 seconds but is reset to 5 on burnout, so the first light lasts
            // 10 seconds and later ones 5, until OnDisable restores 10.
            fireTime -= 1f * Time.deltaTime;
            // This sets the world rotation every frame, so the flame keeps pointing the same way
            // however the hand moves.
            fire.transform.rotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));

            camRay = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward));
            RaycastHit raycastHit;

            if (Physics.Raycast(camRay, out raycastHit, 1.6F) && raycastHit.collider.gameObject.GetComponent<Chicken>())
            {
                raycastHit.collider.gameObject.GetComponent<Chicken>().SetFire();
            }

            if (fireTime <= 0f)
            {
                fireTime = 5f;
                isFire = false;
                fire.SetActive(false);
            }

        }
    }

    IEnumerator Trying()
    {
        GetComponent<Animator>().SetBool("isTrying", true);

        yield return new WaitForSeconds(0);

        GetComponent<Animator>().SetBool("isTrying", false);
    }

    public void FirstTrying()
    {
        GetComponent<AudioSource>().PlayOneShot(matchStrike, 0.5f);
    }

    public void SecondTrying()
    {
        // The int overload excludes the upper bound, so this returns 0 or 1 with equal chance.
        if (Random.Range(0, 2) == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(matchLight, 0.5f);
            fire.SetActive(true);
            isFire = true;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(matchStrike, 0.5f);
            oneMatch.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    public void AnimEnd()
    {
        if (!isFire)
        {
            // Making the match kinematic again stops physics from moving it before its pose is
            // restored.
            oneMatch.GetComponent<Rigidbody>().isKinematic = true;
            oneMatch.transform.localPosition = startMatchPos;
            oneMatch.transform.localRotation = startMatchRot;
        }
    }

    void OnDisable()
    {
        if (isFire)
        {
            isFire = false;
        }
        fire.SetActive(false);
        fireTime = 10f;
        oneMatch.GetComponent<Rigidbody>().isKinematic = true;
        oneMatch.transform.localPosition = startMatchPos;
        oneMatch.transform.localRotation = startMatchRot;
    }
}
