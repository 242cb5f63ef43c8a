// Stand-in for the Unity engine: the frame loop that sends the scripts their messages, with time,
// input, coroutines, scene loading and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new();
        internal static List<Object> doomed = new();
        internal static List<Routine> routines = new();
        static HashSet<(Collider, Collider)> touching = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        internal static int scene;
        internal static int? loading;
        static float fixedDue;

        // The host lays out the scene with this index once it has loaded.
        public static Action<int> SceneLoaded;

        // Marks a hierarchy as a prefab: out of the scene, a thing to Instantiate.
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            return g;
        }

        internal static List<GameObject> Live() => objects.Where(g => g.inScene && g.activeInHierarchy).ToList();
        internal static List<T> All<T>() => Live().SelectMany(g => g.components.OfType<T>()).ToList();
        internal static List<Collider> Colliders(int mask = ~0) => All<Collider>().Where(c => c.enabled && (mask & 1 << c.gameObject.layer) != 0).ToList();
        internal static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);
        static bool Ready(MonoBehaviour b) => b.enabled && !b.dying && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        // One frame of 0.02 s (or Time.captureDeltaTime) with these keys held; a fixed step for each
        // fixedDeltaTime of game time passed.
        public static void Frame(params KeyCode[] held)
        {
            Input.Hold(held);
            Time.time += Time.deltaTime;
            // Scripts added with AddComponent get Awake here, at the start of the next frame,
            // unlike Unity, which calls Awake inside AddComponent. No OnEnable or OnDisable is
            // ever sent in this stub, unlike Unity.
            foreach (var b in All<MonoBehaviour>()) if (!b.dying) Awake(b);
            foreach (var b in All<MonoBehaviour>())
                if (!b.started && Ready(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            for (fixedDue += Time.deltaTime; fixedDue >= Time.fixedDeltaTime - 1e-6f; fixedDue -= Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
                foreach (var r in All<Rigidbody>()) r.Step(Time.fixedDeltaTime);
                Triggers();
            }
            Send("Update");
            foreach (var a in All<NavMeshAgent>()) if (a.enabled) a.Step(Time.deltaTime);
            Coroutines();
            Send("LateUpdate");
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            if (loading is int i)
            {
                loading = null;
                foreach (var g in objects.Where(g => g.inScene && !g.transform.root.gameObject.kept).ToList()) Kill(g);
                objects.RemoveAll(g => g.destroyed);
                scene = i;
                SceneLoaded?.Invoke(i);
            }
        }

        // Empties everything, for a new test.
        public static void Clear()
        {
            foreach (var g in objects.ToList()) Kill(g);
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            loading = null;
            scene = 0;
            Time.timeScale = 1;
            Time.captureDeltaTime = fixedDue = 0;
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            Input.Hold();
            Input.Hold(); // none held, none just released
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.Attach(null);
                foreach (var c in g.transform.children.ToList()) Kill(c.gameObject);
                foreach (var c in g.components) c.destroyed = true;
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static void Send(string message)
        {
            foreach (var b in All<MonoBehaviour>()) if (b.started && Ready(b)) Call(b, message);
        }

        static void Send(GameObject g, string message, Collider other)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (b.started && Ready(b)) Call(b, message, other);
        }

        // An exception in a script is logged and the frame goes on.
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, args); }
            catch (TargetInvocationException e) { Log(e.InnerException, b, name); }
        }

        static void Log(Exception e, MonoBehaviour b, string name) =>
            Console.Error.WriteLine($"{e.GetType().Name} in {b.GetType().Name}.{name}: {e.Message}");

        // Where either of two overlapping colliders is a trigger: Enter, then Stay, then Exit.
        static void Triggers()
        {
            var cs = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if ((cs[i].isTrigger || cs[j].isTrigger) && cs[i].Overlaps(cs[j].min, cs[j].max)) now.Add((cs[i], cs[j]));
            foreach (var (a, b) in now)
            {
                var message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a.gameObject, message, b);
                Send(b.gameObject, message, a);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
            {
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double until;
        }

        // Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
        internal static void Run(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return;
            }
            catch (Exception e)
            {
                Log(e, r.owner, "coroutine");
                return;
            }
            r.until = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        static void Coroutines()
        {
            var due = routines.Where(r => r.owner.gameObject.inScene && Time.time + 1e-4 >= r.until).ToList();
            routines = routines.Where(r => r.owner.gameObject.inScene && !due.Contains(r)).ToList();
            foreach (var r in due) Run(r);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1, captureDeltaTime;
        /// <summary>
        /// Each frame is a fixed 0.02 s unless captureDeltaTime is set, unlike Unity, which reports
        /// the measured frame time.
        /// </summary>
        public static float deltaTime => (captureDeltaTime > 0 ? captureDeltaTime : 0.02f) * timeScale;
        public static float fixedDeltaTime => 0.02f;
        internal static double time;
    }

    /// <summary>
    /// Only these keys exist in this stub, unlike Unity's full KeyCode set, so Program reports any
    /// other key name as unknown.
    /// </summary>
    public enum KeyCode { None, A, D, E, P, Q, S, W, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1 }

    public static class Input
    {
        static HashSet<KeyCode> held = new(), down = new(), up = new();
        public static Vector3 mousePosition;

        internal static void Hold(params KeyCode[] keys)
        {
            down = keys.Except(held).ToHashSet();
            up = held.Except(keys).ToHashSet();
            held = keys.ToHashSet();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Gives the raw -1, 0 or 1 at once, without the smoothing that Unity's GetAxis applies to
        /// keys.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and leaves the process running; Program's loop stops on the flag
        /// its handler sets. In Unity, Quit closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;
        public static Scene GetActiveScene() => new() { buildIndex = Engine.scene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float v;
        public float value { get => v; set => v = Math.Clamp(value, minValue, maxValue); }
        public float normalizedValue => maxValue > minValue ? (v - minValue) / (maxValue - minValue) : 0;
    }
}
