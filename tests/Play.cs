// Loads a scene through Scenes.Register and Host as the program does, with the game's statics, the prefs,
// the input and the time scale as a fresh start has them, and keeps what the game prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
    public static StringWriter Out;

    static Play()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        foreach (Type t in typeof(Scenes).Assembly.GetTypes())
            if (t.Namespace == null)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
        Scenes.Register();
    }

    // Menu.CheckMobileUprav: 2 for the PC scheme, 1 for the mobile one.
    public static void Scene(int index, int scheme = 2, Action prefs = null)
    {
        // The scene before runs its last frame as the new one is built.
        SceneManager.LoadScene(index);
        Host.Frame();
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
        PlayerPrefs.DeleteAll();
        prefs?.Invoke();
        Menu.CheckMobileUprav = scheme;
        Time.timeScale = 1;
        Host.Quit = false;
        foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse ScrollWheel" }) Host.Axis(axis, 0);
        Host.Mouse(new Vector2(960, 540));
        Out = new StringWriter();
        Console.SetOut(Out);
        Host.Frame();
        Host.Frame();
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c);
    }

    public static GameObject Find(string name) => Program.Named(name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static bool Active(string name) => Find(name).activeInHierarchy;

    public static Vector2 At(string name) => Find(name).transform.position;

    public static void Teleport(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

    public static int Scene() => SceneManager.GetActiveScene().buildIndex;

    public static bool Printed(string text) => Out.ToString().Contains(text);

    public static int Count(string text)
    {
        string printed = Out.ToString();
        int n = 0;
        for (int i = printed.IndexOf(text); i >= 0; i = printed.IndexOf(text, i + 1)) n++;
        return n;
    }
}

// On good input no script error is printed.
public class GameTest : IDisposable
{
    public void Dispose() => Xunit.Assert.DoesNotContain("error in", Play.Out.ToString());
}
