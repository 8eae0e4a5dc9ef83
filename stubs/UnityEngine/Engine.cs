// Stand-in for the rest of the Unity engine that the scripts call: time, input, prefs, camera, screen,
// cursor, quality, application, logging, animator, sprites, scenes and navigation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Host.FrameTime * timeScale;
        public static float fixedDeltaTime => Host.FrameTime;
    }

    public enum KeyCode { None, E, Q, R, LeftShift, Escape }

    // A press is down (and held) in the next frame and up in the one after.
    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<int, int> buttons = new Dictionary<int, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition = new Vector3(960, 540, 0);

        public static bool GetKeyDown(KeyCode key) => Phase(keys, key) == 2;
        /// <summary>
        /// GetKey is true only in the frame where the press is down, the same as GetKeyDown.
        /// Unity's GetKey stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => Phase(keys, key) == 2;
        public static bool GetKeyUp(KeyCode key) => Phase(keys, key) == 3;
        public static bool GetMouseButtonDown(int button) => Phase(buttons, button) == 2;
        public static bool GetMouseButton(int button) => Phase(buttons, button) == 2;
        public static bool GetMouseButtonUp(int button) => Phase(buttons, button) == 3;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        static int Phase<K>(Dictionary<K, int> d, K k) => d.TryGetValue(k, out int p) ? p : 0;

        internal static void Advance()
        {
            Advance(keys);
            Advance(buttons);
        }

        static void Advance<K>(Dictionary<K, int> d)
        {
            foreach (K k in new List<K>(d.Keys))
                if (d[k] == 3) d.Remove(k); else d[k]++;
        }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();

        // The start keeps the prefs in a file, a line each: key, "int" or "float", value.
        internal static void Load(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length == 3) prefs[p[0]] = p[1] == "int" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        internal static void Save(string path)
        {
            List<string> lines = new List<string>();
            foreach (var p in prefs)
                lines.Add(p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 at 60Hz. Unity reports the real display.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        // A point of the screen to the world around the camera: the screen's height spans twice the size.
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Resolution r = Screen.currentResolution;
            // Always treats the camera as orthographic and returns z 0. Unity takes the camera's
            // projection into account and keeps the point's depth.
            float unit = 2 * orthographicSize / r.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - r.width / 2f) * unit, c.y + (point.y - r.height / 2f) * unit, 0);
        }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored, unlike Unity's Texture2D, which keeps its size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible = true;
        internal static Texture2D texture;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static void Quit() => Host.Quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    // Editor drawing: nothing here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    // Keeps the parameters that the scripts set.
    public class Animator : Behaviour
    {
        internal SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipY;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.load = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };
    }
}

namespace UnityEngine.AI
{
    // Walks straight toward its destination at its speed, frame by frame.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateRotation = true, updateUpAxis = true;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move()
        {
            if (destination is Vector3 d) transform.position = Vector2.MoveTowards(transform.position, d, speed * Time.deltaTime);
        }
    }
}
