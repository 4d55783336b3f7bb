/*
 * Passes damage from one body part to the character it belongs to, found as the root of its
 * hierarchy. Hits are scaled by hitBoxFactor, and fast impacts from other rigidbodies also count
 * as hits.
 */
using UnityEngine;

public class HitBox : MonoBehaviour
{
    private GameObject rootObj;
    public float hitBoxFactor = 1f;
    void Start ()
    {
        rootObj = gameObject.transform.root.gameObject;
        if (gameObject.GetComponent<CharacterJoint>())
        {
            gameObject.GetComponent<CharacterJoint>().enableProjection = true;
        }
    }
	
	void Update ()
    {
        
    }

    void LateUpdate()
    {
    }

    public void HitMe(float hitPower, bool isGun, GameObject hitObject)
    {
        if (rootObj.GetComponent<People>())
        {
            // A People root gets the scaled power; for example, 10 at a factor of 2 arrives as 20.
            rootObj.GetComponent<People>().HitMe(hitPower * hitBoxFactor, isGun, false, hitObject);
        }

        if (rootObj.GetComponent<Chicken>())
        {
            rootObj.GetComponent<Chicken>().HitMe(hitPower * hitBoxFactor, hitObject);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // The root check keeps a character's own parts from hitting itself. Only bodies moving
        // faster than 3 units per second count.
        if (collision.gameObject.GetComponent<Rigidbody>() && (collision.gameObject.transform.root != gameObject.transform.root))
        {
            if (collision.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 3 && rootObj.GetComponent<People>())
            {
                rootObj.GetComponent<People>().HitMe(1f, false, true, null);
            }
        }
    }
}
