// Stand-in for the Unity engine (UnityEngine): objects, components, the life cycle of scripts, the
// frame, time, input, saved preferences, sound and screen as plain state. Only the members that the
// game's scripts, the example host and the tests call. Engine is the host's side: it holds the
// world and runs frames, as the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Escape, Delete }
    public enum Space { World, Self }
    public enum TextAnchor { UpperLeft }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>The host's side of the engine: the world, the build list of scenes and the frame.</summary>
    public static class Engine
    {
        /// <summary>The build list: each scene's name and the code that builds its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        /// <summary>Exceptions thrown by scripts since the last Reset.</summary>
        public static int Errors;
        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool Quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool building;
        internal static int activeScene = -1, pendingScene = -1;
        static float clock;

        /// <summary>Every object not destroyed, in the order it was made.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(o => !o.destroyed);

        /// <summary>A new start of the program: an empty world, and preferences read from their file.</summary>
        public static void Reset()
        {
            objects.Clear(); invokes.Clear(); keys.Clear(); Scenes.Clear(); GUI.Labels.Clear();
            activeScene = pendingScene = -1;
            clock = 0; Errors = 0; Quit = false;
            Time.timeScale = 1; AudioListener.volume = 1; QualitySettings.SetQualityLevel(0, true);
            PlayerPrefs.Load();
        }

        /// <summary>The key is pressed and released in the next frame.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>One frame: a pending scene load, due Starts, Update, due Invoke calls, LateUpdate, OnGUI, then destroyed objects leave.</summary>
        public static void Frame()
        {
            if (pendingScene >= 0) Load();
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            clock += Time.deltaTime;
            foreach (var s in Scripts(false)) { s.started = true; Call(s, "Start"); }
            foreach (var s in Scripts(true)) Call(s, "Update");
            foreach (var due in invokes.Where(i => i.due <= clock).ToList())
            {
                invokes.Remove(due);
                if (!due.target.gameObject.destroyed) Call(due.target, due.method);
            }
            foreach (var s in Scripts(true)) Call(s, "LateUpdate");
            GUI.Labels.Clear();
            foreach (var s in Scripts(true)) Call(s, "OnGUI");
            RemoveDestroyed();
            keys.Clear();
        }

        static void RemoveDestroyed()
        {
            foreach (var o in objects.Where(o => o.destroyed)) o.transform.SetParent(null);
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>The awake scripts of active objects that have (or have not yet) started, in the order they were made.</summary>
        static List<MonoBehaviour> Scripts(bool started) => objects.Where(o => !o.destroyed && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken && s.started == started).ToList();

        static void Load()
        {
            activeScene = pendingScene;
            pendingScene = -1;
            foreach (var o in objects.Where(o => !o.Kept)) o.destroyed = true;
            RemoveDestroyed();
            building = true;
            try { Scenes[activeScene].build(); }
            finally { building = false; }
            foreach (var o in objects.Where(o => o.transform.parent == null).ToList())
                if (o.activeSelf && !o.destroyed) Wake(o, false);
        }

        /// <summary>Awake then OnEnable for each script not yet awake on the object and the active ones under it; with enable, OnEnable for the awake ones too.</summary>
        internal static void Wake(GameObject o, bool enable)
        {
            foreach (var s in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (o.destroyed) return;
                if (!s.awoken)
                {
                    s.awoken = true;
                    Call(s, "Awake");
                    if (o.destroyed) return;
                }
                else if (!enable) continue;
                Call(s, "OnEnable");
            }
            foreach (Transform child in o.transform)
                if (child.gameObject.activeSelf) Wake(child.gameObject, enable);
        }

        /// <summary>Calls a script's method by name, private ones too; what it throws is logged and counted, as Unity's console does.</summary>
        public static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(script, args); }
            catch (TargetInvocationException e)
            {
                Errors++;
                var inner = e.InnerException;
                Console.WriteLine($"{inner.GetType().Name}: {inner.Message}\n{inner.StackTrace}");
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay) => invokes.Add((target, method, clock + delay));
    }

    public class Object
    {
        public static void Destroy(Object obj) => ((GameObject)obj).Destroy();

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        /// <summary>Components of active objects only.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Live.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool Kept => kept || (transform.parent != null && transform.parent.gameObject.Kept);

        /// <summary>An object that becomes active in the scene wakes its scripts, and OnEnable runs.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && !Engine.building && !destroyed && activeInHierarchy) Engine.Wake(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour && !Engine.building && activeInHierarchy) Engine.Wake(this, false);
            return c;
        }

        /// <summary>The first component of that type, a subclass counting.</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Calls the named method, private ones too, on each script of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var s in components.OfType<MonoBehaviour>().ToList()) Engine.Call(s, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal void Destroy()
        {
            destroyed = true;
            foreach (Transform child in transform) child.gameObject.Destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x, y, z);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(xAngle, yAngle, zAngle) : Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;

        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Calls the named method after delay seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component { }

    public class Renderer : Component
    {
        Material own;
        /// <summary>This renderer's own material, made the first time it is asked for.</summary>
        public Material material => own ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Material
    {
        readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetColor(string name, Color value) => values[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => values[name] = value;

        public override string ToString() => "Material(" + string.Join(", ", values.Select(v => v.Key + " " + v.Value)) + ")";
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's time, scaled; a frame lasts 1/60 s.</summary>
        public static float deltaTime;
        public static float unscaledDeltaTime => 1 / 60f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() => Engine.Quit = true;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels drawn in the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) => Labels.Add(text);
    }

    /// <summary>Int and float values kept in PlayerPrefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static void Load()
        {
            values.Clear();
            if (!System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
                var part = line.Split('\t');
                values[part[0]] = part[1] == "int" ? (object)int.Parse(part[2], CultureInfo.InvariantCulture) : float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        public static void Save() => System.IO.File.WriteAllLines(File, values.Select(v =>
            v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
    }
}
