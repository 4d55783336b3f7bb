using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh (no saves, time or input carried over) and plays through the
/// example's world as the player does.
/// </summary>
public abstract class GameTest
{
    static string config;
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        config ??= File.ReadAllText("Data/Config.xml");
        File.WriteAllText("Data/Config.xml", config);
        PlayerPrefs.Reload();
        PlayerPrefs.DeleteAll();
        Crosshair.dotShow = Crosshair.crossShow = false;
        Host.Output = Log.Add;
        World.Start();
    }

    /// <summary>Loads a scene the way a level change does, and runs its first frame.</summary>
    protected static void Scene(string name, int curLevel = 0)
    {
        Global.curLevel = curLevel;
        Host.Load(name);
        Host.Step();
    }

    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static GameObject Scripts => Find("Scripts");
    protected static PlayerParams Player => Scripts.GetComponent<PlayerParams>();
    protected static Weapons Weapons => Scripts.GetComponent<Weapons>();
    protected static string Text(string name) => Get<Text>(name).text;

    protected static void Press(KeyCode key) { Host.Press(key); Host.Step(); }
    protected static void Wait(float seconds) => Host.Run(seconds);
    protected static void Click(string target, int? value = null) { Program.Click(target, value); Host.Step(); }
    protected static void Goto(string name, float distance = 1.5f) { Program.Goto(Find(name), distance); Host.Step(); }
    protected static void Use(string name) { Goto(name); Press(KeyCode.E); }
    protected static void Look(string name) { Program.Look(Find(name)); Host.Step(); }
    /// <summary>One shot, aimed at the target where one is given, then the gun's delay.</summary>
    protected static void Shoot(GameObject target = null)
    {
        if (target != null) Program.Look(target);
        Press(KeyCode.Mouse0);
        Wait(0.2f);
    }
    /// <summary>Puts the item with this id in hand, as scrolling to it does.</summary>
    protected static void Hold(int item)
    {
        Weapons.AddWeapon(item);
        Weapons.ChangeWeapon(Array.IndexOf(Weapons.GetMyWeapons(), item));
        Host.Step();
    }

    protected static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
}
