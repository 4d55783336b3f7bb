/*
 * Keeps the player's held items as a list of integer ids. It restores that list per level from
 * PlayerPrefs, shows the matching hands object and HUD icon, and turns mouse input into the
 * hand-free actions. Start hides every hands object, adds the default ids 0, 1, 8 and 11 (plus 19
 * in SmallTown), restores saved ids and ammo, then draws list slot 0. currWeapon is an index into
 * allWeapons, not an id, and CurrWeaponNum turns it into the id that DrawWeapon, IsInfinity and
 * Update compare against. Ammo is held on Gun or HandsBall components of the hands objects.
 * AddWeapon, GetAmmoNow and GetAmmoAll activate such an object, touch it, then deactivate it again
 * unless it is the current item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Weapons : MonoBehaviour
{
	/// <summary>
	/// Found by the "Player" tag in Start. It is the origin of the 10-unit radius used for burp
	/// reactions.
	/// </summary>
	private GameObject player;

	/// <summary>
	/// Found by the "MainCamera" tag. Its position and rotation place the yellow and spit effects.
	/// </summary>
	private GameObject mainCamera;

	/// <summary>
	/// One hands object per id, of which DrawWeapon activates at most one. Ids 0, 8 and 11 have no
	/// hands object and only change the icon.
	/// </summary>
	public GameObject hands;

	public GameObject handsRevolver;

	public GameObject handsAK;

	public GameObject handsShotgun;

	public GameObject handsKnife;

	public GameObject handsPistol;

	public GameObject handsGrenade;

	public GameObject yellowSystem;

	public GameObject handsBottle;

	public GameObject handsToyPistol;

	public GameObject spitSystem;

	public GameObject handsChicken;

	public GameObject handsMatches;

	public GameObject handsBall;

	public GameObject handsJerrycan;

	public GameObject handsBasketballBall;

	public GameObject handsScrewdriver;

	public GameObject handsSnowBrush;

	public GameObject handsPresent;

	public int currWeapon;

	public int ammoNow;

	public int ammoAll;

	/// <summary>
	/// Ids the player holds, in the order they were added, which is also the scroll order.
	/// AddWeapon never stores an id twice.
	/// </summary>
	private List<int> allWeapons = new List<int>();

	/// <summary>
	/// Item ids run 0 to 19, so a save holds at most this many items.
	/// </summary>
	public const int maxWeapons = 20;

	/// <summary>
	/// Update picks one of these at random for each burp.
	/// </summary>
	public AudioClip[] funSound;

	public AudioClip spit;

	/// <summary>
	/// HUD image whose sprite DrawWeapon swaps for the current id.
	/// </summary>
	public Image gunSprite;

	public Sprite akIco;

	public Sprite handIco;

	public Sprite revolverIco;

	public Sprite pistolIco;

	public Sprite shotgunIco;

	public Sprite knifeIco;

	public Sprite faceIco;

	public Sprite grenadeIco;

	public Sprite shortsIco;

	public Sprite bottleIco;

	public Sprite toyPistolIco;

	public Sprite spitIco;

	public Sprite chickenlIco;

	public Sprite matchesIco;

	public Sprite ballIco;

	public Sprite jerrycanIco;

	public Sprite basketballBallIco;

	public Sprite screwdriverIco;

	public Sprite snowBrushIco;

	public Sprite presentIco;

	/// <summary>
	/// Cooldown flags. Each is set on use and cleared by its coroutine: 2 s for the burp, 0.07 to
	/// 0.12 s for yellow, 1 s for spit.
	/// </summary>
	private bool isFunTimer;

	private bool isYellow;

	private bool isSpit;

	/// <summary>
	/// DrawWeapon writes "Over9000" here only for items IsInfinity accepts. Other items leave the
	/// text unchanged in this class.
	/// </summary>
	public Text ammoText;

	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// Clears any hands object left active in the scene before the list is built.
		HideAllWeap();
		// The defaults go in first, so id 0 sits at index 0 and DrawWeapon(0) at the end shows it.
		// None of these ids reach AddWeapon's switch.
		AddWeapon(0);
		AddWeapon(1);
		AddWeapon(8);
		AddWeapon(11);
		if (Application.loadedLevelName == "SmallTown")
		{
			AddWeapon(19);
		}
		// Restores every saved item for this level. Keys follow "<curLevel>_Weap_<i>", with
		// "_AmmoNow" and "_AmmoAll" added for the counts. For example, curLevel 2 gives
		// "2_Weap_0_AmmoNow". A missing index is skipped.
		for (int i = 0; i < maxWeapons; i++)
		{
			if (!PlayerPrefs.HasKey(Global.curLevel + "_Weap_" + i))
			{
				continue;
			}
			// AddWeapon first fills a gun to its max, or adds one to the grenade count. The switch
			// below then overwrites those counts with the saved values, so this order must stay.
			// Ids outside 2, 3, 4, 6 and 7 come back with no saved count.
			AddWeapon(PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i));
			switch (PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i))
			{
			case 2:
				handsRevolver.active = true;
				handsRevolver.GetComponent<Gun>().ammoNow = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoNow");
				handsRevolver.GetComponent<Gun>().ammoAll = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoAll");
				handsRevolver.active = false;
				break;
			case 3:
				handsAK.active = true;
				handsAK.GetComponent<Gun>().ammoNow = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoNow");
				handsAK.GetComponent<Gun>().ammoAll = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoAll");
				handsAK.active = false;
				break;
			case 4:
				handsShotgun.active = true;
				handsShotgun.GetComponent<Gun>().ammoNow = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoNow");
				handsShotgun.GetComponent<Gun>().ammoAll = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoAll");
				handsShotgun.active = false;
				break;
			case 6:
				handsPistol.active = true;
				handsPistol.GetComponent<Gun>().ammoNow = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoNow");
				handsPistol.GetComponent<Gun>().ammoAll = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoAll");
				handsPistol.active = false;
				break;
			case 7:
				handsGrenade.active = true;
				handsGrenade.GetComponent<HandsBall>().ballCount = PlayerPrefs.GetInt(Global.curLevel + "_Weap_" + i + "_AmmoNow");
				handsGrenade.active = false;
				break;
			}
		}
		// Shows list index 0, which holds id 0 because the defaults are added first.
		DrawWeapon(0);
	}

	private void Update()
	{
		// Scrolling is blocked while paused, in MainMenu, in a car or when dead. For the item
		// actions below, only pause stops them.
		if (!GetComponent<Pause>().isPause && Application.loadedLevelName != "MainMenu" && !GetComponent<PlayerParams>().GetInCar() && !GetComponent<PlayerParams>().IsDead())
		{
			// Scrolling down steps the index back and wraps from 0 to the last slot. With 5 items,
			// index 0 becomes 4.
			if (Input.GetAxis("Mouse ScrollWheel") < 0f)
			{
				if (currWeapon > 0)
				{
					currWeapon--;
				}
				else
				{
					currWeapon = allWeapons.Count - 1;
				}
				DrawWeapon(currWeapon);
			}
			if (Input.GetAxis("Mouse ScrollWheel") > 0f)
			{
				// Scrolling up wraps the last slot back to 0. With 5 items, index 4 becomes 0.
				if (currWeapon < allWeapons.Count - 1)
				{
					currWeapon++;
				}
				else
				{
					currWeapon = 0;
				}
				DrawWeapon(currWeapon);
			}
		}
		if (GetComponent<Pause>().isPause)
		{
			return;
		}
		// Id 0 on click plays a random burp at volume 0.7 and starts a 2 s cooldown. Every object
		// tagged People within 10 units of the player then gets BurpReaction.
		if (Input.GetKeyDown(KeyCode.Mouse0) && CurrWeaponNum() == 0 && !isFunTimer)
		{
			isFunTimer = true;
			GetComponent<AudioSource>().PlayOneShot(funSound[UnityEngine.Random.Range(0, funSound.Length)], 0.7f);
			StartCoroutine(FunSoundTimer());
			GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");
			for (int i = 0; i < peoples.Length; i++)
			{
				if (Vector3.Distance(peoples[i].transform.position, player.transform.position) < 10f)
				{
					peoples[i].GetComponent<People>().BurpReaction(player);
				}
			}
		}
		// Uses GetKey, so while the button is held, id 8 spawns yellowSystem once per 0.07 to 0.12
		// s cooldown.
		if (Input.GetKey(KeyCode.Mouse0) && CurrWeaponNum() == 8 && !isYellow)
		{
			// Spawn point is the camera lowered by 0.8, then moved 1 unit along its forward. A
			// camera at (0,2,0) facing +z gives (0,1.2,1).
			UnityEngine.Object.Instantiate(yellowSystem, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y - 0.8f, mainCamera.transform.position.z) + mainCamera.transform.forward * 1f, mainCamera.transform.rotation);
			isYellow = true;
			StartCoroutine(YellowTimer());
		}
		// Id 11 spits once per click at volume 2, then waits 1 s before the next.
		if (Input.GetKeyDown(KeyCode.Mouse0) && CurrWeaponNum() == 11 && !isSpit)
		{
			GetComponent<AudioSource>().PlayOneShot(spit, 2f);
			UnityEngine.Object.Instantiate(spitSystem, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y - 0.8f, mainCamera.transform.position.z) + mainCamera.transform.forward * 1f, mainCamera.transform.rotation);
			isSpit = true;
			StartCoroutine(SpitTimer());
		}
	}

	/// <summary>
	/// Takes a list index, not an id.
	/// </summary>
	public void ChangeWeapon(int weapon)
	{
		currWeapon = weapon;
		DrawWeapon(weapon);
	}

	/// <summary>
	/// weapon is a list index. An index outside allWeapons makes the List indexer throw
	/// ArgumentOutOfRangeException. Everything is hidden first, then the icon and hands object for
	/// the looked-up id are set.
	/// </summary>
	public void DrawWeapon(int weapon)
	{
		HideAllWeap();
		if (allWeapons[weapon] == 0)
		{
			gunSprite.GetComponent<Image>().sprite = faceIco;
		}
		if (allWeapons[weapon] == 1)
		{
			gunSprite.GetComponent<Image>().sprite = handIco;
			hands.active = true;
		}
		if (allWeapons[weapon] == 2)
		{
			gunSprite.GetComponent<Image>().sprite = revolverIco;
			handsRevolver.active = true;
		}
		if (allWeapons[weapon] == 3)
		{
			gunSprite.GetComponent<Image>().sprite = akIco;
			handsAK.active = true;
		}
		if (allWeapons[weapon] == 4)
		{
			gunSprite.GetComponent<Image>().sprite = shotgunIco;
			handsShotgun.active = true;
		}
		if (allWeapons[weapon] == 5)
		{
			gunSprite.GetComponent<Image>().sprite = knifeIco;
			handsKnife.active = true;
		}
		if (allWeapons[weapon] == 6)
		{
			gunSprite.GetComponent<Image>().sprite = pistolIco;
			handsPistol.active = true;
		}
		if (allWeapons[weapon] == 7)
		{
			gunSprite.GetComponent<Image>().sprite = grenadeIco;
			handsGrenade.active = true;
		}
		if (allWeapons[weapon] == 8)
		{
			gunSprite.GetComponent<Image>().sprite = shortsIco;
		}
		if (allWeapons[weapon] == 9)
		{
			gunSprite.GetComponent<Image>().sprite = bottleIco;
			handsBottle.active = true;
		}
		if (allWeapons[weapon] == 10)
		{
			gunSprite.GetComponent<Image>().sprite = toyPistolIco;
			handsToyPistol.active = true;
		}
		if (allWeapons[weapon] == 11)
		{
			gunSprite.GetComponent<Image>().sprite = spitIco;
		}
		if (allWeapons[weapon] == 12)
		{
			gunSprite.GetComponent<Image>().sprite = chickenlIco;
			handsChicken.active = true;
		}
		if (allWeapons[weapon] == 13)
		{
			gunSprite.GetComponent<Image>().sprite = matchesIco;
			handsMatches.active = true;
		}
		if (allWeapons[weapon] == 14)
		{
			gunSprite.GetComponent<Image>().sprite = ballIco;
			handsBall.active = true;
		}
		if (allWeapons[weapon] == 15)
		{
			gunSprite.GetComponent<Image>().sprite = jerrycanIco;
			handsJerrycan.active = true;
		}
		if (allWeapons[weapon] == 16)
		{
			gunSprite.GetComponent<Image>().sprite = basketballBallIco;
			handsBasketballBall.active = true;
		}
		if (allWeapons[weapon] == 17)
		{
			gunSprite.GetComponent<Image>().sprite = screwdriverIco;
			handsScrewdriver.active = true;
		}
		if (allWeapons[weapon] == 18)
		{
			gunSprite.GetComponent<Image>().sprite = snowBrushIco;
			handsSnowBrush.active = true;
		}
		if (allWeapons[weapon] == 19)
		{
			gunSprite.GetComponent<Image>().sprite = presentIco;
			handsPresent.active = true;
		}
		// Ids 2, 3, 4, 6, 7 and 16 fail IsInfinity, so their ammo text is not written here.
		if (IsInfinity())
		{
			ammoText.text = "Over9000";
		}
	}

	/// <summary>
	/// Deactivates all 17 hands objects. The icon and ammo text are left as they are.
	/// </summary>
	public void HideAllWeap()
	{
		hands.active = false;
		handsRevolver.active = false;
		handsAK.active = false;
		handsShotgun.active = false;
		handsKnife.active = false;
		handsPistol.active = false;
		handsGrenade.active = false;
		handsBottle.active = false;
		handsToyPistol.active = false;
		handsChicken.active = false;
		handsMatches.active = false;
		handsBall.active = false;
		handsJerrycan.active = false;
		handsBasketballBall.active = false;
		handsScrewdriver.active = false;
		handsSnowBrush.active = false;
		handsPresent.active = false;
	}

	/// <summary>
	/// An id already held is not added again, but it still runs the switch. A repeat revolver
	/// refills its ammo to max, and a repeat grenade or basketball adds one to its count.
	/// </summary>
	public void AddWeapon(int weap)
	{
		if (!WeaponContains(weap))
		{
			allWeapons.Add(weap);
		}
		// allWeapons[currWeapon] is the current item, while a new id goes to the end of the list,
		// so a new gun is shown only if it happens to match the current id.
		switch (weap)
		{
		case 2:
			handsRevolver.active = true;
			handsRevolver.GetComponent<Gun>().ammoNow = handsRevolver.GetComponent<Gun>().ammoNowMax;
			handsRevolver.GetComponent<Gun>().ammoAll = handsRevolver.GetComponent<Gun>().ammoAllMax;
			// Each gun or ball stays shown if it is the current item.
			if (allWeapons[currWeapon] != weap)
			{
				handsRevolver.active = false;
			}
			break;
		case 3:
			handsAK.active = true;
			handsAK.GetComponent<Gun>().ammoNow = handsAK.GetComponent<Gun>().ammoNowMax;
			handsAK.GetComponent<Gun>().ammoAll = handsAK.GetComponent<Gun>().ammoAllMax;
			if (allWeapons[currWeapon] != weap)
			{
				handsAK.active = false;
			}
			break;
		case 4:
			handsShotgun.active = true;
			handsShotgun.GetComponent<Gun>().ammoNow = handsShotgun.GetComponent<Gun>().ammoNowMax;
			handsShotgun.GetComponent<Gun>().ammoAll = handsShotgun.GetComponent<Gun>().ammoAllMax;
			if (allWeapons[currWeapon] != weap)
			{
				handsShotgun.active = false;
			}
			break;
		case 6:
			handsPistol.active = true;
			handsPistol.GetComponent<Gun>().ammoNow = handsPistol.GetComponent<Gun>().ammoNowMax;
			handsPistol.GetComponent<Gun>().ammoAll = handsPistol.GetComponent<Gun>().ammoAllMax;
			if (allWeapons[currWeapon] != weap)
			{
				handsPistol.active = false;
			}
			break;
		case 7:
			handsGrenade.active = true;
			handsGrenade.GetComponent<HandsBall>().ballCount++;
			if (allWeapons[currWeapon] != weap)
			{
				handsGrenade.active = false;
			}
			break;
		case 16:
			handsBasketballBall.active = true;
			handsBasketballBall.GetComponent<HandsBall>().ballCount++;
			if (allWeapons[currWeapon] != weap)
			{
				handsBasketballBall.active = false;
			}
			break;
		}
		// Mission hooks: id 15 in "Town 7" completes mission 1, and id 19 in "Home" completes
		// mission 3. They fire on every call, duplicates and Start restores included.
		if (Application.loadedLevelName == "Town 7" && weap == 15)
		{
			GetComponent<Tasks>().MissionComplete(1);
		}
		if (Application.loadedLevelName == "Home" && weap == 19)
		{
			GetComponent<Tasks>().MissionComplete(3);
		}
	}

	/// <summary>
	/// Removes the first entry equal to weap, if any. It then always returns to index 0 and redraws
	/// it, even when nothing was removed.
	/// </summary>
	public void RemoveWeapon(int weap)
	{
		for (int i = 0; i < allWeapons.Count; i++)
		{
			if (allWeapons[i] == weap)
			{
				allWeapons.Remove(allWeapons[i]);
				break;
			}
		}
		currWeapon = 0;
		DrawWeapon(0);
	}

	/// <summary>
	/// Linear scan over allWeapons, which AddWeapon uses to avoid duplicate ids.
	/// </summary>
	private bool WeaponContains(int weap)
	{
		for (int i = 0; i < allWeapons.Count; i++)
		{
			if (allWeapons[i] == weap)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Turns the currWeapon index into the held id.
	/// </summary>
	public int CurrWeaponNum()
	{
		return allWeapons[currWeapon];
	}

	private IEnumerator FunSoundTimer()
	{
		yield return new WaitForSeconds(2f);
		isFunTimer = false;
	}

	/// <summary>
	/// True for ids with no counted ammo: 0, 1, 5, 8 to 15, 17, 18 and 19. Ids 2, 3, 4, 6, 7 and 16
	/// return false.
	/// </summary>
	public bool IsInfinity()
	{
		if (CurrWeaponNum() == 0 || CurrWeaponNum() == 1 || CurrWeaponNum() == 5 || CurrWeaponNum() == 8 || CurrWeaponNum() == 9 || CurrWeaponNum() == 10 || CurrWeaponNum() == 11 || CurrWeaponNum() == 12 || CurrWeaponNum() == 13 || CurrWeaponNum() == 14 || CurrWeaponNum() == 15 || CurrWeaponNum() == 17 || CurrWeaponNum() == 18 || CurrWeaponNum() == 19)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Short random delay, so yellow spawns keep coming while the button is held.
	/// </summary>
	private IEnumerator YellowTimer()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.07f, 0.12f));
		isYellow = false;
	}

	private IEnumerator SpitTimer()
	{
		yield return new WaitForSeconds(1f);
		isSpit = false;
	}

	/// <summary>
	/// Copies allWeapons into a new array in list order, so changing the result does not touch the
	/// list.
	/// </summary>
	public int[] GetMyWeapons()
	{
		int[] weapons = new int[allWeapons.Count];
		for (int i = 0; i < allWeapons.Count; i++)
		{
			weapons[i] = allWeapons[i];
		}
		return weapons;
	}

	/// <summary>
	/// Reads the loaded count for ids 2, 3, 4, 6 and 7 and returns 0 for any other id, 16 included.
	/// The object ends up active only if it is the current item.
	/// </summary>
	public int GetAmmoNow(int weap)
	{
		switch (weap)
		{
		case 2:
			handsRevolver.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsRevolver.active = false;
			}
			return handsRevolver.GetComponent<Gun>().ammoNow;
		case 3:
			handsAK.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsAK.active = false;
			}
			return handsAK.GetComponent<Gun>().ammoNow;
		case 4:
			handsShotgun.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsShotgun.active = false;
			}
			return handsShotgun.GetComponent<Gun>().ammoNow;
		case 6:
			handsPistol.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsPistol.active = false;
			}
			return handsPistol.GetComponent<Gun>().ammoNow;
		case 7:
			handsGrenade.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsGrenade.active = false;
			}
			return handsGrenade.GetComponent<HandsBall>().ballCount;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Reserve count for guns. For the grenade it returns the same ballCount as GetAmmoNow, and
	/// other ids give 0.
	/// </summary>
	public int GetAmmoAll(int weap)
	{
		switch (weap)
		{
		case 2:
			handsRevolver.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsRevolver.active = false;
			}
			return handsRevolver.GetComponent<Gun>().ammoAll;
		case 3:
			handsAK.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsAK.active = false;
			}
			return handsAK.GetComponent<Gun>().ammoAll;
		case 4:
			handsShotgun.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsShotgun.active = false;
			}
			return handsShotgun.GetComponent<Gun>().ammoAll;
		case 6:
			handsPistol.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsPistol.active = false;
			}
			return handsPistol.GetComponent<Gun>().ammoAll;
		case 7:
			handsGrenade.active = true;
			if (allWeapons[currWeapon] != weap)
			{
				handsGrenade.active = false;
			}
			return handsGrenade.GetComponent<HandsBall>().ballCount;
		default:
			return 0;
		}
	}
}
