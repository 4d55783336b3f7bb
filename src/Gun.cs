/*
 * Fires a hitscan weapon from the main camera, keeps a loaded count and a reserve count of ammo,
 * and writes them to a UI text. Update reads the mouse and the R key, but only while weapMode is
 * 0. Shot spends a round, casts a ray and applies damage, glass breaking, particles and physics
 * force to everything on it; ShotDelay then holds weapMode at 2 to limit the rate of fire.
 * ReloadStart sets weapMode to 3 and the reload animation, and ReloadEnd moves the ammo and sets
 * weapMode back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour
{
    private GameObject gameScripts;
    private GameObject player;
    private GameObject mainCamera;
    public GameObject blood;
    public GameObject hitParticle;
    /// <summary>
    /// When true, every frame the button is held calls Shot, so only secondsDelay limits the rate;
    /// otherwise each press fires once.
    /// </summary>
    public bool isAutomatic;
    public bool isSniper;
    /// <summary>
    /// Minimum gap between shots in seconds, during which ShotDelay keeps weapMode at 2.
    /// </summary>
    public float secondsDelay = 0.1f;
    public AudioClip shot;
    public AudioClip trigger;
    public AudioClip magazineOut;
    public AudioClip magazineIn;

    public AudioClip revolverOpen;
    public AudioClip revolverReload;

    public AudioClip pumpIn;
    public AudioClip pumpOut;
    public AudioClip insertShell;

    /// <summary>
    /// ammoAll is the reserve and ammoNow the loaded rounds; ReloadEnd moves rounds from the first
    /// into the second, up to ammoNowMax.
    /// </summary>
    public int ammoAll;
    public int ammoAllMax;
    public int ammoNow;
    public int ammoNowMax;
    public int gunPower;
    /// <summary>
    /// Input gate: 0 means ready, 2 means waiting out the shot delay and 3 means reloading; firing
    /// and reloading start only at 0.
    /// </summary>
    private int weapMode = 0;
    private float seconds = 0;
    RaycastHit gunHit;
    public Text ammoText;

    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void FixedUpdate()
    {
        // The counter is redrawn every physics step as loaded / reserve, e.g. "5 / 20", and is
        // left as it is while Weapons.IsInfinity() returns true.
        if (!gameScripts.GetComponent<Weapons>().IsInfinity())
            ammoText.text = ammoNow.ToString() + " / " + ammoAll.ToString();
    }

    void Update()
    {
        if (weapMode == 0)
        {
            if (!gameScripts.GetComponent<Pause>().isPause)
            {
                if (isAutomatic)
                {
                    if (Input.GetKey(KeyCode.Mouse0))
                        Shot();
                }
                else
                {
                    if (Input.GetKeyDown(KeyCode.Mouse0))
                        Shot();
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            // A reload starts only when the weapon is idle, the magazine isn't full and reserve
            // rounds exist, so it can't cut into a shot delay or restart itself.
            if (weapMode == 0 && ammoNow < ammoNowMax && ammoAll > 0)
            {
                ReloadStart();
            }

        }
    }

    private Ray gunRay;
    void Shot()
    {

        if (seconds == 0)
        {
            if (ammoNow > 0)
            {
                ammoNow -= 1;
                StartCoroutine(ShotAnim());
                GetComponent<AudioSource>().PlayOneShot(shot, 1f);
                gunRay = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 100);

                // RaycastAll returns every collider within 100 units, not only the first, so one
                // shot passes through and affects all of them.
                RaycastHit[] hits = Physics.RaycastAll(gunRay, 100f);

                foreach (RaycastHit hit in hits)
                {
                    if (hit.transform.GetComponent<HitBox>())
                    {
                        // A hit box gets a blood effect and twice gunPower as damage, e.g.
                        // gunPower 15 deals 30.
                        Instantiate(blood, hit.point, Quaternion.Euler(270, 0, 0));
                        hit.transform.GetComponent<HitBox>().HitMe(gunPower * 2, true,player);
                    }

                    if (hit.collider.tag == "GlassPiece")
                    {
                        // A glass shard sits two levels below its pane: the grandparent's child
                        // renderers are shown, the parent's rigidbodies are handed to physics, and
                        // the grandparent's own renderer, if any, is hidden, so the whole pane is
                        // swapped for falling pieces.
                        Renderer[] rendererComponents = hit.collider.gameObject.transform.parent.transform.parent.GetComponentsInChildren<Renderer>();
                        foreach (Renderer component in rendererComponents)
                        {
                            component.enabled = true;
                        }

                        Rigidbody[] bodyComponents = hit.collider.gameObject.transform.parent.GetComponentsInChildren<Rigidbody>();
                        foreach (Rigidbody component in bodyComponents)
                        {
                            component.isKinematic = false;
                        }
                        if (hit.collider.gameObject.transform.parent.transform.parent.GetComponent<Renderer>())
                            hit.collider.gameObject.transform.parent.transform.parent.GetComponent<Renderer>().enabled = false;
                    }

                    if (!hit.transform.GetComponent<HitBox>() && hit.collider.tag != "People")
                    {
                        // Impact particles point out along the surface normal. Hit boxes and
                        // People-tagged colliders get no particles.
                        Instantiate(hitParticle, hit.point, Quaternion.LookRotation(hit.normal));
                    }

                    if (hit.transform.GetComponent<Rigidbody>())
                    {
                        // Ray keeps its direction normalised, so the push has magnitude 2000 along
                        // the aim.
                        hit.transform.GetComponent<Rigidbody>().AddForce(gunRay.direction * 2000);
                    }

                }
                // Started after the loop, this sets weapMode to 2 so that Update stops calling
                // Shot until secondsDelay has passed.
                StartCoroutine(ShotDelay());
                gameScripts.GetComponent<TestRecoil>().ShotRecoil();
            }
            else
            {
                // With an empty magazine the trigger click plays only on the frame of the press,
                // so holding an automatic doesn't repeat it.
                if(Input.GetKeyDown(KeyCode.Mouse0))
                    GetComponent<AudioSource>().PlayOneShot(trigger, 1f);
            }
        }
    }

    IEnumerator ShotAnim()
    {
        // Sets isShot for one frame and then clears it, giving the animator a short pulse.
        GetComponent<Animator>().SetBool("isShot", true);
        yield return null;
        GetComponent<Animator>().SetBool("isShot", false);
    }
    IEnumerator ShotDelay()
    {
        weapMode = 2;
        yield return new WaitForSeconds(secondsDelay);
        seconds = 0;
        weapMode = 0;
    }

    void ReloadStart()
    {
        // weapMode 3 blocks firing and further reloads until ReloadEnd resets it.
        weapMode = 3;
        GetComponent<Animator>().SetBool("isReload", true);
    }
    void ReloadEnd()
    {
        // Moves one round at a time until the magazine is full or the reserve is empty: with
        // ammoNow 3, max 7 and reserve 10 it ends at 7 and 6; with reserve 2 it ends at 5 and 0.
        while (ammoAll > 0 && ammoNow < ammoNowMax)
        {
            ammoNow += 1;
            ammoAll -= 1;
        }
        GetComponent<Animator>().SetBool("isReload", false);
        weapMode = 0;
    }

    /// <summary>
    /// Each of these hooks only plays one clip on the shared AudioSource, at its own volume.
    /// </summary>
    void MagazineOut()
    {
        GetComponent<AudioSource>().PlayOneShot(magazineOut, .5f);
    }
    void MagazineIn()
    {
        GetComponent<AudioSource>().PlayOneShot(magazineIn, .5f);
    }

    void RevolverOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(revolverOpen, 1.2f);
    }
    void RevolverReload()
    {
        GetComponent<AudioSource>().PlayOneShot(revolverReload, 1f );
    }

    void PumpIn()
    {
        GetComponent<AudioSource>().PlayOneShot(pumpIn, 1f );
    }
    void PumpOut()
    {
        GetComponent<AudioSource>().PlayOneShot(pumpOut, 1f );
    }
    void InsertShell()
    {
        GetComponent<AudioSource>().PlayOneShot(insertShell, 1f );
    }
}
