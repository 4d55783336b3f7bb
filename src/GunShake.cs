/*
 * Sways the weapon while movement keys are held and draws it back to its starting local position
 * otherwise. Releasing Left Shift starts PosToInit, which sets isToInit to pause the sway until
 * the weapon is back in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunShake : MonoBehaviour
{
    Vector3 initPos;
    bool isToInit;
    private float amp_x = 0.1f;
    private float amp_y = 0.1f;
    private float amp_x_speed = 5f;
    private float amp_y_speed = 10f;
    void Start()
    {
        initPos = gameObject.transform.localPosition;
    }

    void Update()
    {
        ShakeGun();
        if (Input.GetKeyUp(KeyCode.LeftShift))
            StartCoroutine(PosToInit());
    }

    private void ShakeGun()
    {
        // Translate adds a step each frame in proportion to a sine or cosine of time, so the
        // offset swings back and forth; holding Shift doubles the frequency and makes each step
        // four times larger. With no movement key held, the position eases back at a rate of 5 ×
        // deltaTime.
        if ((Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) && !isToInit)
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                transform.Translate(Vector3.right * Time.deltaTime * amp_x * 4 * Mathf.Sin(Time.time * amp_x_speed * 2));
                transform.Translate(Vector3.up * Time.deltaTime * amp_y * 4 * (Mathf.Cos(Time.time * amp_y_speed * 2) / 2));
            }
            else
            {
                transform.Translate(Vector3.right * Time.deltaTime * amp_x * Mathf.Sin(Time.time * amp_x_speed));
                transform.Translate(Vector3.up * Time.deltaTime * amp_y * (Mathf.Cos(Time.time * amp_y_speed) / 2));
            }
        }
        else
            gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, initPos, Time.deltaTime * 5);
    }

    IEnumerator PosToInit()
    {
        isToInit = true;
        float t = 0;
        // Lerp clamps t, so once t reaches 1, after about ten steps of 0.1, the position equals
        // initPos and the loop ends.
        while (gameObject.transform.localPosition != initPos)
        {
            gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, initPos, t);
            t += 0.1f;
            yield return new WaitForSeconds(0.01f);
        }
        isToInit = false;
    }
}
