/*
 * Offers the weapon id in weap for purchase through the object tagged GunTrader.
 */
using UnityEngine;

public class GunForSell : MonoBehaviour
{
    GameObject gunTrader;

    public int weap;

    void Start()
    {
        gunTrader = GameObject.FindGameObjectWithTag("GunTrader");
    }

    void Update()
    {

    }

    public void SellGun()
    {
        gunTrader.GetComponent<GunTrader>().BuyWeapon(weap);
        // Ids 13, 16, 18 and 19, which GunTrader grants without charge, remove this object after
        // the call.
        if (weap == 13 || weap == 16 || weap == 18 || weap == 19)
            Destroy(this.gameObject);
    }
}
