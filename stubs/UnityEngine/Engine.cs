// Stand-in for the Unity player loop: frames of a fixed step in simulated time, messages,
// coroutines, end-of-frame destroys, the pointer and keys, trigger contacts and scene loading;
// with Application, Input, Time and Camera, which read it. The player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;

        /// <summary>The scenes in build order, each with the code that builds its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();

        /// <summary>Set by the player: the pointer is held down, a key goes down this frame.</summary>
        public static bool MouseHeld;
        public static KeyCode? Key;
        public static bool Quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static object pending;
        internal static int level, frame;
        internal static double time;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static bool wasHeld;
        static GameObject pressed;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double until;
            public int frame;
        }

        /// <summary>Empties the world, as a fresh start of the game would find it.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            doomed.Clear();
            routines.Clear();
            contacts.Clear();
            PlayerPrefs.prefs.Clear();
            pending = null;
            MouseHeld = wasHeld = Quit = false;
            Key = null;
            Application.internetReachability = NetworkReachability.NotReachable;
        }

        /// <summary>Takes an object built in the scene out of it, with its children, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            g.inScene = false;
            foreach (var k in g.transform.kids) Prefab(k.gameObject);
            return g;
        }

        /// <summary>Input, pending Starts, Update, coroutines and timers, trigger contacts, destroys, a scene load.</summary>
        public static void Frame()
        {
            frame++;
            time += Step;
            Pointer();
            foreach (var b in Behaviours())
                if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours())
                if (b.started && b.enabled) Call(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.owner.dead || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && time + 1e-6 >= r.until) Advance(r);
            }
            Triggers();
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
            Key = null;
            if (pending != null)
            {
                var which = pending;
                pending = null;
                Open(which);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().Where(b => !b.dead && b.gameObject.activeInHierarchy);

        static List<Collider> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Collider>().Where(c => c.enabled).ToList();

        static void Pointer()
        {
            if (MouseHeld && !wasHeld)
            {
                pressed = Hit();
                if (pressed) Send(pressed, "OnMouseDown");
            }
            else if (pressed && pressed.activeInHierarchy)
            {
                if (MouseHeld) Send(pressed, "OnMouseDrag");
                else
                {
                    Send(pressed, "OnMouseUp");
                    if (Hit() == pressed) Send(pressed, "OnMouseUpAsButton");
                }
            }
            if (!MouseHeld) pressed = null;
            wasHeld = MouseHeld;
        }

        /// <summary>The topmost (highest sortingOrder) collider under the pointer.</summary>
        static GameObject Hit()
        {
            // Unity picks the object for mouse events by a physics raycast from the camera,
            // nearest collider first. This stub orders by sortingOrder and ignores depth.
            var p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            return Colliders().Where(c => c.Contains(p))
                .OrderBy(c => c.gameObject.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0).LastOrDefault()?.gameObject;
        }

        /// <summary>Two colliders that start to overlap, one of them with a Rigidbody, each get OnTriggerEnter.</summary>
        static void Triggers()
        {
            // No collider here needs isTrigger. Unity sends OnTriggerEnter only when one of the
            // pair is a trigger, and touching solid colliders get OnCollisionEnter instead.
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
            contacts = now;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Log(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frame;
            r.until = time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>Calls a method of the behaviour by name, whatever its access; one that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try
            {
                if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator it) Run(b, it);
            }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            return true;
        }

        internal static bool Send(GameObject g, string name, object arg = null)
        {
            bool any = false;
            foreach (var b in g.comps.ToArray().OfType<MonoBehaviour>())
                if (!b.dead) any |= Call(b, name, arg);
            return any;
        }

        static void Log(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0]);

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.comps.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (var k in g.transform.kids.ToArray()) Wake(k.gameObject);
        }

        static void Kill(Object o)
        {
            if (o.dead) return;
            if (o is GameObject g)
            {
                foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
                g.transform.parent = null;
                foreach (var c in g.comps.ToArray()) Kill(c);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) Call(b, "OnDestroy");
                c.gameObject.comps.Remove(c);
            }
            o.dead = true;
        }

        /// <summary>A copy of the object with its children and components, fields copied; it joins the scene.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var g = Copy(original, null, map);
            g.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in Fields(c.GetType()))
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out var copy)) f.SetValue(c, copy);
            Wake(g);
            return g;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            foreach (var c in o.comps.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                foreach (var f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var k in o.transform.kids) Copy(k.gameObject, g.transform, map);
            return g;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        yield return f;
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        static void Open(object which)
        {
            int i = which is int n ? n : Scenes.FindIndex(s => s.name == (string)which);
            if (i < 0 || i >= Scenes.Count)
            {
                Debug.LogError("Scene '" + which + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var g in objects.ToArray())
                if (g.transform.parent == null && !g.kept) Kill(g);
            level = i;
            Scenes[i].build();
        }
    }

    public static class Application
    {
        public static NetworkReachability internetReachability;

        public static string loadedLevelName => Engine.Scenes[Engine.level].name;

        /// <summary>Acts at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => Engine.pending = name;

        public static void Quit() => Engine.Quit = true;
    }

    public static class Input
    {
        /// <summary>In pixels of a 1360x768 screen; the player sets it.</summary>
        public static Vector3 mousePosition;

        /// <summary>
        /// Only one key can be down per frame here, since Engine.Key holds a single value. Unity
        /// reports every key pressed that frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.Key == key;
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed 0.02 step here. In Unity it is the real duration of the last frame.
        /// </summary>
        public static float deltaTime => Engine.Step;
    }

    /// <summary>Orthographic at the camera's position, size 3.84: 100 pixels a world unit.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// A plain field left at 0 unless set, whereas Unity's aspect follows the screen's width
        /// over height.
        /// </summary>
        public float aspect;

        /// <summary>
        /// Any enabled camera on an active object, the first in the object list. Unity's
        /// Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Camera>().FirstOrDefault(c => c.enabled);

        /// <summary>
        /// Ignores the camera's rotation and orthographic size. Unity's conversion goes through the
        /// camera's full projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - 680f) / 100f, c.y + (p.y - 384f) / 100f, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * 100f + 680f, (p.y - c.y) * 100f + 384f, p.z - c.z);
        }
    }
}
