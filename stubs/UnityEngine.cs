// A plain stand-in of the engine (namespace UnityEngine), not the engine itself: only the members
// that the game's scripts call, plus the few calls that host/ needs to build scenes and run frames
// (Engine, AddComponent, AudioClip's and Material's constructors, Transform.parent). What a player
// would see and hear is printed, one line each, with the time since the scene loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames in the engine's order, delivers messages by name and loads levels through the
    /// host's scene builder.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> sceneBuilder;
        internal static double time;
        internal static string pendingLevel;
        private static double sceneStart;
        private static bool building;
        private static readonly List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        public static void Print(string line)
        {
            if (!building)
                Console.WriteLine($"{time - sceneStart,7:F2} {line}");
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the named scene and starts
        /// its scripts.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects.Where(o => !o.kept))
                o.Destroyed();
            objects.RemoveAll(o => o.destroyed);
            sceneStart = time;
            Print($"level {name} loaded");
            building = true;
            sceneBuilder(name);
            building = false;
            Wake();
        }

        public static void Frame()
        {
            List<MonoBehaviour> scripts = Wake();
            foreach (MonoBehaviour s in scripts.Where(s => IsOn(s) && s.started))
                Send(s, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || time + 1e-6 >= r.resumeAt && !Step(r))
                    routines.Remove(r);
            }
            time += Time.deltaTime;
            objects.RemoveAll(o => o.destroyed);
            if (pendingLevel != null)
            {
                string name = pendingLevel;
                pendingLevel = null;
                Load(name);
            }
        }

        /// <summary>
        /// Awake and OnEnable for every script newly loaded or activated, then Start for those not
        /// yet started, so that all of a loaded scene's Awakes come before any Start.
        /// </summary>
        private static List<MonoBehaviour> Wake()
        {
            List<MonoBehaviour> scripts = objects.Where(o => !o.destroyed)
                .SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts)
            {
                bool active = s.gameObject.activeInHierarchy;
                if (active && !s.awoken)
                {
                    s.awoken = true;
                    Send(s, "Awake");
                }
                bool on = active && s.enabled && !s.destroyed;
                if (on && !s.wasOn)
                    Send(s, "OnEnable");
                s.wasOn = on;
            }
            foreach (MonoBehaviour s in scripts.Where(s => IsOn(s) && !s.started))
            {
                s.started = true;
                Send(s, "Start");
            }
            return scripts;
        }

        private static bool IsOn(MonoBehaviour s)
        {
            return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls a message by name, private ones too; a script that throws is printed as a line.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(c, message, e.InnerException);
            }
        }

        private static void Report(Component c, string where, Exception e)
        {
            Print($"{c.name}: {c.GetType().Name}.{where} threw {e.GetType().Name}: {e.Message}");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
        }

        /// <summary>
        /// Runs a coroutine to its next yield; false once it has ended.
        /// </summary>
        private static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Report(r.owner, "coroutine", e);
                return false;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = time + (wait != null ? wait.seconds : 1e-3);
            return true;
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static void Destroy(Object o)
        {
            // The object is marked destroyed at once and only a GameObject is accepted, while
            // Unity's Destroy also takes a component and destroys at the end of the current frame.
            GameObject go = (GameObject)o;
            go.Destroyed();
            Engine.Print($"{go.name}: destroyed");
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).kept = true;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;
        internal bool kept;
        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return GetComponent<Transform>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Print($"{name}: {(value ? "shown" : "hidden")}");
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Awake waits here for the engine's next Wake pass, unlike Unity, which calls Awake inside
        /// AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Calls the message on every script of this object.
        /// </summary>
        public void SendMessage(string message, params object[] args)
        {
            // A message that no script defines is passed over silently here, while Unity by
            // default logs an error when nothing receives it.
            foreach (MonoBehaviour s in GetComponents<MonoBehaviour>())
                Engine.Send(s, message, args);
        }

        internal void Destroyed()
        {
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                Engine.Print($"{name}: {GetType().Name} {(value ? "enabled" : "disabled")}");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool wasOn;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting parent here only ties activeInHierarchy to the parent. A child's position and
        /// rotation stay as set and don't follow the parent's, unlike Unity.
        /// </summary>
        public Transform parent;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// Local angles are the same as world angles here, whatever the parent, unlike Unity.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        /// <summary>
        /// Moves and turns in the object's own axes.
        /// </summary>
        public void Translate(Vector3 v)
        {
            position = position + rotation * v;
        }

        public void Rotate(Vector3 euler)
        {
            rotation = rotation * Quaternion.Euler(euler.x, euler.y, euler.z);
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The shipped file path + ".json" under Assets/Resources beside the program, or null.
        /// </summary>
        public static Object Load(string path)
        {
            // Only a .json file on disk is found here, read afresh on each call, while Unity loads
            // any asset type from the built Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The fixed frame step, in scene time.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        /// <summary>
        /// Axes and buttons as the host holds them; a button is held while its value is not 0.
        /// </summary>
        public static readonly Dictionary<string, float> held = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            // An axis that was never set gives 0 here, unlike Unity, which throws when the axis is
            // not set up in its input manager.
            return held.TryGetValue(name, out value) ? value : 0;
        }

        public static bool GetButton(string name)
        {
            return GetAxis(name) != 0;
        }
    }

    public static class Screen
    {
        public static bool lockCursor;
        public static bool showCursor = true;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // max is never returned here, as NextDouble stays below 1, while Unity's float Range
            // can return max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2})";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Equality is exact here, while Unity's == treats vectors within a tiny distance of each
        /// other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>
        /// Turns z degrees about z, then x about x, then y about y, as the engine does.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        }

        private static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sinX = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
                return new Vector3(Degrees(Math.Asin(sinX)),
                    Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        private static float Degrees(double radians)
        {
            double d = Math.Round(radians * 180 / Math.PI, 3);
            return (float)((d % 360 + 360) % 360);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }

        public override string ToString()
        {
            return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// Plays while its clip's length has not run out, or for as long as it loops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private float level = 1;
        private bool playing;
        private double startedAt;

        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }
        public bool isPlaying { get { return playing && clip != null && (loop || Engine.time - startedAt < clip.length); } }

        public void Play()
        {
            playing = true;
            startedAt = Engine.time;
            Engine.Print($"{name}: plays {(clip != null ? clip.name : "nothing")}");
        }

        public void Stop()
        {
            if (isPlaying)
                Engine.Print($"{name}: stops {clip.name}");
            playing = false;
        }
    }

    public class Animation : Behaviour
    {
        public void Play()
        {
            Engine.Print($"{name}: animation played");
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string key, bool value)
        {
            if (GetBool(key) == value)
                return;
            bools[key] = value;
            Engine.Print($"{name}: {key} = {(value ? "true" : "false")}");
        }

        public bool GetBool(string key)
        {
            bool value;
            return bools.TryGetValue(key, out value) && value;
        }
    }

    public class Light : Behaviour
    {
        private float level = 1;

        public float intensity { get { return level; } set { level = Mathf.Clamp(value, 0, 8); } }
    }

    public class Camera : Behaviour
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Prints its text when it is cleared or replaced by text that does not continue it.
    /// </summary>
    public class GUIText : Behaviour
    {
        private string shown = string.Empty;

        public string text
        {
            get { return shown; }
            set
            {
                if (!string.IsNullOrWhiteSpace(shown) && !value.StartsWith(shown, StringComparison.Ordinal))
                    Engine.Print($"{name}: \"{shown}\"");
                shown = value;
            }
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Collider : Behaviour
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The attribute adds nothing in this stub, while Unity adds the required component when
        /// the script is added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
