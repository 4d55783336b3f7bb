/*
 * Sells weapons by id in exchange for the money held in PlayerParams on the object tagged Scripts.
 * BuyWeapon compares the balance with the item's price and, if it is enough, adds the weapon
 * through Weapons, subtracts the price and plays the coin clip. Ids 13, 16, 18 and 19 add the
 * weapon with no charge and no sound as long as the balance isn't negative.
 */
using UnityEngine;

public class GunTrader : MonoBehaviour
{
    GameObject gameScripts;
    /// <summary>
    /// Prices are in the units of playerMoney and are compared with &gt;=, so exact funds are
    /// enough.
    /// </summary>
    int costRevolver = 120;
    int costAK = 300;
    int costPistol = 100;
    int costShotgun = 200;
    int costKnife = 10;
    int costGrenade = 50;
    int costBottle = 10;
    int costToyPistol = 10;

    int costGasJerrycan = 50;
    int costScrewdriver = 100;

    public AudioClip coins;
    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void Update()
    {

    }

    /// <summary>
    /// Example: with 150 money, id 3 (price 300) changes nothing, while id 2 adds the weapon and
    /// leaves 30. Ids with no case, such as 1, 8, 11, 12 and 14, pass through the switch with no
    /// effect.
    /// </summary>
    public void BuyWeapon(int weap)
    {
        switch (weap)
        {
            case 2://Revolver
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costRevolver)
                {
                    // The weapon is added before the price is taken, and both depend on the single
                    // balance check above, so a failed check leaves no part of the purchase
                    // behind.
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costRevolver;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            case 3://AK
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costAK)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costAK;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            case 4://Shotgun
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costShotgun)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costShotgun;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            case 5://Knife
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costKnife)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costKnife;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;

            case 6://Pistol
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costPistol)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costPistol;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            case 7://Grenade
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costGrenade)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costGrenade;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            case 9://Bottle
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costBottle)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costBottle;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            case 10://ToyPistol
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costToyPistol)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costToyPistol;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            // Free grant: the balance only has to be zero or more, nothing is subtracted and no
            // coin sound plays.
            case 13:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= 0)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                }
                break;
            // Uses the same check, add, subtract and sound steps as the weapon cases above.
            case 15://GasJerrycan
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costGasJerrycan)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costGasJerrycan;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            // Free grant, handled the same way as id 13.
            case 16:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= 0)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                }
                break;
            case 17://Screwdriver
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costScrewdriver)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costScrewdriver;
                    gameScripts.GetComponent<AudioSource>().PlayOneShot(coins, 1);
                }
                break;
            // Free grant, handled the same way as id 13.
            case 18:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= 0)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                }
                break;
            // Free grant, handled the same way as id 13.
            case 19:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= 0)
                {
                    gameScripts.GetComponent<Weapons>().AddWeapon(weap);
                }
                break;

        }
    }

}
