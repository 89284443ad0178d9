// Stand-in for the Unity engine: only the members the game's scripts call, plus Engine, which the
// example's host part uses to load scenes from its layouts, run frames and reset state between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> layouts = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(double due, MonoBehaviour owner, Action action)> timers = new List<(double, MonoBehaviour, Action)>();
        internal static string scene = "", pending;
        static int frames;

        static double time => frames * Time.deltaTime;

        internal static void At(float delay, MonoBehaviour owner, Action action) => timers.Add((time + delay, owner, action));

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                At((routine.Current as WaitForSeconds)?.seconds ?? 0, owner, () => Step(owner, routine));
        }

        // Calls a message such as Start or OnMouseDown; what it throws is printed, as in the engine's console.
        public static void Send(MonoBehaviour b, string message)
        {
            if (b != null)
                Try(() => b.GetType().GetMethod(message, MonoBehaviour.flags)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        static void Try(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine(e); }
        }

        public static void Frame()
        {
            frames++;
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Each frame runs one FixedUpdate per script, unlike Unity, whose fixed steps follow
            // physics time rather than frames.
            live.ForEach(b => Send(b, "FixedUpdate"));
            live.ForEach(b => Send(b, "Update"));
            foreach (var t in timers.Where(t => t.due <= time + 1e-4).ToList())
            {
                timers.Remove(t);
                if (t.owner != null)
                    Try(t.action);
            }
            Load();
        }

        // Swaps in the scene that LoadScene asked for, keeping what DontDestroyOnLoad kept; true when one loaded.
        public static bool Load()
        {
            if (pending == null)
                return false;
            foreach (var g in objects.Where(g => !g.Root().keep).ToList())
                Object.Destroy(g);
            int kept = objects.Count;
            layouts[pending]();
            scene = pending;
            pending = null;
            // Awake goes to every new object, inactive ones too, unlike Unity, which waits until
            // an object is first active.
            foreach (var b in objects.Skip(kept).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
                Send(b, "Awake");
            return true;
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            timers.Clear();
            PlayerPrefs.prefs.Clear();
            frames = 0;
            scene = "";
            pending = null;
            Application.platform = RuntimePlatform.Android;
            Input.held = Input.up = false;
        }
    }

    public class Object
    {
        public string name;

        internal virtual bool dead => false;

        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var g = Clone((GameObject)original, null);
            g.transform.position = position;
            foreach (var b in g.Tree().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
                Engine.Send(b, "Awake");
            return g;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag };
            g.SetActive(original.activeSelf);
            foreach (var c in original.GetComponents<Component>().Skip(1))
            {
                // A shallow copy: reference fields still point at the original's objects, unlike
                // Unity, which remaps references inside the copied hierarchy.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = g;
                g.components.Add(copy);
            }
            g.transform.SetParent(parent);
            g.transform.localPosition = original.transform.localPosition;
            foreach (var child in original.transform.children)
                Clone(child.gameObject, g.transform);
            return g;
        }

        /// <summary>
        /// Destroys at once and accepts only a GameObject, unlike Unity, which waits for the
        /// frame's end and can also remove single components.
        /// </summary>
        public static void Destroy(Object o)
        {
            var g = (GameObject)o;
            foreach (var each in g.Tree())
            {
                each.destroyed = true;
                Engine.objects.Remove(each);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool keep, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal override bool dead => destroyed;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        // This object and all below it.
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool dead => gameObject.dead;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;

        MethodInfo Method(string name) => GetType().GetMethod(name, flags);

        public void StartCoroutine(string methodName, object value = null) =>
            Engine.Step(this, (IEnumerator)Method(methodName).Invoke(this, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null));

        public void Invoke(string methodName, float time) =>
            Engine.At(time, this, () => Method(methodName).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            // Offsets are only added together; the parent's rotation and scale, which Unity
            // applies, are not kept.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
        {
            var d = target - current;
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return length <= maxDistance ? target : current + d * (maxDistance / length);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s, unlike Unity, where it is each frame's measured length.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

        /// <summary>
        /// Values live only in memory and Engine.Reset clears them, unlike Unity, which saves them
        /// between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? (string)v : defaultValue;

        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum ScreenOrientation { Portrait, Landscape }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public enum RuntimePlatform { Android, WebGLPlayer, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    // The host sets the pointer: held down, released this frame, and where, in world units from the camera's centre.
    public static class Input
    {
        public static bool held, up;
        public static Vector3 mousePosition;

        /// <summary>
        /// The button index is ignored, unlike Unity, where each button is read on its own.
        /// </summary>
        public static bool GetMouseButton(int button) => held;

        public static bool GetMouseButtonUp(int button) => up;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Adds the point to the camera's position as world units, unlike Unity, which reads pixels
        /// and projects through the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) =>
            new Ray { origin = new Vector3(transform.position.x + point.x, transform.position.y + point.y, transform.position.z) };
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Only stores the value; no states or animation events follow, unlike Unity's Animator.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Component
    {
        public Bounds bounds;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
    }

    public class Button : Component
    {
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name)
        {
            if (Engine.layouts.ContainsKey(name))
                Engine.pending = name;
            else
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void Awake() => current = this;

        /// <summary>
        /// Always false, unlike Unity, where it is true while the pointer is over UI.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
    }
}
