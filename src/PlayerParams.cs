/*
 * Tracks the player's health, money, wanted level and prison time, and drives what follows from
 * them. Start sets default values, loads saved money for levels 1 to 3 and starts a prison
 * countdown in the Prison scene. Update tops up the number of cops every five seconds to match the
 * wanted level. WantedUp raises that level, and a fifty-second idle timer clears it. Damage can
 * kill the player, turning the camera into a tumbling physics body before fading to the main menu.
 * GameCompleted records the next allowed scene and loads it after the same fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerParams : MonoBehaviour
{
  GameObject player;
  GameObject mainCamera;
  public GameObject prisonDoor;
  GameObject carDoor;
  public GameObject guiCanvas;
  public Transform firstSpawn;
  public Transform prisonSpawn;
  public AudioSource prisonAudio;

  public float playerHealth;
  float wantedTimer;
  int prisonTime;
  public int playerMoney;
  int wantedLevel;
  int wantedPoints;
  int maxCops;
  /// <summary>
  /// Counts the house triggers the player is inside. GetInHouse reports true while it is above
  /// zero, so overlapping triggers don't end the state early.
  /// </summary>
  int houseTriggers;

  public AudioClip prisonOpen;

  public Text healthText;
  public Text wantedText;
  public Text moneyText;
  public Text prisonText;

  bool isCopsTimer;
  public bool isInCar;
  bool isInHouse = false;

  void Start()
  {
    player = GameObject.FindGameObjectWithTag("Player");
    mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    playerHealth = 100;
    wantedTimer = 0;
    playerMoney = 5;
    wantedLevel = 0;
    wantedPoints = 0;
    prisonTime = 0;
    maxCops = 0;

    switch (Global.curLevel)
    {
      // PlayerPrefs.GetInt returns 0 for a missing key, so a level with no saved money starts with
      // 0 instead of the default 5. Other level numbers keep 5.
      case 1: playerMoney = PlayerPrefs.GetInt("1_PlayerMoney"); break;
      case 2: playerMoney = PlayerPrefs.GetInt("2_PlayerMoney"); break;
      case 3: playerMoney = PlayerPrefs.GetInt("3_PlayerMoney"); break;
    }
    if (SceneManager.GetActiveScene().name == "Prison") StartCoroutine(PrisonTimer());
  }

  void Update()
  {
    // isCopsTimer lets this block run once per five seconds, because CopsSpawnTimer clears it only
    // after its wait.
    if (!isCopsTimer)
    {
      isCopsTimer = true;
      // This is the shortfall of living cops. At level 2, 3 are needed, so with 1 alive two are
      // spawned. A surplus gives a negative count and the loop spawns none. The type 3 passed to
      // SpawnPeople is the same type CopsCount counts.
      maxCops = NeedCops() - CopsCount();
      for (int i = 0; i < maxCops; i++) GetComponent<PeopleSpawner>().SpawnPeople(3, 50f);
      StartCoroutine(CopsSpawnTimer());
    }

    // Fifty seconds with no new wanted points clear the level and the living cops.
    if (wantedTimer > 0)
    {
      wantedTimer -= Time.deltaTime;
      if (wantedTimer <= 0)
      {
        wantedPoints = 0;
        wantedLevel = 0;
        ClearAllCops();
      }
    }

    if (Input.GetKey("z")) // Cheats
    {
      if (Input.GetKeyDown("q")) playerMoney = 5000;
      if (Input.GetKeyDown("n")) player.GetComponent<FirstPersonController>().NewSprintSpeed(72);
      if (Input.GetKeyDown("m")) player.GetComponent<FirstPersonController>().NewSprintSpeed(7);

      if (Input.GetKeyDown("c")) //Camera cheat
      {
        // Detaches the camera and swaps the player controls for free-camera movement. The v key
        // below undoes each of these steps.
        guiCanvas.active = false;
        mainCamera.transform.parent = null;
        player.GetComponent<FirstPersonController>().enabled = false;
        mainCamera.GetComponent<Toggler>().enabled = false;
        GetComponent<Crosshair>().enabled = false;
        mainCamera.GetComponent<FreeCamera>().enabled = true;
        mainCamera.GetComponent<FreeCamLook>().enabled = true;
      }
      if (Input.GetKeyDown("v")) //Player camera
      {
        guiCanvas.active = true;
        mainCamera.GetComponent<FreeCamera>().enabled = false;
        mainCamera.GetComponent<FreeCamLook>().enabled = false;
        player.GetComponent<FirstPersonController>().enabled = true;
        mainCamera.transform.parent = player.transform;
        mainCamera.GetComponent<Toggler>().enabled = true;
        GetComponent<Crosshair>().enabled = true;
      }
    }

    // Holding left ctrl shrinks the character controller to crouch, and releasing it restores the
    // standing size.
    if (Input.GetKeyDown("left ctrl"))
    {
      player.GetComponent<CharacterController>().radius = 0.15f;
      player.GetComponent<CharacterController>().height = 0.3f;
      player.GetComponent<CharacterController>().stepOffset = 0.1f;
    }
    if (Input.GetKeyUp("left ctrl"))
    {
      player.GetComponent<CharacterController>().radius = 0.35f;
      player.GetComponent<CharacterController>().height = 1.8f;
      player.GetComponent<CharacterController>().stepOffset = 0.4f;
    }

  }

  void FixedUpdate()
  {
    moneyText.text = Mathf.Round(playerMoney) + "$";
    wantedText.text = Mathf.Round(wantedLevel) + "/4";
  }

  public void Damage(float damage, Vector3 hitForce)
  {
    // Once health reaches zero, later hits change nothing, so the death sequence runs only once.
    if (playerHealth > 0f)
    {
      // Random.Range with ints excludes the upper bound, so the loss runs from damage minus 5 to
      // damage plus 4. For example, 20 damage removes 15 to 24.
      playerHealth -= damage + Random.Range(-5, 5);
      if (playerHealth <= 0f)
      {
        playerHealth = 0f;
        GetComponent<Weapons>().ChangeWeapon(0);
        player.GetComponent<FirstPersonController>().enabled = false;
        // The camera is unparented and made a non-kinematic body so the hit force knocks it away
        // and the torque spins it.
        mainCamera.transform.parent = null;
        mainCamera.GetComponent<BoxCollider>().isTrigger = false;
        mainCamera.GetComponent<Rigidbody>().isKinematic = false;
        mainCamera.GetComponent<Rigidbody>().AddForce(hitForce * 500f);
        mainCamera.GetComponent<Rigidbody>().AddTorque(Random.Range(2f, 5f), Random.Range(2f, 5f), Random.Range(2f, 5f), ForceMode.Impulse);
        StartCoroutine(CameraFade());
      }
    }
    healthText.text = Mathf.Round(playerHealth) + "%";
  }

  IEnumerator CameraFade()
  {
    GetComponent<ScreenFade>().FadeIn();
    // Twenty steps of 0.05 lower the listener volume by 1.0 over five seconds, then three more
    // seconds pass before the menu loads.
    for (int i = 20; i > 0; i--) //20 checks
    {
      AudioListener.volume -= 0.05f;
      yield return new WaitForSeconds(0.25f);
    }
    yield return new WaitForSeconds(3f);
    Application.LoadLevel("MainMenu");
  }

  public void GetMoney(int money)
  {
    playerMoney += money;
  }

  public void WantedUp(int points)
  {
    wantedPoints += points;
    // Every new offence restarts the fifty-second countdown that Update uses to clear the wanted
    // state.
    wantedTimer = 50;

    // Points map to levels: 1-10 gives 1, 11-30 gives 2, 31-80 gives 3 and 81-200 gives 4. Above
    // 200 no branch matches and the level stays as it was. For example, 25 points give level 2,
    // which NeedCops turns into 3 cops.
    if (wantedPoints <= 0f) wantedLevel = 0;
    if (wantedPoints > 0 && wantedPoints <= 10f) wantedLevel = 1;
    if (wantedPoints > 10 && wantedPoints <= 30f) wantedLevel = 2;
    if (wantedPoints > 30 && wantedPoints <= 80f) wantedLevel = 3;
    if (wantedPoints > 80 && wantedPoints <= 200f) wantedLevel = 4;
    StartCoroutine(AllCopsToMe());
  }

  int NeedCops()
  {
    int needs = 0;
    switch (wantedLevel)
    {
      case 1: needs = 1; break;
      case 2: needs = 3; break;
      case 3: needs = 7; break;
      case 4: needs = 12; break;
      case 5: needs = 52; break;
    }
    return needs;
  }

  void ClearAllCops()
  {
    GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");
    for (int i = 0; i < peoples.Length; i++)
    {
      // Only living cops of type 3 are destroyed; dead ones stay in the scene.
      if (peoples[i].GetComponent<People>().peopleType == 3)
      {
        if (!peoples[i].GetComponent<People>().GetIsDead())
        {
          Destroy(peoples[i]);
        }
      }
    }
  }

  IEnumerator AllCopsToMe()
  {
    // Waits one frame, then tells every cop found by tag to head for the player.
    yield return null;
    GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");
    for (int i = 0; i < peoples.Length; i++)
    {
      if (peoples[i].GetComponent<People>().peopleType == 3)
      {
        peoples[i].GetComponent<People>().CopToMe();
      }
    }
  }

  public int GetWantedLevel()
  {
    return wantedLevel;
  }

  int CopsCount()
  {
    int cnt = 0;
    GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");
    for (int i = 0; i < peoples.Length; i++)
    {
      if (peoples[i].GetComponent<People>().peopleType == 3)
      {
        if (!peoples[i].GetComponent<People>().GetIsDead()) cnt++;
      }
    }
    return cnt;
  }

  IEnumerator CopsSpawnTimer()
  {
    yield return new WaitForSeconds(5);
    isCopsTimer = false;
  }

  public void NewCop()
  {
    // Both methods adjust maxCops, which Update overwrites with a fresh shortfall on each
    // five-second cycle.
    maxCops++;
  }

  public void SpawnedCop()
  {
    maxCops--;
  }

  IEnumerator PrisonTimer()
  {
    // The door stays locked for the whole countdown and opens only after the release sound plays.
    prisonDoor.GetComponent<Door>().LockDoor();
    // The int overload excludes 300, so the sentence is 200 to 299 days. The loop shows each value
    // down to 0, one every 0.25 seconds, so 200 days take about 50 seconds.
    prisonTime = UnityEngine.Random.Range(200, 300);
    int timer = prisonTime;
    while (timer >= 0)
    {
      prisonText.text = Mathf.Round(timer) + " Days";
      timer--;
      yield return new WaitForSeconds(0.25f);
    }
    prisonAudio.PlayOneShot(prisonOpen, 1.0f);
    prisonDoor.GetComponent<Door>().UnlockDoor();
  }

  public void SetInCar(bool isCar, GameObject doorObj)
  {
    isInCar = isCar;
    carDoor = doorObj;
    // The door reference is kept only while the player is in a car.
    if (!isCar) carDoor = null;
  }

  public bool GetInCar()
  {
    return isInCar;
  }

  public bool IsDead()
  {
    if (playerHealth > 0f) return false;
    else return true;
  }

  public void SetInHouse(bool isHouse)
  {
    isInHouse = isHouse;
  }

  public bool GetInHouse()
  {
    if (houseTriggers > 0) return true;
    return false;
  }

  public void UpdateHouseTriggers(bool isHouse)
  {
    if (isHouse) houseTriggers++;
    else houseTriggers--;
  }

  public void GameCompleted()
  {
    Scene scene = SceneManager.GetActiveScene();
    switch (scene.name)
    {
      // Each finished scene unlocks the next one in a fixed chain, and an unlisted scene leads to
      // MainMenu. LoadNextLevel reads this key back once the fade ends.
      case "Home": PlayerPrefs.SetString("AllowedLevel", "Town 7"); break;
      case "Town 7": PlayerPrefs.SetString("AllowedLevel", "Motel"); break;
      case "Motel": PlayerPrefs.SetString("AllowedLevel", "Prison"); break;
      case "Prison": PlayerPrefs.SetString("AllowedLevel", "RoadsPrison"); break;
      case "RoadsPrison": PlayerPrefs.SetString("AllowedLevel", "BigCity"); break;
      case "BigCity": PlayerPrefs.SetString("AllowedLevel", "SmallTown"); break;
      default: PlayerPrefs.SetString("AllowedLevel", "MainMenu"); break;
    }
    StartCoroutine(LoadNextLevel());
  }

  IEnumerator LoadNextLevel()
  {
    GetComponent<ScreenFade>().FadeIn();
    for (int i = 20; i > 0; i--) //20 checks
    {
      AudioListener.volume -= 0.05f;
      yield return new WaitForSeconds(0.25f);
    }
    yield return new WaitForSeconds(3f);
    // Loads whatever GameCompleted wrote, after the same five-second volume fade and three-second
    // wait as CameraFade.
    Application.LoadLevel(PlayerPrefs.GetString("AllowedLevel"));
  }
}
