/*
 * Drives a held throwable toy. A left click while the game is unpaused and balls remain pulses the
 * animator's "isDrop" flag. DropToy then spawns a copy at the hands, facing where the camera
 * looks, and hides the held model. Grenades count down a number shown on screen; at zero the
 * weapon resets its animator and asks Weapons to remove the current slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandsBall : MonoBehaviour
{
    private GameObject mainCamera;
    private GameObject gameScripts;
    public GameObject handsToy;
    public GameObject newToy;
    public Text ammoText;

    public bool isGrenade;
    public int ballCount = 1;
    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void FixedUpdate()
    {
        if (isGrenade)
        {
            ammoText.text = ballCount.ToString();
        } 
    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Mouse0) && ballCount > 0 && gameScripts.GetComponent<Pause>().isPause == false)
        {
            StartCoroutine(DropToyAnim());
        }
    }

    IEnumerator DropToyAnim()
    {
        GetComponent<Animator>().SetBool("isDrop", true);

        yield return new WaitForSeconds(0);

        GetComponent<Animator>().SetBool("isDrop", false);
    }
    void DropToy()
    {
        Instantiate(newToy, new Vector3(gameObject.transform.position.x , gameObject.transform.position.y, gameObject.transform.position.z), mainCamera.transform.rotation);
        handsToy.GetComponent<Renderer>().enabled = false;

        // Only grenades spend a ball, so a non-grenade keeps ballCount at its start value. A
        // grenade starting at 3 goes 3, 2, 1, 0, and the third throw triggers removal.
        if (isGrenade) { ballCount--; }
        if (ballCount <= 0) { StartCoroutine(RemoveMe()); }
    }

    void RendererOn()
    {
        handsToy.GetComponent<Renderer>().enabled = true;
    }

    void OnEnable()
    {
        handsToy.GetComponent<Renderer>().enabled = true;
    }

    IEnumerator RemoveMe()
    {
        GetComponent<Animator>().Rebind();
        GetComponent<Animator>().SetTrigger("Reset");

        yield return new WaitForSeconds(0);

        gameScripts.GetComponent<Weapons>().RemoveWeapon(gameScripts.GetComponent<Weapons>().CurrWeaponNum());
    }
}
