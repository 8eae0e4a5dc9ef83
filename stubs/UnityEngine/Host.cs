// Stand-in for the Unity engine's player loop. The start and the tests drive it: it builds the scenes,
// runs the scripts' messages frame by frame, moves the bodies, tells colliders that meet, and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Advances the scene one fixed frame at a time over the shared object list. Each Frame first
    /// sends Awake and Start to new scripts. It then runs FixedUpdate and a physics step while the
    /// time scale is positive, replays queued UI events, and runs Update, due coroutines, due
    /// Invoke calls, agent moves and OnGUI. Last, it removes objects whose Destroy time has passed
    /// and loads a requested scene. Copy clones a hierarchy and repoints references among the
    /// copies. Physics compares the touching BoxCollider2D pairs with those of the last step to
    /// send enter, stay and exit messages.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;

        // Build index to the code that builds that scene.
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        // Set by Application.Quit.
        public static bool Quit;

        internal class Routine { internal IEnumerator body; internal double until; internal int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static int scene = -1, load = -1;
        static int frame;
        static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static readonly List<(MonoBehaviour script, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static Dictionary<long, (BoxCollider2D a, BoxCollider2D b)> contacts = new Dictionary<long, (BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The UI's events of the next frame (clicks, drags, typing), dispatched as the event system does:
        // after the physics step, before the scripts' Update.
        internal static Action events;

        public static void Press(KeyCode key) => Input.keys[key] = 1;
        public static void Click(int button) => Input.buttons[button] = 1;
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Mouse(Vector2 point) => Input.mousePosition = point;

        // Takes an object out of the scene, so that it serves as a prefab.
        public static void Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go)) { g.live = false; objects.Remove(g); }
        }

        public static void Wait(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Input.Advance();
            time += Time.deltaTime;
            frame++;
            foreach (MonoBehaviour b in Scripts())
                if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
            foreach (MonoBehaviour b in Scripts())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0) { Message("FixedUpdate"); Physics(); }
            Action ui = events;
            events = null;
            ui?.Invoke();
            Message("Update");
            foreach (MonoBehaviour b in Scripts())
                foreach (Routine r in b.routines.ToArray())
                    if (r.frame < frame && time >= r.until - 1e-6 && b.gameObject.activeInHierarchy) Step(b, r);
            foreach (var call in invokes.ToArray())
                if (time >= call.at - 1e-6)
                {
                    invokes.Remove(call);
                    if (call.script) Send(call.script, call.method);
                }
            foreach (AI.NavMeshAgent agent in Object.FindObjectsOfType<AI.NavMeshAgent>()) agent.Move();
            Message("OnGUI");
            foreach (var d in doomed.ToArray())
                if (time >= d.at - 1e-6) { doomed.Remove(d); Remove(d.obj); }
            if (load >= 0) Load();
        }

        static void Load()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            contacts.Clear();
            scene = load;
            load = -1;
            EventSystem.current.currentSelectedGameObject = null;
            Console.WriteLine("scene " + scene + " loaded");
            Scenes[scene]();
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject> { go };
            for (int i = 0; i < tree.Count; i++)
                foreach (Transform child in tree[i].transform.children) tree.Add(child.gameObject);
            return tree;
        }

        // The active objects of the scene.
        internal static List<GameObject> Live() => objects.FindAll(go => go.activeInHierarchy);

        internal static List<MonoBehaviour> Behaviours(GameObject go, bool children)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject g in children ? Tree(go) : new List<GameObject> { go })
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b) found.Add(b);
            return found;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in Live()) found.AddRange(Behaviours(go, false));
            return found;
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in Scripts())
                if (b.started && b.isActiveAndEnabled) Send(b, name);
        }

        // A message is found by name on the script's class or a base class, the most derived first.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m != null) Call(b, m, m.GetParameters().Length == 0 ? null : args);
        }

        // A script's exception is printed as one line, and the frame goes on.
        internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Error(b, m.Name, e.InnerException); }
        }

        static void Error(MonoBehaviour b, string where, Exception e) =>
            Console.WriteLine("error in " + b.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message);

        internal static void Step(MonoBehaviour b, Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Error(b, "coroutine", e); more = false; }
            b.routines.Remove(r);
            if (!more || !b.gameObject.activeInHierarchy) return;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            b.routines.Add(r);
        }

        internal static void Later(MonoBehaviour b, string method, float seconds) => invokes.Add((b, method, time + seconds));

        internal static void Destroy(Object obj, float seconds)
        {
            // Only GameObjects are scheduled; destroying a component does nothing in this stub,
            // unlike Unity, which removes the component.
            if (obj is GameObject go) doomed.Add((go, time + seconds));
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.parent?.children.Remove(go.transform);
            // No OnDisable or OnDestroy is sent to the removed scripts, unlike Unity.
            foreach (GameObject g in Tree(go)) { g.destroyed = true; objects.Remove(g); }
        }

        // A copy of the object with its children and components, live in the scene; references inside
        // the copied hierarchy point at their copies.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            foreach (Object o in map.Values)
                if (o is MonoBehaviour b) Relink(b, map);
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.self };
            if (source.transform is RectTransform rect) go.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The component is copied field by field, private and non-serialized fields
                // included, and reference fields that Relink does not repoint stay shared with the
                // original; Unity copies only serialized fields.
                Component k = (Component)c.Copy();
                k.gameObject = go;
                if (k is MonoBehaviour b) { b.awoken = b.started = false; b.routines = new List<Routine>(); }
                if (k is Animator a) a.values = new SortedDictionary<string, object>(a.values);
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void Relink(MonoBehaviour b, Dictionary<Object, Object> map)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = f.GetValue(b);
                    if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(b, copy);
                    else if (value is Object[] list)
                    {
                        Object[] copies = (Object[])list.Clone();
                        for (int i = 0; i < list.Length; i++)
                            if (list[i] is not null && map.TryGetValue(list[i], out copy)) copies[i] = copy;
                        f.SetValue(b, copies);
                    }
                }
        }

        // One physics step: bodies move, then each pair of colliders that meets is told.
        static void Physics()
        {
            foreach (GameObject go in Live())
            {
                go.GetComponent<Rigidbody2D>()?.Move(FrameTime);
                go.GetComponent<Rigidbody>()?.Move(FrameTime);
            }
            List<BoxCollider2D> colliders = Physics2D.Colliders();
            Dictionary<long, (BoxCollider2D a, BoxCollider2D b)> now = new Dictionary<long, (BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = Body(a), rb = Body(b);
                    if ((ra is null && rb is null) || ra == rb || !Physics2D.Meet(a, b)) continue;
                    now[(long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id)] = (a, b);
                }
            foreach (var pair in now)
            {
                (BoxCollider2D a, BoxCollider2D b) = pair.Value;
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.ContainsKey(pair.Key)) Tell(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                else if (trigger) Tell(a, b, "OnTriggerStay2D");
            }
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key))
                    Tell(pair.Value.a, pair.Value.b, pair.Value.a.isTrigger || pair.Value.b.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            contacts = now;
        }

        static Rigidbody2D Body(Component c)
        {
            for (Transform t = c.transform; t is not null; t = t.parent)
            {
                Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                if (rb is not null) return rb;
            }
            return null;
        }

        static void Tell(BoxCollider2D a, BoxCollider2D b, string message)
        {
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (a, b), (b, a) })
            {
                if (!self.gameObject.activeInHierarchy) continue;
                object arg = message.StartsWith("OnTrigger") ? other : Hit(self, other);
                foreach (MonoBehaviour s in Behaviours(self.gameObject, false))
                    if (self.gameObject.activeInHierarchy) Send(s, message, arg);
            }
        }

        static Collision2D Hit(BoxCollider2D self, BoxCollider2D other)
        {
            Vector2 d = self.transform.position - other.transform.position;
            Vector2 reach = (self.size + other.size) / 2;
            Vector2 normal = reach.x - Math.Abs(d.x) < reach.y - Math.Abs(d.y)
                ? new Vector2(d.x >= 0 ? 1 : -1, 0) : new Vector2(0, d.y >= 0 ? 1 : -1);
            Vector2 mine = Body(self)?.velocity ?? Vector2.zero, theirs = Body(other)?.velocity ?? Vector2.zero;
            return new Collision2D
            {
                gameObject = other.gameObject,
                relativeVelocity = theirs - mine,
                contacts = new[] { new ContactPoint2D { normal = normal } }
            };
        }
    }
}
