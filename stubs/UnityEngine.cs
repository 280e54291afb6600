// Stand-in for the Unity engine, which can't run here: only the members src/ calls and the few that
// the console host in example/ needs to build scenes and run frames. No rendering, physics or Android player.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Clones a GameObject with its children and components into the scene.
        public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Pending Invoke calls, run by the host when the scaled time reaches them.
        public static readonly List<(MonoBehaviour target, string method, double time)> invokes = new();
        public static void print(object message) => Debug.Log(message);
        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.timeAsDouble + time));
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// A new GameObject here joins no scene list, unlike Unity, which places it in the active
        /// scene. Only Clone and the host's Obj add to SceneManager.objects.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here, while Unity would also run OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        internal GameObject Clone(Transform parent)
        {
            var c = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            c.transform.parent = parent;
            c.transform.localPosition = transform.localPosition;
            c.transform.rotation = transform.rotation;
            foreach (var p in components.Where(p => p is not Transform))
            {
                var q = p.Copy();
                q.gameObject = c;
                c.components.Add(q);
            }
            SceneManager.objects.Add(c);
            foreach (var child in transform.children) child.gameObject.Clone(c.transform);
            return c;
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        // A child's position follows its parent's.
        public Vector3 position
        {
            // Only offsets are summed here, while Unity also applies the parent's rotation and
            // scale.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(float x, float y, float z)
        {
            var e = rotation.eulerAngles;
            rotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            const float deg = 180 / MathF.PI;
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    // Held as Euler angles in degrees, each in [0, 360).
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        static float Wrap(float a) => (a % 360 + 360) % 360;
        public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(Wrap(x), Wrap(y), Wrap(z)) };
        public override string ToString() => eulerAngles.ToString();
    }

    public class Collider : Component { }
    public class Rigidbody : Component { public bool isKinematic; }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    // Values live for the whole run, across scene loads.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1, unscaledDeltaTime = 0.1f;
        public static double timeAsDouble;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static event Action quitting;
        public static int loadedLevel => Array.IndexOf(SceneManager.scenesInBuild, loadedLevelName);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManager.LoadScene(SceneManager.scenesInBuild[index]);
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void Quit() { Debug.Log("Application.Quit"); quitting?.Invoke(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    // Records each call with its arguments; a call that returns nothing also writes them on one line.
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new();
        public AndroidJavaObject(string className) => this.className = className;
        public override string ToString() => $"{className}[{string.Join("; ", calls)}]";

        public void Call(string methodName, params object[] args) =>
            Debug.Log(className + "." + Record(methodName, args));

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            // Returns default(T) without calling into Java, unlike Unity, which returns the Java
            // method's result.
            return default;
        }

        public T GetStatic<T>(string fieldName) =>
            (T)(typeof(T) == typeof(string) ? $"{className}.{fieldName}" : (object)new AndroidJavaObject($"{className}.{fieldName}"));

        string Record(string methodName, object[] args)
        {
            calls.Add($"{methodName}({string.Join(", ", args)})");
            return calls[^1];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string[] scenesInBuild = { };
        public static readonly List<GameObject> objects = new();
        // Carried out by the host at the end of the frame.
        public static string pending;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            pending = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { public float fillAmount = 1; }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
