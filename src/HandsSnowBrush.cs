/*
 * Brushes snow off a car. A click while unpaused pulses "isBrush", and CheckSnow looks up to 2
 * units ahead of the camera for a SnowPart collider. A hit plays the brush sound and deactivates
 * that collider's parent. Once no active object is left under carSnow, Tasks is told that mission
 * 2 is complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandsSnowBrush : MonoBehaviour
{
    private GameObject gameScripts;
    private GameObject mainCamera;
    public GameObject carSnow;
    public AudioClip wave;
    void Start ()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }
    

    void Update ()
    {

        if (Input.GetKeyDown(KeyCode.Mouse0) && gameScripts.GetComponent<Pause>().isPause == false)
        {
            StartCoroutine(Wave());
        }
    }

    IEnumerator Wave()
    {
        GetComponent<Animator>().SetBool("isBrush", true);

        yield return new WaitForSeconds(0);

        GetComponent<Animator>().SetBool("isBrush", false);
    }

    public void WaveSound()
    {
        
    }

    public void CheckSnow()
    {
        RaycastHit raycastHit;
        Ray ray = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 2f);
        if (Physics.Raycast(ray, out raycastHit, 2f) && raycastHit.collider.tag == "SnowPart")
        {
            GetComponent<AudioSource>().PlayOneShot(wave, 1f);
            // The parent is hidden rather than the collider, so the whole snow piece disappears
            // and drops out of the IsSnowExists check.
            raycastHit.collider.gameObject.transform.parent.gameObject.active = false;
            if (!IsSnowExists())
            {
                gameScripts.GetComponent<Tasks>().MissionComplete(2);
            }
        }
        
    }

    bool IsSnowExists()
    {
        Transform[] arrayObjs = carSnow.GetComponentsInChildren<Transform>();
        foreach (Transform transformObj in arrayObjs)
        {
            // carSnow lists itself among its own children, so it is skipped; any other active
            // piece means snow remains.
            if (transformObj.gameObject.active && transformObj.gameObject != carSnow)
            {
                return true;
            }
        }
        return false;
    }
}
