/*
 * The start: it does Unity's part. It loads the prefs and the main menu, then takes typed commands, one a
 * line from standard input or from the file given as the argument, as the player's input; each command
 * runs at least one frame. Sounds, scene loads, Debug.Log lines and script errors print as they happen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Plugins.Audio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns each text command into player input for the game. Run splits a line into words and either
/// sets input state on Host or adds an action to Host.events, then runs a frame so the queued
/// action happens inside it. Names, classes and methods are resolved at once, so a bad name fails
/// before anything is queued. The fingers dictionary carries joystick presses over from one command
/// to the next. Show walks the scene's objects and prints one line for each.
/// </summary>
public static class Program
{
    const string PrefsFile = "prefs.txt";
    /// <summary>
    /// Joysticks that have a finger down, each with the point where it landed; Drag adds an entry,
    /// Lift removes it.
    /// </summary>
    static readonly Dictionary<Joystick, Vector2> fingers = new Dictionary<Joystick, Vector2>();

    public static void Main(string[] args)
    {
        // With the invariant culture, numbers are parsed and printed with a dot on any machine, so
        // scripts and prefs.txt read the same everywhere.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Scenes.Register();
        PlayerPrefs.Load(PrefsFile);
        // LoadScene only stores the index in Host.load, so this frame runs before the first
        // command is read.
        SceneManager.LoadScene(0);
        Host.Frame();
        // Input stops on Application.Quit, which sets Host.Quit, at the end of input, or on
        // "quit". A failed command is printed with "? " and reading goes on, so the prefs are
        // still saved at the end.
        for (string line; !Host.Quit && (line = input.ReadLine()) != null && line.Trim() != "quit";)
        {
            if (line.Trim() == "") continue;
            if (args.Length > 0) Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
        PlayerPrefs.Save(PrefsFile);
    }

    public static void Run(string line)
    {
        // Blank lines were already skipped, so w[0] exists. A missing argument throws an index
        // error, which Main prints.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "click": Click(Find(w[1]), w.Length > 2 ? w[2] : null, w.Length > 3 ? w[3] : null); break;
            // key and press run a frame here and one more after the switch. In Engine's Input a
            // press is down in one frame and up in the next, so both of these pass within the one
            // command.
            case "key": Host.Press(Enum.Parse<KeyCode>(w[1])); Host.Frame(); break;
            // The axis name may hold spaces: in "axis Mouse X 0.5" the words from 1 to the one
            // before last make "Mouse X", and the last word gives 0.5.
            case "axis": Host.Axis(string.Join(" ", w, 1, w.Length - 2), Number(w[^1])); break;
            case "mouse": Host.Mouse(new Vector2(Number(w[1]), Number(w[2]))); break;
            case "press": Host.Click(int.Parse(w[1])); Host.Frame(); break;
            case "drag":
                Drag(Find(w[1]).GetComponent<Joystick>(), new Vector2(Number(w[2]), Number(w[3])), w.Length > 5 ? new Vector2(Number(w[4]), Number(w[5])) : null);
                break;
            case "lift": Lift(Find(w[1]).GetComponent<Joystick>()); break;
            case "type": TypeInto(Find(w[1]).GetComponent<TMP_InputField>(), string.Join(" ", w, 2, w.Length - 2)); break;
            // wait leaves the timing to Host.Wait and returns without the frame after the switch.
            case "wait": Host.Wait(Number(w[1])); return;
            // A frame runs first so that queued changes show. The name may contain spaces.
            case "show": Host.Frame(); Show(w.Length > 1 ? Find(string.Join(" ", w, 1, w.Length - 1)) : null); return;
            default: throw new ArgumentException("unknown command " + w[0] + ": click, key, axis, mouse, press, drag, lift, type, wait, show or quit");
        }
        Host.Frame();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // An object of the scene by name, an active one first; null when there is none.
    internal static GameObject Named(string name)
    {
        GameObject found = null;
        foreach (GameObject go in Host.objects)
            if (go.name == name && (found is null || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
        return found;
    }

    static GameObject Find(string name) => Named(name) ?? throw new ArgumentException("no object " + name);

    // As a button's click event does: the object is selected, a toggle flips, a slider takes the value,
    // then the method runs on the scene's active component of that class.
    static void Click(GameObject target, string method, string value)
    {
        Action call = null;
        if (method != null)
        {
            string[] part = method.Split('.');
            Type type = typeof(Program).Assembly.GetType(part[0]) ?? throw new ArgumentException("no class " + part[0]);
            MonoBehaviour script = Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), s => type.IsInstanceOfType(s) && s.enabled)
                ?? throw new ArgumentException("no active " + part[0]);
            // A method written without a dot throws here on part[1].
            call = Script(script, part[1], value == null ? null : new object[] { Number(value) });
        }
        Host.events += () =>
        {
            EventSystem.current.currentSelectedGameObject = target;
            Toggle toggle = target.GetComponent<Toggle>();
            // The toggle flips before the method runs, so the method reads the new state.
            if (toggle != null) toggle.isOn = !toggle.isOn;
            Slider slider = target.GetComponent<Slider>();
            if (slider != null && value != null) slider.value = Number(value);
            call?.Invoke();
        };
    }

    static Action Script(MonoBehaviour script, string method, object[] args)
    {
        // GetMethod(string) finds only public methods and throws AmbiguousMatchException if the
        // name is overloaded.
        MethodInfo m = script.GetType().GetMethod(method) ?? throw new ArgumentException("no method " + method);
        return () => Host.Call(script, m, args);
    }

    // A finger goes down on the joystick's centre, or on the given point, then moves by the offset.
    static void Drag(Joystick stick, Vector2 offset, Vector2? landing)
    {
        if (!fingers.TryGetValue(stick, out Vector2 centre))
        {
            fingers[stick] = centre = landing ?? stick.background.position;
            Host.events += Script(stick, "OnPointerDown", new object[] { new PointerEventData { position = centre } });
        }
        Host.events += Script(stick, "OnDrag", new object[] { new PointerEventData { position = centre + offset } });
    }

    static void Lift(Joystick stick)
    {
        // Without an earlier drag, Remove leaves centre at zero and OnPointerUp still goes out, at
        // (0,0).
        fingers.Remove(stick, out Vector2 centre);
        Host.events += Script(stick, "OnPointerUp", new object[] { new PointerEventData { position = centre } });
    }

    static void TypeInto(TMP_InputField field, string text) => Host.events += () => field.text = text;

    /// <summary>
    /// With no name, only active root objects and their active children are printed. With a name,
    /// that object is printed along with every child, inactive ones too.
    /// </summary>
    static void Show(GameObject only)
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + ", time scale " + Time.timeScale
            + ", cursor " + (Cursor.visible ? "shown" : "hidden") + (Cursor.texture is null ? "" : " " + Cursor.texture.name)
            + ", quality " + QualitySettings.GetQualityLevel());
        foreach (GameObject go in Host.objects)
            if (only is null ? go.transform.parent is null && go.activeInHierarchy : go == only) Print(go, 0, only is not null);
    }

    static void Print(GameObject go, int depth, bool all)
    {
        // The cast to Vector2 leaves out z.
        StringBuilder line = new StringBuilder(new string(' ', 2 * depth) + go.name + " " + (Vector2)go.transform.position);
        if (!go.activeInHierarchy) line.Append(" inactive");
        foreach (Component c in go.components)
            switch (c)
            {
                case Text t: line.Append(" \"" + t.text + "\""); break;
                case TMP_Text t: line.Append(" \"" + t.text + "\""); break;
                case TMP_InputField t: line.Append(" \"" + t.text + "\""); break;
                case Toggle t: line.Append(t.isOn ? " on" : " off"); break;
                case Slider t: line.Append(" " + t.value); break;
                case Animator a: foreach (var v in a.values) line.Append(" " + v.Key + "=" + v.Value); break;
                case SourceAudio a: line.Append(" volume " + a.Volume); break;
                case Camera a: line.Append(" size " + a.orthographicSize); break;
            }
        Console.WriteLine(line);
        foreach (Transform child in go.transform.children)
            if (all || child.gameObject.activeInHierarchy) Print(child.gameObject, depth + 1, all);
    }
}
