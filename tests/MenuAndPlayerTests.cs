/*
 * Checks the menus and the player: title-menu panels and buttons, options read from and saved to
 * Data/Config.xml, save slots kept in PlayerPrefs, pausing, money pickup, damage and death, wanted
 * levels and their cops, the prison countdown and the Z cheat keys. Each test drives the shared
 * Host with frames, waits, key presses and button clicks, some clicks carrying a slot number, then
 * checks scene names, PlayerPrefs, UI text and component state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuAndPlayerTests : GameTest
{
    static People[] Cops => GameObject.FindGameObjectsWithTag("People").Select(o => o.GetComponent<People>()).Where(p => p.peopleType == 3 && !p.isDead).ToArray();
    static Transform Cam => Find("MainCamera").transform;
    static FirstPersonController Walk => Get<FirstPersonController>("Player");
    static Gun Revolver => Get<Gun>("Revolver");
    static string Money => Player.moneyText.text;

    static void KillMan()
    {
        Hold(2);
        var man = Get<People>("Man");
        // Item 2 is the revolver; up to six shots at the Man, stopping once he is dead.
        for (int i = 0; i < 6 && !man.isDead; i++) Shoot(Find("Man"));
        Assert.True(man.isDead);
    }

    [Fact]
    public void TitleMenuSwitchesPanelsStoresALevelAndStartsResumesOrQuits()
    {
        Host.Step();
        Assert.True(Find("Menu").activeSelf && Find("MainPanel").activeSelf);
        // Each To button shows its panel and hides the previous one; slot 1 is unsaved, so Load1
        // reads Empty.
        Click("MainMenu.ToOptions");
        Assert.True(Find("OptionsPanel").activeSelf);
        Assert.False(Find("MainPanel").activeSelf);
        Click("MainMenu.ToLoad");
        Assert.True(Find("LoadPanel").activeSelf);
        Assert.False(Find("OptionsPanel").activeSelf);
        Assert.Equal("Empty", Text("Load1"));
        Click("MainMenu.ToMain");
        Assert.True(Find("MainPanel").activeSelf);
        Assert.False(Find("LoadPanel").activeSelf);
        // Z with Alpha3 stores and logs Motel, which ResumeGame then loads.
        Host.Hold(KeyCode.Z);
        Press(KeyCode.Alpha3);
        Host.Release(KeyCode.Z);
        Assert.Equal("Motel", PlayerPrefs.GetString("AllowedLevel"));
        Assert.Contains("Motel", Log);
        Click("MainMenu.ResumeGame");
        Assert.Equal("Motel", Host.SceneName);
        Scene("MainMenu", 2);
        Click("MainMenu.StartGame");
        Assert.Equal("Home", Host.SceneName);
        Assert.Equal(0, Global.curLevel);
        Assert.False(Find("Menu").activeSelf);
        Click("MainMenu.ExitGame");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void OptionsReadTheConfigStepResolutionsAndSaveEverything()
    {
        // The file sets sensitivity 3 and volume 0.4, which Home applies to the sliders, the
        // listener and the turn speed.
        File.WriteAllText("Data/Config.xml", "<Config><Sensitivity>3</Sensitivity><Volume>0.4</Volume></Config>");
        Scene("Home");
        Assert.Equal(3f, Get<Slider>("Mouse").value);
        Assert.Equal(0.4f, Get<Slider>("Volume").value);
        Assert.Equal(3f, Get<Slider>("Quality").value);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(3f, Walk.m_TurnSpeed);
        Press(KeyCode.Escape);
        Click("MainMenu.ToOptions");
        Assert.Equal("1920 x 1080", Text("Resolution"));
        // 1920 x 1080 is the rightmost resolution, so Right does nothing; three Left steps reach
        // 1280 x 720.
        Click("MainMenu.RightResolution");
        Assert.Equal("1920 x 1080", Text("Resolution"));
        for (int i = 0; i < 3; i++) Click("MainMenu.LeftResolution");
        Assert.Equal("1280 x 720", Text("Resolution"));
        Get<Slider>("Volume").value = 0.7f;
        Get<Slider>("Quality").value = 1;
        Get<Slider>("Mouse").value = 5;
        // Saving writes sensitivity and volume to the file and applies volume, quality, post
        // effects, resolution and turn speed.
        Click("MainMenu.SaveOptions");
        string xml = File.ReadAllText("Data/Config.xml");
        Assert.Contains("<Sensitivity>5</Sensitivity>", xml);
        Assert.Contains("<Volume>0.7</Volume>", xml);
        Assert.Equal(0.7f, AudioListener.volume);
        // Quality slider 1 gives level 3, keeping chromatic aberration and dithering with bloom
        // and motion blur off.
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        var fx = Get<PostProcessingBehaviour>("MainCamera").profile;
        Assert.True(fx.chromaticAberration.enabled && fx.dithering.enabled);
        Assert.False(fx.bloom.enabled || fx.motionBlur.enabled);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal(5f, Walk.m_TurnSpeed);
    }

    [Fact]
    public void SavingKeepsMoneyAndItemsUnderTheSlotsKeysAndLoadingBringsThemToTown()
    {
        Scene("Home");
        Use("Money");
        // Money makes 25, one shot leaves the revolver 5 of 6, and 13 added items bring Home's
        // five to 18.
        Hold(2);
        Shoot();
        foreach (int item in new[] { 3, 4, 5, 6, 7, 9, 10, 13, 15, 16, 17, 18, 19 }) Weapons.AddWeapon(item);
        PlayerPrefs.SetInt("2_Weap_19", 14); // left by an older save of twenty items
        // With 18 items saved, the leftover 2_Weap_19 entry must not return on load; the floppy
        // disk opens the save panel, where the empty slot 2 loads nothing.
        Use("FloppyDisk");
        Assert.True(Find("SavePanel").activeSelf && Get<MainMenu>("Scripts").isMenu);
        Click("MainMenu.LoadGame", 2);
        Assert.Equal("Home", Host.SceneName);
        Click("MainMenu.SaveGame", 2);
        Assert.False(Get<MainMenu>("Scripts").isMenu);
        // Slot 2 keys carry the prefix 2_: money, each item by index, and ammo for index 4, the
        // revolver.
        Assert.Equal(25, PlayerPrefs.GetInt("2_PlayerMoney"));
        Assert.Equal(new[] { 0, 1, 8, 11, 2 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("2_Weap_" + i)));
        Assert.Equal(5, PlayerPrefs.GetInt("2_Weap_4_AmmoNow"));
        Assert.Equal(36, PlayerPrefs.GetInt("2_Weap_4_AmmoAll"));
        Assert.Equal(PlayerPrefs.GetString("2_Name"), Text("Save2"));
        Assert.Equal("Empty", Text("Save1"));
        Click("MainMenu.LoadGame", 1);
        Assert.Equal("Home", Host.SceneName);
        Assert.Equal(0, Global.curLevel);
        // Loading slot 2 needs one more step and lands in Town with the money, 18 items and the
        // revolver's ammo.
        Click("MainMenu.LoadGame", 2);
        Host.Step();
        Assert.Equal("Town", Host.SceneName);
        Assert.Equal("25$", Money);
        Assert.Equal(18, Weapons.GetMyWeapons().Length);
        Assert.DoesNotContain(14, Weapons.GetMyWeapons());
        Assert.Equal((5, 36), (Revolver.ammoNow, Revolver.ammoAll));
    }

    [Fact]
    public void EscapePausesUnderTheMenuAndBackToGameOrMainMenuLeaveIt()
    {
        Scene("Home");
        for (int i = 0; i < 2; i++)
        {
            Press(KeyCode.Escape);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(AudioListener.pause && Get<Blur>("MainCamera").enabled);
            Assert.True(Find("Menu").activeSelf && Find("MainPanel").activeSelf);
            Assert.False(Find("GUI").activeSelf || Walk.enabled);
            // The first pause is closed by Escape, the second by BackToGame; each must undo the
            // frozen time, paused audio, blur and hidden GUI.
            if (i == 0) Press(KeyCode.Escape); else Click("MainMenu.BackToGame");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(AudioListener.pause || Get<Blur>("MainCamera").enabled || Find("Menu").activeSelf);
            Assert.True(Find("GUI").activeSelf && Walk.enabled);
        }
        Press(KeyCode.Escape);
        Click("MainMenu.ToMainMenu");
        Assert.Equal("MainMenu", Host.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PickingUpMoneyAddsTwentyOnce()
    {
        Scene("Home");
        Assert.Equal("5$", Money);
        Use("Money");
        // A second try with E adds nothing, and one Money object remains.
        Press(KeyCode.E);
        Assert.Equal("25$", Money);
        Assert.Single(Host.Objects, o => o.name == "Money");
    }

    [Fact]
    public void HitsLowerHealthAndDeathDropsTheCameraThenLoadsMainMenu()
    {
        Scene("Home");
        Hold(2);
        Look("Man");
        Shoot();
        Assert.Equal(3, Get<People>("Man").peopleMode);
        // After the shot the Man is in peopleMode 3 and health soon falls; the first loss leaves
        // 76 to 85.
        for (int i = 0; i < 500 && Player.playerHealth == 100; i++) Host.Step();
        Assert.InRange(Player.playerHealth, 76, 85);
        Assert.Equal(Player.playerHealth + "%", Text("Health"));
        for (int i = 0; i < 2000 && Player.playerHealth > 0; i++) Host.Step();
        Assert.Equal("0%", Text("Health"));
        // At zero the camera leaves the player under physics with walking off; MainMenu loads
        // between 7.5 and 8.5 s later.
        Assert.Null(Cam.parent);
        Assert.False(Cam.GetComponent<Rigidbody>().isKinematic || Walk.enabled);
        Wait(7.5f);
        Assert.Equal("Home", Host.SceneName);
        Wait(1);
        Assert.Equal("MainMenu", Host.SceneName);
    }

    [Fact]
    public void AKillInSmallTownBringsACopThatLeavesAfterFiftyCalmSeconds()
    {
        Scene("SmallTown");
        KillMan();
        Host.Step();
        Assert.Equal("1/4", Text("Wanted"));
        // up the tower the cop waits below, out of reach
        Goto("WindTower");
        Wait(10);
        var cop = Assert.Single(Cops);
        Assert.Equal(3, cop.peopleMode);
        Assert.Same(Find("Player"), cop.destObj);
        // The level holds at 45 s and clears by 50.5 s, when the cop is gone.
        Wait(35);
        Assert.Equal("1/4", Text("Wanted"));
        Assert.Single(Cops);
        Wait(5.5f);
        Assert.Equal("0/4", Text("Wanted"));
        Assert.Empty(Cops);
    }

    [Fact]
    public void ThePrisonDoorStaysLockedWhileTheDaysCountDown()
    {
        Scene("Prison");
        var door = Get<Door>("PrisonDoor");
        Use("PrisonDoor");
        Assert.False(door.open);
        // The count starts between 200 and 299 and drops 4 a second, so up to 80 s is allowed to
        // reach 0.
        int days = int.Parse(Text("Prison").Split(' ')[0]);
        Assert.InRange(days, 200, 299);
        Wait(1);
        Assert.Equal(days - 4 + " Days", Text("Prison"));
        for (int i = 0; i < 80 && door.isClosed; i++) Wait(1);
        Assert.Equal("0 Days", Text("Prison"));
        Assert.Equal("prisonOpen", Get<AudioSource>("Scripts").lastClip);
        // After 0 Days the door that stayed shut on use opens with E.
        Press(KeyCode.E);
        Assert.True(door.open);
    }

    [Fact]
    public void CtrlCrouchesAndZCheatsGiveMoneySprintAndAFreeCamera()
    {
        Scene("Home");
        var body = Get<CharacterController>("Player");
        Host.Hold(KeyCode.LeftControl);
        Host.Step();
        // Ctrl shrinks the controller from 1.8 by 0.35 to 0.3 by 0.15; release restores it after a
        // step.
        Assert.Equal((0.3f, 0.15f), (body.height, body.radius));
        Host.Release(KeyCode.LeftControl);
        Host.Step();
        Assert.Equal((1.8f, 0.35f), (body.height, body.radius));
        // With Z held, Q sets 5000 money, run speed reads 72 after N and 7 after M, C frees the
        // camera and V reattaches it.
        Host.Hold(KeyCode.Z);
        Press(KeyCode.Q);
        Press(KeyCode.N);
        Assert.Equal("5000$", Money);
        Assert.Equal(72f, Walk.m_RunSpeed);
        Press(KeyCode.M);
        Assert.Equal(7f, Walk.m_RunSpeed);
        Press(KeyCode.C);
        Assert.Null(Cam.parent);
        Assert.False(Walk.enabled || Find("GUI").activeSelf);
        Assert.True(Get<FreeCamera>("MainCamera").enabled);
        Vector3 from = Cam.position;
        Host.Hold(KeyCode.W);
        Wait(1);
        // The free camera covers 1 unit per second, 0.2 after T, and one step of Mouse X at 1
        // turns it 15 degrees.
        Assert.Equal(1f, Vector3.Distance(from, Cam.position), 1);
        Press(KeyCode.T);
        from = Cam.position;
        Wait(1);
        Assert.Equal(0.2f, Vector3.Distance(from, Cam.position), 1);
        Host.Release(KeyCode.W);
        Host.SetAxis("Mouse X", 1);
        Host.Step();
        Host.SetAxis("Mouse X", 0);
        Assert.Equal(15f, Cam.eulerAngles.y, 1);
        Press(KeyCode.V);
        Assert.Same(Find("Player").transform, Cam.parent);
        Assert.True(Walk.enabled && Find("GUI").activeSelf);
    }

    [Fact]
    public void WantedPointsSetTheLevelAndEachSpawnCycleFillsItsCops()
    {
        Scene("SmallTown");
        // Points add up: 1 gives level 1, 10 keeps it, 11 gives 2, 30 keeps it, 31 gives 3, 80
        // keeps it, 81 gives 4, 200 keeps it; after a 5.2 s spawn cycle the new levels have 1, 3,
        // 7 and 12 live cops.
        foreach (var (points, level, cops) in new[] { (1, 1, 1), (9, 1, 0), (1, 2, 3), (19, 2, 0), (1, 3, 7), (49, 3, 0), (1, 4, 12), (119, 4, 0) })
        {
            Player.WantedUp(points);
            Assert.Equal(level, Player.GetWantedLevel());
            if (cops == 0) continue;
            Wait(5.2f);
            Assert.Equal(cops, Cops.Length);
        }
    }

    [Fact]
    public void EmptySlotsAndNoStoredLevelLoadNothing()
    {
        Host.Step();
        int loads = Host.Loads;
        Click("MainMenu.LoadGame", 1);
        Click("MainMenu.LoadGame", 4);
        Click("MainMenu.ResumeGame");
        // Slots 1 and 4 are empty and no level is stored, so nothing loads; ResumeGame leaves a
        // scene error in the log.
        Assert.Equal((loads, "MainMenu"), (Host.Loads, Host.SceneName));
        Assert.Contains(Log, l => l.StartsWith("Error: Scene ''"));
    }

    [Fact]
    public void SmallTownRestoresSavedAmmoToTheSavedItemBehindThePresent()
    {
        Scene("Home");
        Hold(2);
        for (int i = 0; i < 3; i++) Shoot();
        Click("MainMenu.SaveGame", 1);
        Scene("SmallTown", curLevel: 1);
        // Three shots left the revolver 3 and 36; SmallTown restores that ammo and puts the
        // present, item 19, before saved item 2.
        Assert.Equal(new[] { 0, 1, 8, 11, 19, 2 }, Weapons.GetMyWeapons());
        Assert.Equal((3, 36), (Revolver.ammoNow, Revolver.ammoAll));
    }
}
