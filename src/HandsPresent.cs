/*
 * Gives a present. Pressing E while unpaused casts a ray from the camera, and if it hits an object
 * tagged Friend within 2 units, Tasks records the present.
 */
using UnityEngine;

public class HandsPresent : MonoBehaviour
{
    private GameObject gameScripts;
    private GameObject mainCamera;
    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && gameScripts.GetComponent<Pause>().isPause == false)
        {
            RaycastHit raycastHit;
            // Ray normalises its direction, so the reach comes only from the 2f limit below.
            Ray ray = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 2f);
            if (Physics.Raycast(ray, out raycastHit, 2f) && raycastHit.collider.tag == "Friend")
            {
                gameScripts.GetComponent<Tasks>().PresentToFriend();
            }
        }
    }
}
