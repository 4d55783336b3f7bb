/*
 * Drives the game from a text console in place of Unity's player. World.Start builds the menu
 * scene, and then each input line is one command. Run turns the command into key, axis, button,
 * slider or camera actions on Host and then steps the game once. Report runs after the first load
 * and after every line, even one that failed. It compares every Text against the shown cache, so
 * only scene loads and changed texts are printed. A failing command prints "? " and its error
 * message, and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game: loads the world, reads typed commands for keyboard, mouse and UI
/// buttons, and prints what the screen would show.
/// </summary>
public static class Program
{
    /// <summary>
    /// The last text printed for each Text, or null while its object was inactive. Report compares
    /// against this, so each text prints once per change.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    /// <summary>
    /// The Host.Loads count seen at the last Report. When it differs, a new scene has come in.
    /// </summary>
    static int loads;

    public static void Main()
    {
        // Relative file paths then resolve beside the executable, whatever directory the program
        // was started from.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        // The invariant culture makes float.Parse in Run and the numbers printed by Show use a
        // dot. "wait 0.5" reads as half a second on any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        World.Start();
        Report();
        string line;
        // The loop stops at end of input as well as when the game asks to quit.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            // Any failure is printed with a "? " prefix and the loop continues. Failures include
            // an unknown object, a bad number or a missing method.
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
            Report();
        }
    }

    public static void Run(string line)
    {
        // The line splits only at the first space, so words[0] is the command and arg is the rest
        // unchanged. args is that rest split again on spaces: "goto Door 3" gives arg "Door 3" and
        // args ["Door", "3"].
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        string[] args = arg.Split(' ');
        switch (words[0])
        {
            case "press": Host.Press(Key(arg)); break;
            case "hold": Host.Hold(Key(arg)); break;
            case "release": Host.Release(Key(arg)); break;
            case "axis":
                // Axis names may contain spaces, so the value is taken after the last space. "axis
                // Mouse X 0.5" gives the name "Mouse X" and the value 0.5.
                int cut = arg.LastIndexOf(' ');
                Host.SetAxis(arg.Substring(0, cut), float.Parse(arg.Substring(cut + 1)));
                break;
            // click takes Type.Method and an optional integer, passed as the method's only
            // argument.
            case "click": Click(args[0], args.Length > 1 ? int.Parse(args[1]) : (int?)null); break;
            case "slider": Find(args[0]).GetComponent<Slider>().value = float.Parse(args[1]); break;
            case "goto": Goto(Find(args[0]), args.Length > 1 ? float.Parse(args[1]) : 1.5f); break;
            case "look": Look(Find(arg)); break;
            // wait advances time itself and show changes nothing, so both return before the single
            // Host.Step below. An unknown command also skips the step.
            case "wait": Host.Run(float.Parse(arg)); return;
            case "show": Show(Find(arg)); return;
            default: Console.WriteLine("? unknown command: " + words[0]); return;
        }
        // Every input command gets exactly one step, so the game sees the press, hold, axis, click
        // or move.
        Host.Step();
    }

    /// <summary>
    /// KeyCode names are tried first, ignoring case, so "space" and "Space" both work. Otherwise
    /// the result is whatever Input.KeyFromName makes of the text.
    /// </summary>
    static KeyCode Key(string name) => Enum.TryParse(name, true, out KeyCode key) ? key : Input.KeyFromName(name);

    /// <summary>The object of that name, active ones first, then things in the world before HUD texts.</summary>
    public static GameObject Find(string name) =>
        Host.Objects.OrderBy(o => o.activeInHierarchy ? 0 : 1).ThenBy(o => o.GetComponent<Collider>() != null ? 0 : 1).FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>A UI button: calls the public method on the first such component.</summary>
    public static void Click(string target, int? value)
    {
        // "Type.Method" splits into the component's type name and the method name. Without a dot,
        // parts[1] throws, and Main reports it.
        string[] parts = target.Split('.');
        // The first MonoBehaviour of that type name in Host.Objects order wins. Activity is not
        // checked.
        var component = Host.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == parts[0])
            ?? throw new ArgumentException("no component " + parts[0]);
        // A null argument array calls a parameterless method. Otherwise the integer is the sole
        // argument.
        component.GetType().GetMethod(parts[1]).Invoke(component, value.HasValue ? new object[] { value.Value } : null);
    }

    static Vector3 Center(GameObject target)
    {
        var box = target.GetComponent<Collider>();
        // The collider's centre is used in world space, so a person whose box is lifted by 0.9 is
        // aimed at their middle rather than their feet.
        return box != null ? target.transform.TransformPoint(box.center) : target.transform.position;
    }

    /// <summary>Puts the player so the camera stands distance units before the object, level with it, looking at it.</summary>
    public static void Goto(GameObject target, float distance = 1.5f)
    {
        Transform cam = Camera.main.transform, player = GameObject.FindGameObjectWithTag("Player").transform;
        // The eye goes distance units back along -z from the target centre, so with identity
        // rotations the camera faces the target. A centre of (0,1,5) with distance 1.5 gives an
        // eye at (0,1,3.5).
        Vector3 eye = Center(target) - Vector3.forward * distance;
        player.rotation = Quaternion.identity;
        cam.localRotation = Quaternion.identity;
        // When the camera rides on the player, the player is moved so that the camera's local
        // offset lands on the eye. With an offset of (0,1.6,0) the player goes to (0,-0.6,3.5).
        // Rotations are reset first so the offset is not turned.
        if (cam.parent == player) player.position = eye - cam.localPosition;
        else cam.position = eye;
    }

    /// <summary>Turns the camera to the object, the player's yaw and the camera's pitch.</summary>
    public static void Look(GameObject target)
    {
        Transform cam = Camera.main.transform, player = GameObject.FindGameObjectWithTag("Player").transform;
        Vector3 to = Center(target) - cam.position;
        // Yaw goes on the player, from the direction flattened to y 0. The camera then gets the
        // full world direction, which adds the pitch.
        player.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
        cam.rotation = Quaternion.LookRotation(to);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine($"{go.name}: active {go.activeInHierarchy}, tag {go.tag}, position {go.transform.position}, rotation {go.transform.eulerAngles}");
        // Transform is skipped because the header line already prints position and rotation.
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var values = new List<string>();
            // Only public fields of plain types are listed, leaving out those declared on
            // Component, and hideFlags.
            foreach (var f in c.GetType().GetFields().Where(f => f.DeclaringType != typeof(Component)))
                if (Plain(f.FieldType) && f.Name != "hideFlags") values.Add(f.Name + "=" + f.GetValue(c));
            // Readable, non-indexed properties of plain types are listed, except those declared on
            // Component or UnityEngine.Object, and isActiveAndEnabled.
            foreach (var p in c.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && Plain(p.PropertyType) && p.Name != "isActiveAndEnabled"))
                if (p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)) values.Add(p.Name + "=" + p.GetValue(c));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
        // Texts on children are listed too, but not the object's own Text, whose text field the
        // component line already shows.
        foreach (var text in go.GetComponentsInChildren<Text>().Where(t => t.gameObject != go))
            Console.WriteLine("  " + text.name + ": " + text.text);
    }

    /// <summary>
    /// These are the types whose ToString is printed as is; others, such as GameObject or arrays,
    /// are left out.
    /// </summary>
    static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Color);

    /// <summary>Scene loads, then every Text on an active object whose text or visibility changed.</summary>
    static void Report()
    {
        if (Host.Loads != loads) { loads = Host.Loads; Console.WriteLine("[scene " + Host.SceneName + "]"); }
        // Text keys that now compare equal to null, as destroyed UnityEngine objects do, are
        // dropped. ToList copies the keys first, because removing from the dictionary while
        // enumerating it would fail.
        foreach (var text in shown.Keys.Where(t => t == null).ToList()) shown.Remove(text);
        foreach (var text in Host.Objects.SelectMany(o => o.GetComponents<Text>()))
        {
            // An inactive Text counts as null. Hiding a text is recorded but not printed, and
            // showing it again prints it even if its words did not change.
            string now = text.gameObject.activeInHierarchy ? text.text : null;
            // A Text seen for the first time is always recorded, but it is printed only if it is
            // active and non-empty.
            if (shown.TryGetValue(text, out string before) && before == now) continue;
            shown[text] = now;
            if (!string.IsNullOrEmpty(now)) Console.WriteLine(text.name + ": " + now);
        }
    }
}
