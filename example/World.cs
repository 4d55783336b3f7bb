/*
 * Builds the same scene for every scene name. Start gives Host a fresh state from the seed, sets
 * Global.curLevel to 0, registers Build under each name in Scenes and loads MainMenu. Build
 * creates every object the game's scripts look for, with names, tags, colliders, bodies and audio,
 * and assigns the references between scripts that a scene file would hold. Small helpers chain:
 * Obj makes a named, tagged object at a local position; Box, Body and Inactive add to it and hand
 * it back. The Clip overload adds clips whose events fire evenly over their length. Most objects
 * sit in rows along z at 20, 30 and 40, between x -52 and -10.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The one world that every scene name builds, the game's own scripts wired as a scene would wire them.
/// The scripts check the scene's name themselves. Art is blank: clips and sprites named like their field.
/// </summary>
public static class World
{
    /// <summary>
    /// Start maps every one of these names to the same Build. The only part of Build that reads
    /// Host.SceneName is the car door.
    /// </summary>
    public static readonly string[] Scenes = { "MainMenu", "Home", "Town", "Town 7", "Motel", "Prison", "RoadsPrison", "BigCity", "SmallTown" };

    /// <summary>What the program's start does: a fresh engine, the build's scenes, MainMenu loaded.</summary>
    public static void Start(int seed = 0)
    {
        Host.Reset(seed);
        Global.curLevel = 0;
        // Loading MainMenu, or later any other listed scene, goes through this one Build.
        foreach (string scene in Scenes) Host.Scenes[scene] = Build;
        Host.Load("MainMenu");
    }

    /// <summary>
    /// The parent is set without keeping world position, and only then the local position, so x, y
    /// and z are relative to the parent. A Head at y 1.6 under a person at (x, 0, z) ends 1.6 above
    /// the person's root. Untagged is used unless a tag is given.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>
    /// Adds a BoxCollider of the given size, solid unless trigger is set, and returns the object so
    /// calls can nest. The centre stays at the default unless a caller sets it.
    /// </summary>
    static GameObject Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Returns the Rigidbody rather than the object, so callers can go on setting it, as Toy does
    /// with velocity.
    /// </summary>
    static Rigidbody Body(GameObject go, bool kinematic)
    {
        var body = go.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        return body;
    }

    /// <summary>
    /// Deactivates the object and returns it, so Inactive(Obj(...)) builds a template or a hidden
    /// part in one expression.
    /// </summary>
    static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// A clip carries only a name, usually that of the field it fills, and no sound data.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip(name);
    /// <summary>
    /// Gives a one-element array for fields that take several clips.
    /// </summary>
    static AudioClip[] Clips(string name) => new[] { Clip(name) };

    /// <summary>
    /// Each label is its own child object at the parent's origin, holding one Text. An empty
    /// starting text is not printed by Program.Report until something sets it.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(Obj(name, 0, 0, 0, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// Only maxValue is set, so each slider runs from the Slider's default minimum of 0. Slider
    /// clamps values past the ends: Quality given 5 holds 3.
    /// </summary>
    static GameObject Slider(string name, GameObject parent, float max)
    {
        var slider = Add<Slider>(Obj(name, 0, 0, 0, parent));
        slider.maxValue = max;
        return slider.gameObject;
    }

    /// <summary>
    /// The object's existing Animator is reused, so one object can hold several clips, as Person's
    /// Hit and GetUp do. Events spread over the length: two events on a 1-second clip fire at 0.5
    /// and 1.0 seconds.
    /// </summary>
    static Animator Clip(GameObject go, string state, string parameter, float length, params string[] events)
    {
        var anim = go.GetComponent<Animator>() ?? Add<Animator>(go);
        anim.AddClip(state, parameter, length, events);
        return anim;
    }

    /// <summary>
    /// Builds one person: a People-tagged root with the People script, an Animator with two clips,
    /// navigation, audio and a ragdoll helper. It also gets two HitBox children with dynamic bodies
    /// and two forward trigger boxes. Only the type, hitEvent, position and coin differ between
    /// callers.
    /// </summary>
    static GameObject Person(string name, int type, string hitEvent, float x, float z, GameObject coin)
    {
        var root = Box(Obj(name, x, 0, z, null, "People"), 0.6f, 1.8f, 0.6f, true);
        // The 1.8-high box, centred at 0.9, spans from the feet at y 0 to the top of the head at
        // 1.8.
        root.GetComponent<BoxCollider>().center = new Vector3(0, 0.9f, 0);
        var people = Add<People>(root);
        people.peopleType = type;
        people.money = coin;
        people.punches = Clips("punches");
        people.screams = Clips("screams");
        people.policeScreams = Clips("policeScreams");
        people.laughs = Clips("laughs");
        // Hit fires hitEvent at 0.5 s and EndAttack at 1 s. GetUp fires only ToLive, at its end.
        Clip(root, "Hit", "isHit", 1f, hitEvent, "EndAttack");
        Clip(root, "GetUp", "GetUpFromBack", 1f, "ToLive");
        Add<NavMeshAgent>(root);
        Add<AudioSource>(root);
        Add<RagdollHelper>(root);
        people.peopleBody = Obj("Body", 0, 0, 0, root);
        var head = Box(Obj("Head", 0, 1.6f, 0, root, "HitBox"), 0.3f, 0.3f, 0.3f);
        // The head is the only hitbox with hitBoxFactor set, to 2. The torso keeps the HitBox
        // default.
        Add<HitBox>(head).hitBoxFactor = 2;
        Body(head, false);
        var torso = Box(Obj("Torso", 0, 0.75f, 0, root, "HitBox"), 0.5f, 1.3f, 0.3f);
        Add<HitBox>(torso);
        Body(torso, false);
        // Each reach box is 2.4 deep and centred 1.5 ahead, so it covers local z 0.3 to 2.7. This
        // one is at leg height 0.4; the hand box is at 1.2.
        people.legTriggerBox = Box(Obj("LegBox", 0, 0.4f, 1.5f, root), 0.6f, 0.6f, 2.4f, true);
        Add<TriggerBox>(people.legTriggerBox);
        people.handTriggerBox = Box(Obj("HandBox", 0, 1.2f, 1.5f, root), 0.6f, 0.6f, 2.4f, true);
        Add<TriggerBox>(people.handTriggerBox);
        return root;
    }

    /// <summary>
    /// A thrown-object template: inactive, with a 0.3 box and a dynamic body already moving down at
    /// 3 units per second.
    /// </summary>
    static GameObject Toy(string name)
    {
        var toy = Box(Inactive(Obj(name, 0, 0, 0)), 0.3f, 0.3f, 0.3f);
        Body(toy, false).velocity = new Vector3(0, -3f, 0);
        return toy;
    }

    /// <summary>
    /// Runs once per scene load and creates everything anew. Later sections use objects made
    /// earlier, such as brush and ammoText, so the order of the sections matters.
    /// </summary>
    static void Build()
    {
        // All manager scripts share one object tagged Scripts. Its AudioSource is later reused as
        // the prison audio.
        var scripts = Obj("Scripts", 0, 0, 0, null, "Scripts");
        var scriptsAudio = Add<AudioSource>(scripts);
        var pause = Add<Pause>(scripts);
        Add<ScreenFade>(scripts);
        Add<Crosshair>(scripts);
        var menu = Add<MainMenu>(scripts);
        var playerParams = Add<PlayerParams>(scripts);
        var weapons = Add<Weapons>(scripts);
        var tasks = Add<Tasks>(scripts);
        var spawner = Add<PeopleSpawner>(scripts);
        Add<TestRecoil>(scripts);
        var gameTime = Add<GameTime>(scripts);
        Add<GlassManager>(scripts);
        Add<Dialogues>(scripts);
        Add<Interaction>(scripts);

        var player = Obj("Player", 0, 0, 0, null, "Player");
        var controller = Add<CharacterController>(player);
        // With a centre of 0.9 and a height of 1.8, the capsule puts the player's feet at the
        // root's y and its top at 1.8.
        controller.center = new Vector3(0, 0.9f, 0);
        controller.radius = 0.35f;
        controller.height = 1.8f;
        Add<FirstPersonController>(player);
        // The camera is a child of Player at eye height 1.6, so Program.Goto moves the player
        // instead of the camera. It also carries a small trigger box and a kinematic body.
        var cam = Box(Obj("MainCamera", 0, 1.6f, 0, player, "MainCamera"), 0.2f, 0.2f, 0.2f, true);
        Add<Camera>(cam);
        Body(cam, true);
        Add<Toggler>(cam);
        // The drag joint sits 1.5 units in front of the camera and is handed to DragRigidbody.
        var joint = Obj("DragJoint", 0, 0, 1.5f, cam);
        Add<SpringJoint>(joint);
        Add<HingeJoint>(joint);
        Add<DragRigidbody>(cam).joint = joint;
        // AddComponent(Type) returns a Component, so the cast to Behaviour is needed to switch
        // each effect off. These components exist but start disabled.
        foreach (var type in new[] { typeof(FreeCamera), typeof(FreeCamLook), typeof(UltimateOrbitCamera), typeof(Blur), typeof(MotionBlur), typeof(VignetteAndChromaticAberration) })
            ((Behaviour)cam.AddComponent(type)).enabled = false;
        Add<PostProcessingBehaviour>(cam);

        // HUD and menu canvases
        var gui = Obj("GUI", 0, 0, 0);
        // There is one Ammo text and one GunIcon image. Every gun, the grenade and Weapons all get
        // the same ammoText.
        var ammoText = Label("Ammo", gui);
        var gunIcon = Add<Image>(Obj("GunIcon", 0, 0, 0, gui));
        var tasksPanel = Obj("TasksPanel", 0, 0, 0, gui);
        var menuCanvas = Obj("Menu", 0, 0, 0);
        // The options, load and save panels start inactive, so Program.Report ignores their labels
        // until a panel is shown. MainPanel alone stays active.
        var optionsPanel = Inactive(Obj("OptionsPanel", 0, 0, 0, menuCanvas));
        var loadPanel = Inactive(Obj("LoadPanel", 0, 0, 0, menuCanvas));
        var savePanel = Inactive(Obj("SavePanel", 0, 0, 0, menuCanvas));
        menu.player = player;
        menu.guiCanvas = gui;
        menu.menuCanvas = menuCanvas;
        menu.mainCamera = cam;
        menu.mainPanel = Obj("MainPanel", 0, 0, 0, menuCanvas);
        menu.optionsPanel = optionsPanel;
        menu.loadPanel = loadPanel;
        menu.savePanel = savePanel;
        // The slider maximums are 1 for volume, 3 for quality and 10 for mouse.
        menu.volumeSlider = Slider("Volume", optionsPanel, 1);
        menu.qualitySlider = Slider("Quality", optionsPanel, 3);
        menu.mouseSlider = Slider("Mouse", optionsPanel, 10);
        menu.resText = Label("Resolution", optionsPanel);
        menu.save1Text = Label("Save1", savePanel);
        menu.save2Text = Label("Save2", savePanel);
        menu.save3Text = Label("Save3", savePanel);
        menu.load1Text = Label("Load1", loadPanel);
        menu.load2Text = Label("Load2", loadPanel);
        menu.load3Text = Label("Load3", loadPanel);
        pause.player = player;
        pause.mainCamera = cam;

        // Prefabs, kept inactive
        var blood = Inactive(Obj("Blood", 0, 0, 0));
        var hitParticle = Inactive(Obj("HitParticle", 0, 0, 0));
        var fire = Inactive(Obj("Fire", 0, 0, 0));
        // The coin template is tagged Money and has a dynamic body. Every Person gets it in its
        // money field.
        var coin = Box(Inactive(Obj("Coin", 0, 0, 0, null, "Money")), 0.3f, 0.3f, 0.3f);
        Add<Money>(coin);
        Body(coin, false);
        var yellow = Inactive(Obj("Yellow", 0, 0, 0));
        Add<Yellow>(yellow);
        Add<ParticleSystem>(yellow);
        // Gas reuses the Yellow script with its own particle system. HandsGas gets it later as its
        // gasSystem.
        var gas = Inactive(Obj("Gas", 0, 0, 0));
        Add<Yellow>(gas);
        Add<ParticleSystem>(gas);
        var spit = Inactive(Obj("Spit", 0, 0, 0));
        Add<ParticleSystem>(spit);
        // The spawner gets inactive templates at the origin: a type-1 Pedestrian and a type-3 Cop.
        // maxPeople is 10.
        spawner.people = new[] { Inactive(Person("Pedestrian", 1, "PlayerDamage", 0, 0, coin)) };
        spawner.cop = Inactive(Person("Cop", 3, "Hook", 0, 0, coin));
        spawner.maxPeople = 10;

        // Hand items under the camera
        GameObject Hand(string name)
        {
            // Every hand item is a child of the camera, 0.5 in front, with its own AudioSource.
            // The local functions here use cam, ammoText, blood and hitParticle from Build.
            var hand = Obj(name, 0, 0, 0.5f, cam);
            Add<AudioSource>(hand);
            return hand;
        }
        GameObject Melee(string name, float damage)
        {
            var hand = Add<Hand>(Hand(name));
            hand.damage = damage;
            hand.slap = Clip("slap");
            hand.attack = Clip("attack");
            // Slap lasts 0.4 s, so PlayAttack fires at 0.2 s and PlaySlap at 0.4 s.
            Clip(hand.gameObject, "Slap", "isSlap", 0.4f, "PlayAttack", "PlaySlap");
            return hand.gameObject;
        }
        GameObject Gun(string name, int now, int all, bool automatic)
        {
            var gun = Add<Gun>(Hand(name));
            gun.ammoNowMax = now;
            gun.ammoAllMax = all;
            gun.isAutomatic = automatic;
            // All guns share gunPower 25, the blood and hit-effect templates and the single Ammo
            // text. Only the magazine sizes and isAutomatic differ.
            gun.gunPower = 25;
            gun.blood = blood;
            gun.hitParticle = hitParticle;
            gun.ammoText = ammoText;
            gun.shot = Clip("shot");
            gun.trigger = Clip("trigger");
            gun.magazineOut = Clip("magazineOut");
            gun.magazineIn = Clip("magazineIn");
            // Reload lasts 1 s, with its three events at about 0.33, 0.67 and 1 s.
            Clip(gun.gameObject, "Reload", "isReload", 1f, "MagazineOut", "MagazineIn", "ReloadEnd");
            Add<GunShake>(gun.gameObject);
            return gun.gameObject;
        }
        GameObject Ball(string name, GameObject newToy, bool grenade)
        {
            var hand = Hand(name);
            var ball = Add<HandsBall>(hand);
            ball.handsToy = Obj("handsToy", 0, 0, 0, hand);
            Add<Renderer>(ball.handsToy);
            ball.newToy = newToy;
            ball.isGrenade = grenade;
            // Only the grenade gets the ammo text and starts with ballCount 0. The other balls
            // keep the script's default count.
            if (grenade) { ball.ammoText = ammoText; ball.ballCount = 0; }
            Clip(hand, "Drop", "isDrop", 0.5f, "DropToy", "RendererOn");
            return hand;
        }
        weapons.hands = Melee("Hands", 20);
        weapons.handsKnife = Melee("Knife", 50);
        weapons.handsRevolver = Gun("Revolver", 6, 36, false);
        weapons.handsAK = Gun("AK", 30, 120, true);
        weapons.handsShotgun = Gun("Shotgun", 8, 32, false);
        weapons.handsPistol = Gun("Pistol", 12, 48, false);
        // The toy pistol holds 1000 rounds and no reserve. Its ammoNow is also set directly, which
        // no other gun gets here.
        weapons.handsToyPistol = Gun("ToyPistol", 1000, 0, false);
        weapons.handsToyPistol.GetComponent<Gun>().ammoNow = 1000;
        // Each ball item gets its own inactive thrown template.
        weapons.handsGrenade = Ball("Grenade", Toy("ThrownGrenade"), true);
        weapons.handsChicken = Ball("ChickenHands", Toy("ThrownChicken"), false);
        weapons.handsBall = Ball("Ball", Toy("ThrownBall"), false);
        weapons.handsBasketballBall = Ball("Basketball", Toy("ThrownBasketball"), false);
        var bottle = Add<HandBeer>(Hand("Bottle"));
        bottle.drunk = Clip("drunk");
        bottle.beerBurp = Clip("beerBurp");
        Clip(bottle.gameObject, "Drunk", "isDrunk", 1f, "PlayDrunk", "PlayBurp");
        weapons.handsBottle = bottle.gameObject;
        var matches = Add<HandsMatches>(Hand("Matches"));
        matches.fire = Obj("MatchFire", 0, 0.1f, 0, matches.gameObject);
        matches.oneMatch = Obj("Match", 0, 0, 0, matches.gameObject);
        Body(matches.oneMatch, true);
        matches.matchStrike = Clip("matchStrike");
        matches.matchLight = Clip("matchLight");
        Clip(matches.gameObject, "Trying", "isTrying", 1f, "FirstTrying", "SecondTrying", "AnimEnd");
        weapons.handsMatches = matches.gameObject;
        var jerrycan = Add<HandsGas>(Hand("Jerrycan"));
        jerrycan.gasSystem = gas;
        jerrycan.gasPos = Obj("GasPos", 0, 0, 0.1f, jerrycan.gameObject).transform;
        jerrycan.jet = Clip("jet");
        Clip(jerrycan.gameObject, "Slap", "isSlap", 0.5f, "GasHit");
        weapons.handsJerrycan = jerrycan.gameObject;
        // The screwdriver is a bare hand item with no script of its own.
        weapons.handsScrewdriver = Hand("Screwdriver");
        var brush = Add<HandsSnowBrush>(Hand("SnowBrush"));
        brush.wave = Clip("wave");
        Clip(brush.gameObject, "Brush", "isBrush", 0.5f, "CheckSnow");
        weapons.handsSnowBrush = brush.gameObject;
        weapons.handsPresent = Add<HandsPresent>(Hand("Present")).gameObject;
        weapons.yellowSystem = yellow;
        weapons.spitSystem = spit;
        weapons.funSound = Clips("funSound");
        weapons.spit = Clip("spit");
        weapons.gunSprite = gunIcon;
        weapons.ammoText = ammoText;
        // Every public Sprite field on Weapons gets a blank Sprite named after the field.
        // Whichever one GunIcon shows can then be told apart by its name.
        foreach (var field in typeof(Weapons).GetFields())
            if (field.FieldType == typeof(Sprite)) field.SetValue(weapons, new Sprite(field.Name));

        // HUD texts
        playerParams.guiCanvas = gui;
        // Health starts at "100%" and is printed on the first Report. Money, Wanted and Prison
        // start empty and print only once set.
        playerParams.healthText = Label("Health", gui, "100%");
        playerParams.moneyText = Label("Money", gui);
        playerParams.wantedText = Label("Wanted", gui);
        playerParams.prisonText = Label("Prison", gui);
        // The prison audio is the Scripts object's AudioSource, not one of its own.
        playerParams.prisonAudio = scriptsAudio;
        playerParams.prisonOpen = Clip("prisonOpen");
        tasks.tasksPanel = tasksPanel;
        tasks.task1text = Label("Task1Text", tasksPanel, "Tasks");
        // Each task line is a separate object whose Text reads "done". The lines are handed over
        // as GameObjects, not as Text.
        tasks.task1line = Label("Task1Line", tasksPanel, "done").gameObject;
        tasks.task2line = Label("Task2Line", tasksPanel, "done").gameObject;
        tasks.task3line = Label("Task3Line", tasksPanel, "done").gameObject;
        tasks.task4line = Label("Task4Line", tasksPanel, "done").gameObject;
        tasks.coins = Clip("coins");

        // Sky, nodes and people
        var sun = Obj("Sun", 0, 50, 0);
        Add<Light>(sun);
        // GameTime and Tasks share the one Sun object.
        gameTime.sunObj = sun;
        tasks.sun = sun;
        // Four PeopleNode-tagged empty points lie about 70 to 86 units from the origin, one in
        // each direction.
        Obj("Node1", 70, 0, 0, null, "PeopleNode");
        Obj("Node2", 0, 0, 80, null, "PeopleNode");
        Obj("Node3", -75, 0, 10, null, "PeopleNode");
        Obj("Node4", 10, 0, -85, null, "PeopleNode");
        // Man is the only person placed active, 8 units ahead of the player's start.
        Person("Man", 2, "PlayerDamage", 0, 8, coin);
        // MotelMan, Police and BombTrigger start inactive, near x -44, z 44.
        tasks.motelMan = Inactive(Person("MotelMan", 2, "PlayerDamage", -44, 44, coin));
        tasks.police = Inactive(Obj("Police", -42, 0, 44));
        tasks.bombTrigger = Inactive(Obj("BombTrigger", -34, 1, 44));

        // First row (z 20): doors and furniture
        Add<Door>(Box(Obj("Door", -50, 1, 20, null, "Door"), 1, 2, 0.2f));
        // The prison door is an ordinary Door that is also handed to PlayerParams.
        var prisonDoor = Box(Obj("PrisonDoor", -47, 1, 20, null, "Door"), 1, 2, 0.2f);
        Add<Door>(prisonDoor);
        playerParams.prisonDoor = prisonDoor;
        var rollDoor = Box(Obj("RollDoor", -44, 1, 20, null, "RollDoor"), 2, 2, 0.2f);
        // The roll door gets zOffset 2. Its trigger stands 2 units before it, a 1-deep box
        // spanning z 17.5 to 18.5.
        Add<RollDoor>(rollDoor).zOffset = 2;
        Add<RollDoorTrigger>(Box(Obj("RollDoorTrigger", -44, 1, 18), 2, 2, 1, true)).rollDoors = new[] { rollDoor };
        var drawer = Add<Drawer>(Box(Obj("Drawer", -40, 1, 20, null, "Drawer"), 0.8f, 0.3f, 0.6f));
        drawer.xOffset = 0.5f;
        drawer.drawerSnd = Clip("drawerSnd");
        Add<AudioSource>(drawer.gameObject);
        var tap = Add<WaterTap>(Box(Obj("WaterTap", -37, 1, 20, null, "WaterTap"), 0.3f, 0.3f, 0.3f));
        tap.waterJet = Obj("WaterJet", 0, -0.3f, 0, tap.gameObject);
        tap.waterTap = Clip("waterTap");
        Add<AudioSource>(tap.gameObject);
        var washbasin = Obj("Washbasin", -34, 1, 20);
        Add<MetalWashbasin>(washbasin);
        // The washbasin has a hand-sized MeshCollider and a kinematic body rather than a box.
        Add<MeshCollider>(washbasin).size = new Vector3(1, 0.5f, 0.6f);
        Body(washbasin, true);
        // Two screws sit 0.3 to either side of the basin's x of -34 and 0.4 in front of it. Each
        // holds a reference to the washbasin.
        foreach (var (name, x) in new[] { ("Screw1", -34.3f), ("Screw2", -33.7f) })
        {
            var screw = Add<Screw>(Box(Obj(name, x, 1, 19.6f, null, "Screw"), 0.1f, 0.1f, 0.1f));
            screw.washbasin = washbasin;
            screw.screwSnd = Clip("screwSnd");
            Add<AudioSource>(screw.gameObject);
        }
        Add<Money>(Box(Obj("Money", -31, 1, 20, null, "Money"), 0.3f, 0.3f, 0.3f));
        Add<FloppyDisk>(Box(Obj("FloppyDisk", -28, 1, 20, null, "FloppyDisk"), 0.3f, 0.3f, 0.3f));
        // The microwave object itself has no collider. Its door and four buttons are separate root
        // objects in front of it at z 19.6. The buttons run 0.4 apart from x -25.6 to -24.4, each
        // pointing back at the same Microwave.
        var microwave = Add<Microwave>(Obj("Microwave", -25, 1, 20));
        Add<AudioSource>(microwave.gameObject);
        microwave.beep = Clip("beep");
        microwave.noise = Clip("noise");
        microwave.finish = Clip("finish");
        microwave.mwText = Label("MicrowaveText", microwave.gameObject);
        microwave.door = Box(Obj("MicrowaveDoor", -25.5f, 0.8f, 19.6f, null, "Door"), 0.5f, 0.3f, 0.05f);
        Add<Door>(microwave.door);
        Add<MWLeft>(Box(Obj("MWLeft", -25.6f, 1.4f, 19.6f, null, "MWLeft"), 0.15f, 0.15f, 0.15f)).microwave = microwave;
        Add<MWRight>(Box(Obj("MWRight", -25.2f, 1.4f, 19.6f, null, "MWRight"), 0.15f, 0.15f, 0.15f)).microwave = microwave;
        Add<MWPlay>(Box(Obj("MWPlay", -24.8f, 1.4f, 19.6f, null, "MWPlay"), 0.15f, 0.15f, 0.15f)).microwave = microwave;
        Add<MWStop>(Box(Obj("MWStop", -24.4f, 1.4f, 19.6f, null, "MWStop"), 0.15f, 0.15f, 0.15f)).microwave = microwave;
        // The trigger gets the microwave's GameObject rather than its script.
        Add<MicrowaveTrigger>(Box(Obj("MicrowaveTrigger", -25, 0.8f, 20), 0.6f, 0.4f, 0.6f, true)).microwave = microwave.gameObject;
        // Food starts at the trigger's own centre, inside its 0.6 by 0.4 by 0.6 box, with a
        // dynamic body and a "Cold" label.
        var food = Add<Food>(Box(Obj("Food", -25, 0.8f, 20, null, "Food"), 0.2f, 0.2f, 0.2f));
        Body(food.gameObject, false);
        food.textObj = Label("FoodText", food.gameObject, "Cold").gameObject;
        food.eating = Clip("eating");

        // Second row (z 30): the trader, the chicken, the roadside man, the car
        Add<GunTrader>(Obj("GunTrader", -52, 1, 31, null, "GunTrader")).coins = Clip("coins");
        // These are the weapon numbers for sale, with one stand each at x -50 + i: Sell2 at -50 up
        // to Sell19 at -37. Each stand's weap is its number.
        int[] forSale = { 2, 3, 4, 5, 6, 7, 9, 10, 13, 15, 16, 17, 18, 19 };
        for (int i = 0; i < forSale.Length; i++)
            Add<GunForSell>(Box(Obj("Sell" + forSale[i], -50 + i, 1, 30, null, "GunForSell"), 0.3f, 0.3f, 0.3f)).weap = forSale[i];
        var chicken = Box(Obj("Chicken", -30, 0.5f, 30, null, "Chicken"), 0.4f, 0.4f, 0.4f);
        var chickenScript = Add<Chicken>(chicken);
        // The chicken model is a trigger child with a kinematic body. The hitbox above it at y
        // 0.55 has a dynamic body, like the people's hitboxes.
        chickenScript.chickenModel = Box(Obj("ChickenModel", 0, 0, 0, chicken), 0.4f, 0.4f, 0.4f, true);
        Body(chickenScript.chickenModel, true);
        var chickenHitBox = Box(Obj("ChickenHitBox", 0, 0.55f, 0, chicken, "HitBox"), 0.8f, 0.3f, 0.8f);
        Add<HitBox>(chickenHitBox);
        Body(chickenHitBox, false);
        // Two nodes sit 5 units to either side of the chicken along x.
        chickenScript.chickenNodes = new[] { Obj("ChickenNode1", -35, 0.5f, 30), Obj("ChickenNode2", -25, 0.5f, 30) };
        chickenScript.firePrefab = fire;
        chickenScript.chickenCry = Clip("chickenCry");
        Add<Animator>(chicken);
        Add<NavMeshAgent>(chicken);
        Add<AudioSource>(chicken);
        var pissingMan = Add<PissingMan>(Box(Obj("PissingMan", -24, 1, 30, null, "PissingMan"), 0.6f, 1.8f, 0.6f));
        // The dialogue canvas is a separate root object, not a child of the man. Its dialogue
        // parts and buttons hang under it.
        var manCanvas = Obj("ManCanvas", 0, 0, 0);
        pissingMan.manCanvas = manCanvas;
        pissingMan.dialogPart1 = Obj("DialogPart1", 0, 0, 0, manCanvas);
        pissingMan.dialogPart2 = Obj("DialogPart2", 0, 0, 0, manCanvas);
        pissingMan.dialogPart3 = Obj("DialogPart3", 0, 0, 0, manCanvas);
        pissingMan.button1 = Obj("Button1", 0, 0, 0, manCanvas);
        pissingMan.button2 = Obj("Button2", 0, 0, 0, manCanvas);
        pissingMan.button3 = Obj("Button3", 0, 0, 0, manCanvas);
        pissingMan.button4 = Obj("Button4", 0, 0, 0, manCanvas);
        pissingMan.buttonClose = Obj("ButtonClose", 0, 0, 0, manCanvas);
        // The car trigger is its own tagged box 3 units further along x, handed to the man as
        // carTrigger.
        var pissingManCar = Box(Obj("PissingManCar", -21, 1, 30, null, "PissingManCar"), 1, 1, 1);
        Add<PissingManCar>(pissingManCar);
        pissingMan.carTrigger = pissingManCar;
        var car = Box(Obj("Car", -14, 0, 30, null, "Car"), 2, 1.5f, 4);
        // The 1.5-high box, centred at 0.75, sits on the ground. The car's body is kinematic.
        car.GetComponent<BoxCollider>().center = new Vector3(0, 0.75f, 0);
        Add<Car>(car);
        Body(car, true);
        // The door is on the car's left side at x -1.3 and carries DoorTrigger. Tasks holds the
        // same object as doorTrigger.
        var carDoor = Box(Obj("CarDoor", -1.3f, 0.75f, 0, car, "CarDoor"), 0.2f, 1, 1);
        // Only here does Build depend on which scene is loading.
        if (Host.SceneName == "Home" || Host.SceneName == "Town 7") Inactive(carDoor); // the missions free it
        var doorTrigger = Add<DoorTrigger>(carDoor);
        doorTrigger.car = car;
        doorTrigger.playerSpawn = Obj("CarSeat", -0.5f, 0.2f, 0, car);
        doorTrigger.cameraPos = Obj("CarCamera", 0, 1.5f, 0, car).transform;
        doorTrigger.peopleMesh = Obj("Driver", 0.5f, 0.2f, 0, car);
        // Two SnowPart-tagged boxes each hang under their own chunk, 1.8 above the car. The brush,
        // built earlier with the hand items, gets their parent.
        var carSnow = Obj("CarSnow", 0, 0, 0, car);
        Box(Obj("SnowPart", 0, 0, 0, Obj("SnowChunk1", -0.5f, 1.8f, 0, carSnow), "SnowPart"), 0.5f, 0.2f, 0.5f);
        Box(Obj("SnowPart", 0, 0, 0, Obj("SnowChunk2", 0.5f, 1.8f, 0, carSnow), "SnowPart"), 0.5f, 0.2f, 0.5f);
        brush.carSnow = carSnow;
        tasks.myCar = car;
        tasks.doorTrigger = carDoor;
        // The funnel sits on the car's right side at x 1.3, opposite the door.
        tasks.myFunnel = Box(Obj("Funnel", 1.3f, 1, 0, car, "Funnel"), 0.3f, 0.3f, 0.3f);

        // Third row (z 40): the motel, the friend, the house, scenery
        tasks.motelBed = Box(Obj("MotelBed", -50, 0.5f, 40, null, "MotelBed"), 1, 0.5f, 2);
        // The motel door is untagged when built and carries both MotelDoor and Door.
        var motelDoor = Box(Obj("MotelDoor", -46, 1, 40), 1, 2, 0.2f); // each sleep tags it
        var motelDoorScript = Add<MotelDoor>(motelDoor);
        Add<Door>(motelDoor);
        Add<AudioSource>(motelDoor);
        motelDoorScript.doorKnock = Clip("doorKnock");
        motelDoorScript.doorHit = Clip("doorHit");
        tasks.motelDoor = motelDoor;
        // The chained assignments give Tasks and MotelDoor the same two music objects. The far one
        // stands 8 units behind the near one.
        tasks.musicAudio = motelDoorScript.musicAudio = Obj("MusicAudio", -46, 1, 42);
        tasks.musicFarAudio = motelDoorScript.musicFarAudio = Obj("MusicFarAudio", -46, 1, 50);
        Add<AudioSource>(tasks.musicAudio).clip = Clip("music");
        Add<AudioSource>(tasks.musicFarAudio).clip = Clip("musicFar");
        // The complete trigger is a 2-unit trigger box, inactive at build.
        tasks.completeTrigger = Inactive(Box(Obj("CompleteTrigger", -40, 1, 40), 2, 2, 2, true));
        Add<CompleteTrigger>(tasks.completeTrigger);
        tasks.friend = Box(Obj("Friend", -36, 1, 40, null, "Friend"), 0.6f, 1.8f, 0.6f);
        // The 4 by 3 by 4 house trigger, centred at y 1.5, covers y 0 to 3. The roof just above it
        // is a solid box with no script.
        var house = Add<HouseTrigger>(Box(Obj("House", -28, 1.5f, 40), 4, 3, 4, true));
        house.dayAudio = Add<AudioSource>(Obj("DayAudio", -28, 1, 46));
        // The day audio's volume is 0.3.
        house.dayAudio.volume = 0.3f;
        house.watADay = Clip("watADay");
        Box(Obj("Roof", -28, 3.5f, 40), 5, 0.2f, 5);
        var window = Obj("Window", -20, 1.5f, 40);
        Add<Renderer>(window);
        var shards = Obj("Shards", 0, 0, 0, window);
        // The window has a Renderer and two GlassPiece-tagged shards, 0.25 to either side. Each
        // shard has a MeshCollider and a kinematic body.
        foreach (var (name, x) in new[] { ("Shard1", -0.25f), ("Shard2", 0.25f) })
        {
            var shard = Obj(name, x, 0, 0, shards, "GlassPiece");
            Add<Renderer>(shard);
            Add<MeshCollider>(shard).size = new Vector3(0.5f, 1, 0.05f);
            Body(shard, true);
        }
        var clock = Obj("Clock", -16, 2, 40);
        Add<Clock>(clock).seconds = Obj("ClockHand", 0, 0, 0, clock).transform;
        Add<WindTower>(Obj("WindTower", -13, 5, 40));
        var lights = Obj("EmergencyLights", -10, 2, 40);
        var emergency = Add<EmergencyLights>(lights);
        // The red and blue lights start inactive, and isAutoRun is set.
        emergency.redLight = Inactive(Obj("RedLight", -0.2f, 0, 0, lights));
        emergency.blueLight = Inactive(Obj("BlueLight", 0.2f, 0, 0, lights));
        Add<Light>(emergency.redLight);
        Add<Light>(emergency.blueLight);
        emergency.isAutoRun = true;
        var snow = Add<Snow>(Obj("Snow", 0, 10, 0));
        snow.player = player;
        snow.snowSystem = Obj("SnowSystem", 0, 0, 0, snow.gameObject);
        var wheel = Obj("Wheel", 10, 1, -10);
        // The wheel gets acceleration 10, its own Renderer as motionVectorRenderer and a dynamic
        // body.
        var wheelScript = Add<ExampleWheelController>(wheel);
        wheelScript.acceleration = 10;
        wheelScript.motionVectorRenderer = Add<Renderer>(wheel);
        Body(wheel, false);
        // Walker carries only ThirdPersonUserControl, with no collider or body.
        Add<ThirdPersonUserControl>(Obj("Walker", -5, 0, -10));
    }
}
