/*
 * Drives whole scenes frame by frame through the shared GameTest helpers and asserts gameplay
 * outcomes: pedestrians, the chicken, the microwave and its food, doors and grabbing, the car, the
 * motel night and the roadside dialog. Each test loads its scene with Scene, acts through Use,
 * Press, Shoot and Click, and advances simulated time with Wait or Host.Step, so every expectation
 * is tied to the seconds elapsed since the last action. The static properties at the top query the
 * live scene again on each read, so they see every spawn and destruction up to that moment.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Counts by tag, so it takes in every People-tagged object, not just spawned clones; the
    /// pedestrian test expects it to be one more than Walkers.
    /// </summary>
    static int PeopleCount => GameObject.FindGameObjectsWithTag("People").Length;
    /// <summary>
    /// Filters on the instantiated name, so people placed in the scene by hand are left out.
    /// </summary>
    static People[] Walkers => Host.Objects.Where(o => o.name == "Pedestrian(Clone)").Select(o => o.GetComponent<People>()).ToArray();
    static Microwave Microwave => Get<Microwave>("Microwave");

    /// <summary>
    /// Walks to the named object once, then presses E the given number of times, one button step
    /// per press.
    /// </summary>
    static void Buttons(string name, int times)
    {
        Goto(name);
        for (int i = 0; i < times; i++) Press(KeyCode.E);
    }

    [Fact]
    public void PedestriansSpawnWalkReactToShotsAndDieIntoCoinsAndAReplacement()
    {
        Scene("Home");
        Wait(5);
        Assert.Equal(9, Walkers.Length);
        Assert.Equal(10, PeopleCount);
        // peopleType 1 and 2 pick one walker of each kind; First throws if the spawn produced
        // neither.
        People runner = Walkers.First(p => p.peopleType == 1), fighter = Walkers.First(p => p.peopleType == 2);
        Vector3 start = runner.transform.position;
        Wait(0.5f);
        Assert.Equal(1, runner.peopleMode);
        Assert.NotEqual(start, runner.transform.position);
        Rigidbody head = runner.transform.Find("Head").GetComponent<Rigidbody>();
        // The head is kinematic while alive; the later assert that it is not shows the head shot
        // handed the body to physics.
        Assert.True(head.isKinematic);

        // The fighter answers a body shot with mode 3 and targets the player, while the runner
        // switches to mode 2.
        Hold(6);
        Shoot(fighter.gameObject);
        Assert.Equal(3, fighter.peopleMode);
        Assert.Same(Find("Player"), fighter.destObj);
        Shoot(runner.gameObject);
        Assert.Equal(2, runner.peopleMode);
        Shoot(runner.transform.Find("Head").gameObject);
        Assert.True(runner.isDead);
        Assert.False(head.isKinematic);
        Assert.Equal(3, Host.Objects.Count(o => o.name == "Coin(Clone)"));

        // Checks at 9.5 s and 10.1 s after the kill bracket the replacement spawn: ten just
        // before, eleven after, with the dead runner's object still present.
        Wait(9.5f);
        Assert.Equal(10, PeopleCount);
        Wait(0.6f);
        Assert.Equal(11, PeopleCount);
        Assert.True(runner != null);
    }

    [Fact]
    public void ChickenRoamsAndIsPickedUpAlive()
    {
        Scene("Home");
        var chicken = Get<Chicken>("Chicken");
        Vector3 start = chicken.transform.position;
        Wait(1);
        // Mode 1, together with a changed position after a second, marks the chicken as roaming.
        Assert.Equal(1, chicken.chickenMode);
        Assert.NotEqual(start, chicken.transform.position);
        // Picking it up removes the chicken object and adds weapon 12 to the player's list.
        Use("Chicken");
        Assert.True(chicken == null);
        Assert.Contains(12, Weapons.GetMyWeapons());
    }

    [Fact]
    public void HitChickenDiesAndCannotBePickedUp()
    {
        Scene("Home");
        var chicken = Get<Chicken>("Chicken");
        // Hold(1) then a left click at the chicken gives mode -1, zero health and a non-kinematic
        // model, and the dead chicken can no longer be picked up.
        Hold(1);
        Goto("Chicken");
        Press(KeyCode.Mouse0);
        Wait(0.5f);
        Assert.Equal(-1, chicken.chickenMode);
        Assert.Equal(0, chicken.chickenHealth);
        Assert.False(chicken.chickenModel.GetComponent<Rigidbody>().isKinematic);
        Use("Chicken");
        Assert.True(chicken != null);
        Assert.DoesNotContain(12, Weapons.GetMyWeapons());
    }

    [Fact]
    public void MicrowaveHeatsFoodThatIsThenEatenForMissionOne()
    {
        Scene("Home");
        Use("Food");
        Assert.True(Find("Food") != null);
        Assert.Equal("Cold", Text("FoodText"));
        // One MWRight press adds ten seconds, shown as 0:10.
        Buttons("MWRight", 1);
        Assert.Equal("0:10", Text("MicrowaveText"));
        Use("MWPlay");
        // At 4.9 s the display reads 0:05 and the food is still Cold; it turns Warm only once the
        // countdown reaches 0:00, so heating finishes at the end of the run.
        Wait(4.9f);
        Assert.Equal("0:05", Text("MicrowaveText"));
        Assert.Equal("Cold", Text("FoodText"));
        Wait(5.2f);
        Assert.Equal("0:00", Text("MicrowaveText"));
        Assert.Equal("Warm", Text("FoodText"));
        // Task1Line stays hidden until the warm food is used, which removes the Food object.
        Assert.False(Find("Task1Line").activeSelf);
        Use("Food");
        Assert.DoesNotContain(Host.Objects, o => o.name == "Food");
        Assert.True(Find("Task1Line").activeSelf);
    }

    [Fact]
    public void MicrowaveButtonsStepTheTimeWithinItsLimits()
    {
        Scene("Home");
        // Six ten-second steps give 1:00; MWStop while idle resets to 0:00, MWLeft stops at zero,
        // and 31 steps from zero stop at 5:00 instead of reaching 5:10.
        Buttons("MWRight", 6);
        Assert.Equal("1:00", Text("MicrowaveText"));
        Buttons("MWLeft", 1);
        Assert.Equal("0:50", Text("MicrowaveText"));
        Buttons("MWStop", 1);
        Assert.Equal("0:00", Text("MicrowaveText"));
        Buttons("MWLeft", 1);
        Assert.Equal("0:00", Text("MicrowaveText"));
        Buttons("MWRight", 31);
        Assert.Equal("5:00", Text("MicrowaveText"));

        Use("MWPlay");
        // A stop after 1.5 s holds the display at 4:58 through another second; a second MWStop
        // clears it.
        Wait(1.5f);
        Buttons("MWStop", 1);
        Assert.Equal("4:58", Text("MicrowaveText"));
        Wait(1);
        Assert.Equal("4:58", Text("MicrowaveText"));
        Buttons("MWStop", 1);
        Assert.Equal("0:00", Text("MicrowaveText"));
    }

    [Fact]
    public void MicrowaveMinuteRolloversKeepTheLeftoverSeconds()
    {
        Scene("Home");
        Buttons("MWRight", 6);
        Use("MWPlay");
        Host.Step(0.3f);
        Wait(29.84f);
        // 30.14 s after 1:00 with the first minute rolled over in a 0.3 s frame: 29.86 s left
        Assert.Equal("0:29", Text("MicrowaveText"));
        // This first MWStop only holds the countdown at 0:29, so four ten-second steps give 29 +
        // 40 = 69 s, shown as 1:09.
        Buttons("MWStop", 1);
        Buttons("MWRight", 4);
        Assert.Equal("1:09", Text("MicrowaveText"));
    }

    [Fact]
    public void MicrowaveRunsOnlyWithTheDoorShutAndKeepsItLockedMeanwhile()
    {
        Scene("Home");
        var door = Get<Door>("MicrowaveDoor");
        // With the door open, Play leaves the display at 0:10; once the door is shut Play starts
        // the run.
        Use("MicrowaveDoor");
        Assert.True(door.open);
        Buttons("MWRight", 1);
        Use("MWPlay");
        Wait(1);
        Assert.Equal("0:10", Text("MicrowaveText"));
        Use("MicrowaveDoor");
        Use("MWPlay");
        // Used while the microwave runs, the door stays shut; it opens again only after the
        // countdown ends.
        Use("MicrowaveDoor");
        Assert.False(door.open);
        Wait(10);
        Assert.Equal("Warm", Text("FoodText"));
        Use("MicrowaveDoor");
        Assert.True(door.open);
    }

    [Fact]
    public void FoodThatLeavesTheMicrowaveStopsHeatingEvenIfAddedTwice()
    {
        Scene("Home");
        var food = Find("Food");
        // The list then holds two entries; moving the food two units left and stepping one frame
        // must empty it completely, and the food stays Cold through a full run.
        Microwave.ObjAdd(food);
        Assert.Equal(2, Microwave.trigObjects.Count);
        food.transform.position += Vector3.left * 2;
        Host.Step();
        Assert.Empty(Microwave.trigObjects);
        Buttons("MWRight", 1);
        Use("MWPlay");
        Wait(10.1f);
        Assert.Equal("Cold", Text("FoodText"));
    }

    [Fact]
    public void DoorsRollDoorDrawerTapWashbasinAndBodyGrabWork()
    {
        Scene("Home");
        var door = Find("Door");
        Use("Door");
        Wait(1);
        Assert.True(door.GetComponent<Door>().open);
        // After one second the door's yaw lies in 80–91 degrees; pressing E again closes it.
        Assert.InRange(door.transform.eulerAngles.y, 80, 91);
        Press(KeyCode.E);
        Assert.False(door.GetComponent<Door>().open);

        var roll = Find("RollDoor");
        // Standing in the trigger slides the roll door to about x -43.6, and walking back to the
        // door returns it to about -44.
        Goto("RollDoorTrigger", 0);
        Wait(1);
        Assert.InRange(roll.transform.position.x, -43.62f, -43.58f);
        Goto("Door");
        Wait(1);
        Assert.InRange(roll.transform.position.x, -44f, -43.98f);

        Use("Drawer");
        Wait(0.5f);
        // The drawer's open position is compared to two decimal places.
        Assert.Equal(20.5f, Find("Drawer").transform.position.z, 2);
        Use("WaterTap");
        Assert.True(Find("WaterJet").activeSelf);

        var basin = Find("Washbasin");
        // One screw alone leaves the washbasin Untagged; after Hold(17), both screws make it
        // DragObj, and holding the mouse with the Horizontal axis at 1 then drags it right.
        Use("Screw1");
        Assert.Equal("Untagged", basin.tag);
        Hold(17);
        Use("Screw1");
        Use("Screw2");
        Assert.Equal("DragObj", basin.tag);
        Goto("Washbasin");
        Host.Hold(KeyCode.Mouse0);
        Host.SetAxis("Horizontal", 1);
        Wait(0.2f);
        Assert.InRange(basin.transform.position.x, -33.2f, -32.9f);

        // Releasing and stepping lets go of the basin before the Man's torso is grabbed, which
        // must become the DragJoint hinge's connected body.
        Host.Release(KeyCode.Mouse0);
        Host.Step();
        var torso = Find("Man").transform.Find("Torso");
        Program.Goto(torso.gameObject);
        Press(KeyCode.Mouse0);
        Assert.Same(torso.GetComponent<Rigidbody>(), Find("DragJoint").GetComponent<HingeJoint>().connectedBody);
    }

    [Fact]
    public void LockedDoorDoesNotOpen()
    {
        Scene("Prison");
        var door = Get<Door>("PrisonDoor");
        Use("PrisonDoor");
        Wait(0.5f);
        Assert.False(door.open);
        // The rotation staying at identity shows that a locked door does not swing.
        Assert.Equal(Quaternion.identity, door.transform.rotation);
    }

    [Fact]
    public void PlayerGetsInDrivesAndGetsOutBesideTheCar()
    {
        Scene("Town");
        Transform player = Find("Player").transform, seat = Find("CarSeat").transform, car = Find("Car").transform;
        Use("CarDoor");
        // Getting in parents the player to the seat, marks both player and car as in the car,
        // turns off first-person control and points the orbit camera at CarCamera.
        Assert.Same(seat, player.parent);
        Assert.True(Player.isInCar && Get<Car>("Car").isInCar);
        Assert.False(Get<FirstPersonController>("Player").enabled);
        Assert.Same(Find("CarCamera").transform, Get<UltimateOrbitCamera>("MainCamera").target);
        Host.SetAxis("Vertical", 1);
        Wait(1);
        Host.SetAxis("Vertical", 0);
        // One second of full throttle must bring the car to z 40, compared at zero decimal places.
        Assert.Equal(40, car.position.z, 0);
        Press(KeyCode.E);
        Assert.Null(player.parent);
        Assert.False(Player.isInCar || Get<Car>("Car").isInCar || Get<UltimateOrbitCamera>("MainCamera").enabled);
        Assert.True(Get<FirstPersonController>("Player").enabled);
        // Getting out unparents the player and turns off the orbit camera, leaving the player at
        // the seat's position.
        Assert.Equal(seat.position, player.position);
    }

    [Fact]
    public void PersonTheCarTouchesFallsThenStandsUpAndWalksOn()
    {
        Scene("Home");
        Wait(0.3f);
        var man = Get<People>("Man");
        var agent = man.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Placing the man 1.2 units left of the car and stepping one frame ragdolls him and stops
        // his agent; the ragdoll ends within 1.2 s, the agent resumes by 2.4 s, and he then moves.
        man.transform.position = Find("Car").transform.position + Vector3.left * 1.2f;
        Host.Step();
        Assert.True(man.GetComponent<RagdollHelper>().ragdolled);
        Assert.True(agent.isStopped);
        Wait(1.2f);
        Assert.False(man.GetComponent<RagdollHelper>().ragdolled);
        Wait(1.2f);
        Assert.False(agent.isStopped);
        Vector3 at = man.transform.position;
        Wait(0.2f);
        Assert.NotEqual(at, man.transform.position);
    }

    [Fact]
    public void MotelNightRunsKnockByKnockToThePoliceAndTheExit()
    {
        Scene("Motel");
        GameObject bed = Find("MotelBed"), man = Find("MotelMan");
        // Each sleep waits the 15 s sequence checked first: controls off and volume near zero at 5
        // s, sun off and controls back at 15 s.
        var sleep = () => { Use("MotelBed"); Wait(15); };
        Use("MotelBed");
        Wait(5);
        Assert.False(Find("Player").GetComponent<FirstPersonController>().enabled);
        Assert.True(AudioListener.volume < 0.05f);
        Wait(10);
        Assert.False(Find("Sun").activeSelf);
        Assert.True(Find("Player").GetComponent<FirstPersonController>().enabled);
        // Each of two knock rounds raises MotelDoor.round and keeps the bed usable; the third use
        // opens the door, shows the man and clears the bed tag until he is killed.
        for (int round = 1; round <= 2; round++)
        {
            Use("MotelDoor");
            Assert.Equal(round, Get<MotelDoor>("MotelDoor").round);
            Assert.Equal("MotelBed", bed.tag);
            sleep();
        }
        Assert.False(man.activeSelf);
        Use("MotelDoor");
        Assert.True(Get<Door>("MotelDoor").open);
        Assert.True(man.activeSelf);
        Assert.Equal("Untagged", bed.tag);
        Wait(2);
        // Two seconds after he appears, the man is in peopleMode 5.
        Assert.Equal(5, man.GetComponent<People>().peopleMode);

        Hold(2);
        Shoot(man.transform.Find("Head").gameObject);
        Assert.True(man.GetComponent<People>().isDead);
        Assert.Equal("MotelBed", bed.tag);
        // Police and CompleteTrigger turn on only after one more sleep once the man is dead.
        Assert.False(Find("Police").activeSelf);
        sleep();
        Assert.True(Find("Police").activeSelf);
        Assert.True(Find("CompleteTrigger").activeSelf);
    }

    [Fact]
    public void RoadsideManTalksThenHisCarTriggerCompletesRoadsPrison()
    {
        Scene("RoadsPrison");
        Use("PissingMan");
        // Escape during the dialog must not open the main menu; the game stays at timeScale 0
        // until DialogClose sets it back to 1.
        Press(KeyCode.Escape);
        Assert.False(Get<MainMenu>("Scripts").isMenu);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("ManCanvas").activeSelf);
        Click("PissingMan.Button1");
        Click("PissingMan.Button2");
        Click("PissingMan.Button3");
        // After the third answer, part 3 shows, the usual close button is hidden and the man's car
        // becomes active.
        Assert.True(Find("DialogPart3").activeSelf);
        Assert.False(Find("ButtonClose").activeSelf);
        Assert.True(Find("PissingManCar").activeSelf);
        Click("PissingMan.DialogClose");
        Assert.Equal(1, Time.timeScale);
        Use("PissingManCar");
        // Nine seconds after the car is used, this scene moves to BigCity, while in Home the same
        // trigger leads to Town 7.
        Wait(9);
        Assert.Equal("BigCity", Host.SceneName);
    }

    [Fact]
    public void RoadsideCarTriggerWaitsForTheTalkAndGivesMissionFourInHome()
    {
        Scene("Home");
        // Using the car before the talk does nothing; after the dialog, using the man no longer
        // opens his canvas, and the car then shows Task4Line.
        Use("PissingManCar");
        Assert.False(Find("Task4Line").activeSelf);
        Use("PissingMan");
        Click("PissingMan.Button1");
        Click("PissingMan.Button2");
        Click("PissingMan.Button3");
        Click("PissingMan.DialogClose");
        Use("PissingMan");
        Assert.False(Find("ManCanvas").activeSelf);
        Use("PissingManCar");
        Assert.True(Find("Task4Line").activeSelf);
        Wait(9);
        Assert.Equal("Town 7", Host.SceneName);
    }
}
