/*
 * Checks level flow and the world around the player: mission lines and the taxi, the level order
 * stored under AllowedLevel, the clock driving sun, fog and ambient light, house triggers that
 * quiet the outdoor audio, moving scenery, the fade and crosshair drawn as GUI, and the Walker.
 * Tests advance the shared Host by frames or seconds and read back scene names, load counts,
 * PlayerPrefs and the draws the host records. A level change lands by 8.3 s after the call that
 * completes a level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static Tasks Tasks => Scripts.GetComponent<Tasks>();
    static bool Active(string name) => Find(name).activeSelf;
    static (Rect rect, Texture texture, Color color) Draw(string texture) => Host.Draws.First(d => d.texture.name == texture);
    /// <summary>
    /// The fade is the first draw, a full-screen rect, so its alpha shows how far a fade has run.
    /// </summary>
    static float FadeAlpha => Host.Draws[0].color.a;

    static void Stand(float x, float z)
    {
        Find("Player").transform.position = new Vector3(x, 0, z);
        Host.Step();
    }

    [Fact]
    public void MissionsShowOnTabAndTheTaxiLeadsToTheNextLevel()
    {
        Scene("Town 7");
        // The panel is up right after Tab and off again one step later.
        Press(KeyCode.Tab);
        Assert.True(Active("TasksPanel"));
        Host.Step();
        Assert.False(Active("TasksPanel"));

        Host.Hold(KeyCode.Z);
        Press(KeyCode.Q);
        Host.Release(KeyCode.Z);
        Use("Sell15");
        Assert.True(Active("Task1Line"));
        Assert.False(Active("Task2Line"));

        Click("Tasks.GetTaxi");
        // Sell15 costs 50 and the taxi 120, so 5000 falls to 4830.
        Assert.Equal(5000 - 50 - 120, Player.playerMoney);
        Wait(4);
        // At 4 s the screen is nearly black but the scene is still Town 7; Motel has loaded by 8.3
        // s.
        Assert.True(FadeAlpha > 0.95f);
        Assert.Equal("Town 7", Host.SceneName);
        Wait(4.3f);
        Assert.Equal("Motel", Host.SceneName);
    }

    [Fact]
    public void TheCompleteTriggerLeadsToTheNextLevel()
    {
        Scene("Motel");
        Find("CompleteTrigger").SetActive(true);
        Goto("CompleteTrigger", 0);
        // AllowedLevel is still unset 0.3 s after reaching the trigger and holds Prison by 0.6 s.
        Wait(0.3f);
        Assert.False(PlayerPrefs.HasKey("AllowedLevel"));
        Wait(0.3f);
        Assert.Equal("Prison", PlayerPrefs.GetString("AllowedLevel"));
    }

    [Fact]
    public void GameCompletedLoadsTheNextLevelInOrder()
    {
        // Each scene's GameCompleted stores the next name in this list; Town, outside this order,
        // also stores MainMenu.
        string[] order = { "Home", "Town 7", "Motel", "Prison", "RoadsPrison", "BigCity", "SmallTown", "MainMenu" };
        for (int i = 1; i < order.Length; i++)
        {
            Scene(order[i - 1]);
            Player.GameCompleted();
            Assert.Equal(order[i], PlayerPrefs.GetString("AllowedLevel"));
        }
        Wait(8.3f);
        Assert.Equal("MainMenu", Host.SceneName);
        Scene("Town");
        Player.GameCompleted();
        Assert.Equal("MainMenu", PlayerPrefs.GetString("AllowedLevel"));
    }

    [Fact]
    public void EachMissionCompletesOnce()
    {
        Scene("Town 7");
        int loads = Host.Loads;
        Tasks.MissionComplete(3);
        Wait(1);
        // The repeat call, a second later, starts no second fade or load.
        Tasks.MissionComplete(3);
        Assert.True(Active("Task3Line"));
        Wait(1);
        // one fade: 8 steps of 0.05 in 2 s
        Assert.Equal(0.6f, AudioListener.volume, 2);
        Wait(8.3f);
        Assert.Equal("Motel", Host.SceneName);
        Assert.Equal(loads + 1, Host.Loads);
    }

    [Fact]
    public void TheTaxiNeedsAHundredTwentyMoney()
    {
        Scene("Town 7");
        // At 119, one short of the fare, nothing is taken, played or stored; at 120 all of it goes
        // and Motel is stored.
        Player.playerMoney = 119;
        Click("Tasks.GetTaxi");
        Assert.Equal(119, Player.playerMoney);
        Assert.Null(Scripts.GetComponent<AudioSource>().lastClip);
        Assert.False(PlayerPrefs.HasKey("AllowedLevel"));

        Player.playerMoney = 120;
        Click("Tasks.GetTaxi");
        Assert.Equal(0, Player.playerMoney);
        Assert.Equal("coins", Scripts.GetComponent<AudioSource>().lastClip);
        Assert.Equal("Motel", PlayerPrefs.GetString("AllowedLevel"));
    }

    [Fact]
    public void GameTimeCarriesTheMinutesIntoTheNextHour()
    {
        Scene("Home");
        var time = Scripts.GetComponent<GameTime>();
        float start = time.hrs * 60 + time.min;
        // 0.03 s frames: 3.6 game minutes each, so an hour ends with minutes to carry
        for (int i = 0; i < 150; i++) Host.Step(0.03f);
        // Adding 1440 before the modulo keeps the elapsed minutes positive across midnight.
        float passed = (time.hrs * 60 + time.min - start + 1440) % 1440;
        // 150 frames of 0.03 s make 540 game minutes; Home starts in hour 17, as the clock test
        // shows, so hrs ends at 2, and the range allows one frame either way.
        Assert.Equal(2f, time.hrs);
        Assert.InRange(passed, 120 * 4.5f - 3.6f, 120 * 4.5f + 3.6f);
    }

    [Fact]
    public void EnteringTheHouseLowersTheOutdoorSound()
    {
        Scene("Home");
        var day = Get<AudioSource>("DayAudio");
        // Inside the house trigger DayAudio drops from 0.3 to 0.1; the watADay clip starts only
        // after 3 s.
        Goto("House", 0);
        Assert.Equal(0.1f, day.volume);
        Assert.True(Player.GetInHouse());
        Goto("Clock");
        Assert.Equal(0.3f, day.volume);
        Assert.Null(day.lastClip);
        Wait(3);
        Assert.Equal("watADay", day.lastClip);
    }

    [Fact]
    public void OverlappingHouseTriggersKeepTheOutdoorSoundLow()
    {
        Scene("Home");
        var day = Get<AudioSource>("DayAudio");
        Object.Instantiate(Find("House"), new Vector3(-25, 1.5f, 40), Quaternion.identity);
        Stand(-26.5f, 40);
        Assert.Equal(0.1f, day.volume);
        // Crossing within the overlap keeps 0.1; leaving both at x -20 restores 0.3.
        Stand(-24, 40);
        Assert.Equal(0.1f, day.volume);
        Assert.True(Player.GetInHouse());
        Stand(-20, 40);
        Assert.Equal(0.3f, day.volume);
        Assert.False(Player.GetInHouse());
    }

    [Fact]
    public void TheClockRunsTheSunThroughDuskAndDawn()
    {
        Scene("Home");
        var sun = Find("Sun");
        var light = sun.GetComponent<Light>();
        Assert.True(light.intensity > 0.95f);
        Assert.True(sun.transform.forward.y < -0.6f);

        // 1.5 s is 180 game minutes: hour 17 becomes 20, the sun reaches the horizon, and light,
        // ambient and fog take night values.
        Wait(1.5f);
        Assert.Equal(20f, Scripts.GetComponent<GameTime>().hrs);
        Assert.InRange(sun.transform.forward.y, -0.05f, 0.05f);
        Assert.True(light.intensity < 0.05f);
        Assert.Equal(0.2f, RenderSettings.ambientIntensity, 1);
        Assert.Equal(0.02f, RenderSettings.fogDensity, 3);

        Scripts.GetComponent<GameTime>().hrs = 7;
        Wait(1.5f);
        Assert.Equal(10f, Scripts.GetComponent<GameTime>().hrs);
        Assert.True(light.intensity > 0.95f);
        Assert.Equal(1f, RenderSettings.ambientIntensity, 1);
        Assert.Equal(0.003f, RenderSettings.fogDensity, 3);

        // ToNight and ToDay switch the sun and set reflection intensity to 0 or 1.
        Tasks.ToNight();
        Assert.False(sun.activeSelf);
        Assert.Equal(Color.black, RenderSettings.fogColor);
        Assert.Equal(0f, RenderSettings.reflectionIntensity);
        Tasks.ToDay();
        Assert.True(sun.activeSelf);
        Assert.Equal(1f, RenderSettings.reflectionIntensity);
    }

    [Fact]
    public void TheSceneryMovesOnItsOwn()
    {
        Scene("Home");
        Assert.False(Get<Renderer>("Shard1").enabled);
        Assert.True(Get<MeshCollider>("Shard2").convex);

        var red = Find("RedLight");
        var blue = Find("BlueLight");
        bool blueOnly = false, redOnly = false;
        for (int i = 0; i < 75; i++)
        {
            Host.Step();
            // Each light must be seen alone at least once in 75 steps, so they alternate.
            blueOnly |= blue.activeSelf && !red.activeSelf;
            redOnly |= red.activeSelf && !blue.activeSelf;
        }
        Assert.True(blueOnly && redOnly);
        // The same 75 steps turn the clock hand to 6 degrees, the wind tower to about 15 and the
        // floppy disk to about 38.
        Assert.Equal(6f, Find("ClockHand").transform.localEulerAngles.z, 1);
        Assert.InRange(Find("WindTower").transform.eulerAngles.z, 14f, 16f);
        Assert.InRange(Find("FloppyDisk").transform.eulerAngles.z, 37f, 39f);

        Assert.Equal(new Vector3(0, 10, 0), Find("Snow").transform.position);
        Assert.True(Active("SnowSystem"));
        Goto("House", 0);
        Assert.False(Active("SnowSystem"));
        Goto("Clock");
        Assert.True(Active("SnowSystem"));

        Hold(2);
        var gun = Find("Revolver").transform;
        // Walking sways the revolver off its rest at 0, 0, 0.5; a second after W is released it is
        // back.
        Host.Hold(KeyCode.W);
        Wait(0.5f);
        Assert.NotEqual(new Vector3(0, 0, 0.5f), gun.localPosition);
        Host.Release(KeyCode.W);
        Wait(1);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 0.5f), gun.localPosition) < 0.0001f);

        var wheel = Get<Rigidbody>("Wheel");
        Host.Hold(KeyCode.UpArrow);
        Wait(1);
        float smear = Get<Renderer>("Wheel").material.GetFloat("_MotionAmount");
        Assert.True(smear > 0.05f);
        Assert.Equal(-wheel.angularVelocity.x / 100, smear, 2);
    }

    [Fact]
    public void FadesAndTheCrosshairAreDrawnOverTheScreen()
    {
        Scene("Home");
        // The fade covers 1920 by 1080: opaque at load, half at 2 s, clear by 4 s.
        Assert.Equal(new Rect(0, 0, 1920, 1080), Host.Draws[0].rect);
        Assert.True(FadeAlpha > 0.99f);
        // The 4 pixel dot is centred: 958 = 960 - 2 and 538 = 540 - 2.
        Assert.Equal(new Rect(958, 538, 4, 4), Draw("Crosshair_Dot").rect);
        Wait(2);
        Assert.Equal(0.5f, FadeAlpha, 1);
        Wait(2);
        Assert.True(FadeAlpha <= 0);

        Use("MotelBed");
        Wait(2);
        Assert.Equal(0.5f, FadeAlpha, 1);
        Wait(2);
        Assert.True(FadeAlpha > 0.99f);

        var crosshair = Scripts.GetComponent<Crosshair>();
        crosshair.SetCrosshireCross();
        Host.Step();
        Assert.Equal(516f, Draw("CrosshairUp").rect.y);
        Assert.Equal(976f, Draw("CrosshairRight").rect.x);
        crosshair.StartCrossRecoil();
        Wait(0.06f);
        // Recoil moves each arm 80 pixels out within 0.06 s, 516 to 436 up and 976 to 1056 right,
        // then it returns near 516 within a second.
        Assert.Equal(436f, Draw("CrosshairUp").rect.y);
        Assert.Equal(1056f, Draw("CrosshairRight").rect.x);
        Wait(0.04f);
        Assert.True(Draw("CrosshairUp").rect.y > 436f);
        Wait(1);
        Assert.InRange(Draw("CrosshairUp").rect.y, 515f, 516f);
    }

    [Fact]
    public void TheWalkerMovesAlongTheCameraAndJumpsOncePerPress()
    {
        Scene("Home");
        var walker = Find("Walker").transform;
        Look("Wheel");
        var cam = Camera.main.transform;
        Vector3 forward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
        Vector3 start = walker.position;
        Host.SetAxis("Vertical", 1);
        Wait(0.5f);
        Host.SetAxis("Vertical", 0);
        Vector3 moved = walker.position - start;
        Assert.True(moved.magnitude > 1f);
        Assert.True(Vector3.Dot(moved.normalized, forward) > 0.99f);

        start = walker.position;
        Host.SetAxis("Horizontal", 1);
        Wait(0.5f);
        Host.SetAxis("Horizontal", 0);
        Assert.True(Vector3.Dot((walker.position - start).normalized, cam.right) > 0.99f);

        int jumps = 0;
        bool grounded = true;
        Host.Hold(KeyCode.Space);
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            // A jump counts only on the step that leaves the ground, so holding Space must give
            // exactly one and end at y 0.
            if (grounded && walker.position.y > 0) jumps++;
            grounded = walker.position.y <= 0;
        }
        Host.Release(KeyCode.Space);
        Assert.Equal(1, jumps);
        Assert.Equal(0f, walker.position.y);
    }
}
