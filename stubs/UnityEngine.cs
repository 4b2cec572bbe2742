// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement),
// which is not on these machines and is not rebuilt: only the members that the game's scripts and the example call,
// and Host, the plain frame loop that the example and the tests drive where Unity's player would run the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// In this stub the object, its components and its children are flagged at once, so they
        /// test false right away; Unity destroys them only after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (var component in gameObject.components) component.destroyed = true;
                foreach (var child in gameObject.transform.children) Destroy(child.gameObject);
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).Root.kept = true;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            int first = Host.objects.Count;
            var copy = Copy(original);
            copy.transform.parent = parent;
            Host.Awake(Host.objects.Skip(first).ToList());
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components.Where(c => !(c is Transform))) copy.components.Add(component.CopyTo(copy));
            foreach (var child in original.transform.children) Copy(child.gameObject).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// In this stub both finds include components on inactive objects, whereas Unity's
        /// FindObjectOfType and FindObjectsOfType skip them.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => Host.Live().OfType<T>().FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) => Host.Live().Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool asset, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool InScene => !destroyed && !Root.asset;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // In this stub no Awake is called here, unlike Unity at runtime; scripts get Awake
            // only through Host.Awake after a scene build or an Instantiate.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // The copy is shallow, so a field that refers to another part of the prefab, or holds
            // a list, stays shared with the original; Unity remaps references inside the hierarchy
            // to the clone and copies serialized lists.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Repeating { owner = this, method = Host.Method(GetType(), methodName), due = Host.time + time, rate = repeatRate });

        /// <summary>
        /// Returns nothing, unlike Unity's Coroutine. The routine keeps stepping while its
        /// GameObject is inactive, whereas Unity stops it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            var euler = rotation.eulerAngles;
            // In this stub each Euler angle is added separately and wrapped into 0 to 360, for
            // example 350 + 20 gives 10. Unity composes a rotation instead, which differs when
            // several axes turn.
            rotation.eulerAngles = new Vector3(Angle(euler.x + xAngle), Angle(euler.y + yAngle), Angle(euler.z + zAngle));
        }

        static float Angle(float degrees) => (degrees % 360f + 360f) % 360f;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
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

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float a;
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Mathf
    {
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Abs(float f) => Math.Abs(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s for every frame, so 50 frames make one second; Unity measures the real
        /// frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { RightArrow, Escape, AndroidBack }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] current = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => current.Length;
        public static Touch[] touches => current;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Both values are fixed, whatever the machine.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version => "1.0";

        /// <summary>
        /// Does not end the process: Host.Frame finishes that frame, calls OnApplicationQuit,
        /// writes PlayerPrefs and then reports stopped.
        /// </summary>
        public static void Quit() => Host.quitRequested = true;

        /// <summary>
        /// Prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        /// <summary>
        /// Both write to standard error, so the warning level is lost.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    // Typed as in Unity: a key holds an int, a float or a string; a Get of a missing key, or of another type, gives the default.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var value) && value is float number ? number : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        // The file: one key a line, "key<TAB>int|float|string<TAB>value".
        internal static void Load(string file)
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(line => line.Split('\t', 3)).Where(parts => parts.Length == 3))
            {
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
            }
        }

        internal static void Write(string file)
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }
    }

    // The host's part, which Unity's player plays: it loads scene 0 and runs its frames. The example and the tests drive it.
    public static class Host
    {
        internal class Repeating
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
            public float rate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resume;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Repeating> invokes = new List<Repeating>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double time;
        internal static bool quitRequested;
        internal static int sceneToLoad = -1;
        static Action buildScene;
        static string prefsFile;

        public static bool stopped { get; private set; }

        // Starts afresh: PlayerPrefs from the file (none: memory only), then the scene that buildScene makes, awake.
        public static void Start(Action buildScene, string prefsFile)
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            time = 0;
            quitRequested = stopped = false;
            Host.buildScene = buildScene;
            Host.prefsFile = prefsFile;
            PlayerPrefs.Load(prefsFile);
            LoadScene();
        }

        // A prefab: an asset that is not in the scene; only its copies from Instantiate are.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static void Press(KeyCode key) => Input.keysDown.Add(key);

        public static void TouchScreen(TouchPhase phase, Vector2 position) => Input.current = new[] { new Touch { phase = phase, position = position } };

        public static void Frame()
        {
            if (sceneToLoad >= 0) LoadScene();
            time += Time.deltaTime;
            foreach (var script in Scripts().Where(script => !script.started))
            {
                script.started = true;
                if (script) Call(script, "Start");
            }
            foreach (var script in Scripts()) if (script) Call(script, "Update");
            foreach (var invoke in invokes.ToList().Where(invoke => invoke.owner && time + 1e-6 >= invoke.due))
            {
                invoke.due += invoke.rate;
                invoke.method.Invoke(invoke.owner, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            foreach (var routine in routines.ToList().Where(routine => routine.owner && time + 1e-6 >= routine.resume)) Step(routine);
            invokes.RemoveAll(invoke => !invoke.owner);
            routines.RemoveAll(routine => routine.done || !routine.owner);
            objects.RemoveAll(o => o.destroyed);
            Input.keysDown.Clear();
            Input.current = new Touch[0];
            if (!quitRequested) return;
            foreach (var script in Scripts()) Call(script, "OnApplicationQuit");
            PlayerPrefs.Write(prefsFile);
            stopped = true;
        }

        internal static IEnumerable<Component> Live() => objects.Where(o => o.InScene).SelectMany(o => o.components).ToList();

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.InScene && o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        // Every object not kept by DontDestroyOnLoad goes; the scene is built afresh; its scripts get Awake, all of them.
        static void LoadScene()
        {
            sceneToLoad = -1;
            foreach (var o in objects.Where(o => !o.Root.kept)) Object.Destroy(o);
            objects.RemoveAll(o => o.destroyed);
            int first = objects.Count;
            buildScene();
            Awake(objects.Skip(first).ToList());
        }

        internal static void Awake(List<GameObject> created)
        {
            // In this stub Awake goes to every script on an in-scene object, active or not; Unity
            // calls Awake only once the GameObject is active.
            foreach (var script in created.Where(o => o.InScene).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            Step(routine);
            if (!routine.done) routines.Add(routine);
        }

        static void Step(Routine routine)
        {
            routine.done = !routine.steps.MoveNext();
            routine.resume = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        internal static MethodInfo Method(Type type, string name) =>
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);

        static void Call(MonoBehaviour script, string name) => Method(script.GetType(), name)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color { a = 1f };
        public float fillAmount;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var listener in listeners.ToList()) listener();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Before the next frame, the host builds the scene afresh (this project has scene 0 only).
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;
    }
}
