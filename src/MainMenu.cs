/*
 * Runs the main menu and the in-game pause menu. Start loads mouse sensitivity and volume from
 * Data/Config.xml into the sliders, maps the current quality level onto the quality slider, finds
 * the index of the current resolution and fills the save and load slot labels. In game levels,
 * Escape switches between MenuOn and MenuOff, which pause through the Pause component and swap the
 * menu and game canvases. Save slots live in PlayerPrefs under keys that start with the slot
 * number. SaveOptions writes the sliders back to the XML file and applies volume, quality and
 * resolution.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using UnityEngine.PostProcessing;
using UnityStandardAssets.Characters.FirstPerson;

public class MainMenu : MonoBehaviour {
	public GameObject player;
	public GameObject guiCanvas;
	public GameObject menuCanvas;
	public GameObject mainCamera;

	public GameObject mainPanel;
	public GameObject optionsPanel;
	public GameObject loadPanel;
	public GameObject savePanel;

	public GameObject volumeSlider;
	public GameObject qualitySlider;
	public GameObject mouseSlider;

	public Text save1Text;
	public Text save2Text;
	public Text save3Text;

	public Text load1Text;
	public Text load2Text;
	public Text load3Text;

	public bool isMenu;

	/// <summary>
	/// resNow is an index into resolutions; the arrow buttons move it, and SaveOptions applies the
	/// resolution it points to.
	/// </summary>
	Resolution[] resolutions;
	int resX, resY;
	int resNow;
	public Text resText;

	// Use this for initialization
	void Start () {
		resolutions = Screen.resolutions;
		resText.text = Screen.width.ToString() + " x " + Screen.height.ToString();
		// The last matching entry wins; if none matches, resNow stays 0 while resText still shows
		// the real window size.
		for(int i = 0; i < resolutions.Length; i++) {
			if(resolutions[i].width == Screen.width && resolutions[i].height == Screen.height) {
				resNow = i;
			}
		}
		ToMain();

		// The reader visits every node, and ReadString takes the element's text. Values are parsed
		// with Convert.ToSingle and written with float ToString, so both use the current culture's
		// number format.
		XmlTextReader reader = new XmlTextReader ("Data/Config.xml");
		reader.XmlResolver = null;
		while (reader.Read()) 
		{
			if (reader.Name == "Sensitivity") 
			{
				mouseSlider.GetComponent<Slider>().value = System.Convert.ToSingle (reader.ReadString());
			}
			if (reader.Name == "Volume") 
			{
				volumeSlider.GetComponent<Slider>().value = System.Convert.ToSingle (reader.ReadString());
			}
		}
		reader.Close ();
		AudioListener.volume = volumeSlider.GetComponent<Slider>().value;
		// The sensitivity slider is already set at this point, so the player's mouse look is
		// updated with the loaded value; the MainMenu scene skips this step.
		if(Application.loadedLevelName != "MainMenu") {
			player.GetComponent<FirstPersonController>().UpdateMouseLook();
		}

		// Quality levels 2 to 5 map to slider values 0 to 3, so level 4 gives 2. Other levels
		// leave the slider alone. SaveOptions reverses this mapping.
		switch(QualitySettings.GetQualityLevel()) {
			case 2:
				qualitySlider.GetComponent<Slider>().value = 0;
				break;
			case 3:
				qualitySlider.GetComponent<Slider>().value = 1;
				break;
			case 4:
				qualitySlider.GetComponent<Slider>().value = 2;
				break;
			case 5:
				qualitySlider.GetComponent<Slider>().value = 3;
				break;
		}

		if(Application.loadedLevelName != "MainMenu") {
			menuCanvas.active = false;
		}
		ChangeQuality();
		SetSavesNames();
		GetComponent<ScreenFade>().FadeOut();
	}

	// Update is called once per frame
	void Update () {

		// Escape does nothing while health is 0 or a dialogue is running. Opening the menu always
		// resets it to the main panel.
		if(Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName != "MainMenu" && GetComponent<PlayerParams>().playerHealth > 0 && !GetComponent<Dialogues>().isDialogue) {
			if(!isMenu) {
				MenuOn();
				ToMain();
			} else {
				MenuOff();
			}
		}

		// Holding Z and pressing 1 to 7 writes a level name to AllowedLevel, the key that
		// ResumeGame loads.
		if(Input.GetKey(KeyCode.Z)) {
			if(Input.GetKeyDown(KeyCode.Alpha1)) {
				PlayerPrefs.SetString("AllowedLevel", "Home");
				Debug.Log("Home");
			}
			if(Input.GetKeyDown(KeyCode.Alpha2)) {
				PlayerPrefs.SetString("AllowedLevel", "Town 7");
				Debug.Log("Town 7");
			}
			if(Input.GetKeyDown(KeyCode.Alpha3)) {
				PlayerPrefs.SetString("AllowedLevel", "Motel");
				Debug.Log("Motel");
			}
			if(Input.GetKeyDown(KeyCode.Alpha4)) {
				PlayerPrefs.SetString("AllowedLevel", "Prison");
				Debug.Log("Prison");
			}
			if(Input.GetKeyDown(KeyCode.Alpha5)) {
				PlayerPrefs.SetString("AllowedLevel", "RoadsPrison");
				Debug.Log("RoadsPrison");
			}
			if(Input.GetKeyDown(KeyCode.Alpha6)) {
				PlayerPrefs.SetString("AllowedLevel", "BigCity");
				Debug.Log("BigCity");
			}
			if(Input.GetKeyDown(KeyCode.Alpha7)) {
				PlayerPrefs.SetString("AllowedLevel", "SmallTown");
				Debug.Log("SmallTown");
			}
		}
	}

	/// <summary>
	/// MenuOn and MenuOff mirror each other: pause state, which canvas is shown and the main camera
	/// blur all switch together.
	/// </summary>
	public void MenuOn() {
		isMenu = true;
		GetComponent<Pause>().PauseOn();
		menuCanvas.active = true;
		guiCanvas.active = false;
		mainCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
	}

	public void MenuOff() {
		isMenu = false;
		GetComponent<Pause>().PauseOff();
		menuCanvas.active = false;
		guiCanvas.active = true;
		mainCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
	}

	public void StartGame() {
		// Global.curLevel holds the save slot to restore: 0 for a new game, 1 to 3 when LoadGame
		// picks a slot.
		Global.curLevel = 0;
		Application.LoadLevel("Home");
	}

	public void ResumeGame() {
		Application.LoadLevel(PlayerPrefs.GetString("AllowedLevel"));
	}

	/// <summary>
	/// A slot counts as used only if its money key exists; empty slots and numbers outside 1 to 3
	/// load nothing and leave curLevel as it was.
	/// </summary>
	public void LoadGame(int saveNum) {
		switch(saveNum) {
			case 1:
				if (PlayerPrefs.HasKey("1_PlayerMoney")) {
					Global.curLevel = saveNum;
					Application.LoadLevel("Town");
				}
				break;
			case 2:
				if (PlayerPrefs.HasKey("2_PlayerMoney")) {
					Global.curLevel = saveNum;
					Application.LoadLevel("Town");
				}
				break;
			case 3:
				if (PlayerPrefs.HasKey("3_PlayerMoney")) {
					Global.curLevel = saveNum;
					Application.LoadLevel("Town");
				}
				break;
		}
	}

	/// <summary>
	/// Keys look like "2_Name", "2_PlayerMoney" and "2_Weap_0_AmmoNow". The name is the current UTC
	/// time string, which SetSavesNames shows as the slot label. LoadGame tests the money key and
	/// the labels test the name key, and this method writes both.
	/// </summary>
	public void SaveGame(int saveNum) {
		//Save name and time
		PlayerPrefs.SetString(saveNum + "_Name", System.DateTime.UtcNow.ToString());
		//Save money value
		PlayerPrefs.SetInt(saveNum + "_PlayerMoney", GetComponent<PlayerParams>().playerMoney);
		//Save weapons
		int[] weapons = GetComponent<Weapons>().GetMyWeapons();
		// Clears every weapon entry first so a smaller inventory does not leave old weapons in the
		// slot.
		for(int i = 0; i < Weapons.maxWeapons; i++) {
			PlayerPrefs.DeleteKey(saveNum + "_Weap_" + i.ToString());
			PlayerPrefs.DeleteKey(saveNum + "_Weap_" + i.ToString() + "_AmmoNow");
			PlayerPrefs.DeleteKey(saveNum + "_Weap_" + i.ToString() + "_AmmoAll");
		}
		// Entries are stored by inventory position and hold a weapon id; both ammo counts are
		// looked up by that id.
		for(int i = 0; i < weapons.Length; i++) {
			PlayerPrefs.SetInt(saveNum + "_Weap_" + i.ToString(), weapons[i]);
			PlayerPrefs.SetInt(saveNum + "_Weap_" + i.ToString() + "_AmmoNow", GetComponent<Weapons>().GetAmmoNow(weapons[i]));
			PlayerPrefs.SetInt(saveNum + "_Weap_" + i.ToString() + "_AmmoAll", GetComponent<Weapons>().GetAmmoAll(weapons[i]));
		}
		SetSavesNames();
		MenuOff();
	}

	/// <summary>
	/// The save labels are set only outside MainMenu. Each label resets to "Empty" first, then
	/// takes the stored name if its slot has one.
	/// </summary>
	void SetSavesNames() {
		//Save
		if(Application.loadedLevelName != "MainMenu") {
			save1Text.text = "Empty";
			save2Text.text = "Empty";
			save3Text.text = "Empty";

			if (PlayerPrefs.HasKey ("1_Name")) {
				save1Text.text = PlayerPrefs.GetString ("1_Name");
			}
			if (PlayerPrefs.HasKey ("2_Name")) {
				save2Text.text = PlayerPrefs.GetString ("2_Name");
			}
			if (PlayerPrefs.HasKey ("3_Name")) {
				save3Text.text = PlayerPrefs.GetString ("3_Name");
			}
		}

		//Load
		load1Text.text = "Empty";
		load2Text.text = "Empty";
		load3Text.text = "Empty";
		
		if (PlayerPrefs.HasKey ("1_Name")) {
			load1Text.text = PlayerPrefs.GetString ("1_Name");
		}
		if (PlayerPrefs.HasKey ("2_Name")) {
			load2Text.text = PlayerPrefs.GetString ("2_Name");
		}
		if (PlayerPrefs.HasKey ("3_Name")) {
			load3Text.text = PlayerPrefs.GetString ("3_Name");
		}
	}

	/// <summary>
	/// The To* panel methods call this first so that only one panel is visible. savePanel is
	/// skipped in MainMenu, as the save labels are.
	/// </summary>
	public void CloseAll() {
		mainPanel.active = false;
		optionsPanel.active = false;
		loadPanel.active = false;
		if(Application.loadedLevelName != "MainMenu") {
			savePanel.active = false;
		}
	}

	public void ToMainMenu() {
		Application.LoadLevel("MainMenu");
	}

	public void ToOptions() {
		CloseAll();
		optionsPanel.active = true;
	}

	public void ToLoad() {
		CloseAll();
		loadPanel.active = true;
	}

	public void ToSave() {
		CloseAll();
		savePanel.active = true;
	}

	public void ToMain() {
		CloseAll();
		mainPanel.active = true;
	}

	public void ExitGame() {
		Application.Quit();
	}

	public void BackToGame() {
		MenuOff();
	}

	/// <summary>
	/// The arrows only move resNow within the array bounds and relabel it; nothing changes on
	/// screen until SaveOptions.
	/// </summary>
	public void LeftResolution() {
		if(resNow > 0) {
			resNow--;
			resText.text = resolutions[resNow].width.ToString() + " x " + resolutions[resNow].height.ToString();
		}
	}
	
	public void RightResolution() {
		if(resNow < resolutions.Length - 1) {
			resNow++;
			resText.text = resolutions[resNow].width.ToString() + " x " + resolutions[resNow].height.ToString();
		}
	}
	
	/// <summary>
	/// Rebuilds Config.xml from scratch with a Config root holding Sensitivity and Volume,
	/// overwriting the old file.
	/// </summary>
	public void SaveOptions() {
		XmlDocument xDoc = new XmlDocument ();
		XmlNode confNode = xDoc.CreateElement ("Config");
		xDoc.AppendChild(confNode);
		XmlNode optionNode = xDoc.CreateElement ("Sensitivity");
		optionNode.InnerText = mouseSlider.GetComponent<Slider>().value.ToString();
		confNode.AppendChild(optionNode);
		optionNode = xDoc.CreateElement ("Volume");
		optionNode.InnerText = volumeSlider.GetComponent<Slider>().value.ToString();
		confNode.AppendChild(optionNode);
		xDoc.Save ("Data/Config.xml");

		AudioListener.volume = volumeSlider.GetComponent<Slider>().value;
		// The slider is rounded before mapping, so 2.4 becomes 2 and picks quality level 4. The
		// true argument lets the expensive quality changes apply.
		switch(Mathf.RoundToInt(qualitySlider.GetComponent<Slider>().value)) {
			case 0:
				QualitySettings.SetQualityLevel(2, true);
				break;
			case 1:
				QualitySettings.SetQualityLevel(3, true);
				break;
			case 2:
				QualitySettings.SetQualityLevel(4, true);
				break;
			case 3:
				QualitySettings.SetQualityLevel(5, true);
				break;
		}
		if(Application.loadedLevelName != "MainMenu") {
			player.GetComponent<FirstPersonController>().UpdateMouseLook();
		}

        // The resolution is always applied in fullscreen.
        Screen.SetResolution(resolutions[resNow].width, resolutions[resNow].height, true);
		// Runs after the quality level is set, so the post-processing effects match the new level.
		ChangeQuality();
	}

	/// <summary>
	/// Each level up turns on more effects: level 2 has none, 3 adds chromatic aberration and
	/// dithering, 4 adds bloom, and 5 adds motion blur. Other levels, and the MainMenu scene, leave
	/// the profile unchanged.
	/// </summary>
	void ChangeQuality() {
		if(Application.loadedLevelName != "MainMenu") {
			switch(QualitySettings.GetQualityLevel()) {
			case 2:
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.motionBlur.enabled = false;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = false;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = false;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.dithering.enabled = false;
				break;
			case 3:
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.motionBlur.enabled = false;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = false;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.dithering.enabled = true;
				break;
			case 4:
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.motionBlur.enabled = false;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = true;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.dithering.enabled = true;
				break;
			case 5:
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.motionBlur.enabled = true;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.bloom.enabled = true;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
				mainCamera.GetComponent<PostProcessingBehaviour>().profile.dithering.enabled = true;
				break;
			}
		}
	}
}
