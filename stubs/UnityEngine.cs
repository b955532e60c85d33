/*
 * Stand-in for Unity's UnityEngine, not the engine: only the members that the scripts in src/ and
 * the example host call, run headless on .NET. No renderer and no real sound. It still does what
 * the scripts rely on: objects in the loaded scene, prefabs kept out of it, Start before Update,
 * a box physics step, Invoke on scaled time, deferred Destroy, and PlayerPrefs kept in a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Destroyed objects and null count as false, as in Unity.</summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>Copies the object with its components and their field values into the scene.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.active = original.active;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
                copy.components.Add(component.CloneFor(copy));
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            if (obj) EngineLoop.toDestroy.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.Live.SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene; prefabs are not in it, and destroyed ones leave it.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>Set once the frame has run its components' Start, so physics leaves it alone before.</summary>
        internal bool awake;

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) scene.Add(this);
        }

        /// <summary>An object kept outside the scene, as a prefab asset is: not found and not updated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public void SetActive(bool value) => active = value;

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal static IEnumerable<GameObject> Live => scene.Where(g => g.active);

        public static GameObject Find(string name) => Live.FirstOrDefault(g => g.name == name);

        public static GameObject FindWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();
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

        public int childCount => children.Count;

        internal Vector3 Min => position - localScale * 0.5f;
        internal Vector3 Max => position + localScale * 0.5f;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method after the delay, on scaled time.</summary>
        public void Invoke(string methodName, float time) =>
            EngineLoop.invokes.Add((this, methodName, EngineLoop.time + time));

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.started = false;
            return copy;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>The collider boxes this body overlapped after its last physics step.</summary>
        internal HashSet<GameObject> touching;
    }

    /// <summary>A box collider the size of the object's localScale.</summary>
    public class BoxCollider : Component { }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D { }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        internal Collision(GameObject other) => gameObject = other;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));

        public Vector3 ViewportToWorldPoint(Vector3 point) =>
            new Vector3(transform.position.x + (point.x * 2 - 1) * HalfWidth,
                transform.position.y + (point.y * 2 - 1) * orthographicSize, point.z);
    }

    public static class Screen
    {
        public static int width { get; } = 600;
        public static int height { get; } = 1000;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c =>
                c.transform.Min.x <= point.x && point.x <= c.transform.Max.x
                && c.transform.Min.y <= point.y && point.y <= c.transform.Max.y);
    }

    public enum KeyCode { P, S }

    public static class Input
    {
        static bool mouseDown;
        static KeyCode? keyDown;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>A mouse press at a screen point, for the next frame alone.</summary>
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            mouseDown = true;
        }

        /// <summary>A key press, for the next frame alone.</summary>
        public static void Press(KeyCode key) => keyDown = key;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        internal static void Clear()
        {
            mouseDown = false;
            keyDown = null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    /// <summary>Kept in a file, one "key=value" a line; PLAYERPREFS_FILE points it at another.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        /// <summary>The names of the clips played, for the host to show.</summary>
        public static readonly List<string> played = new List<string>();

        public float volume = 1f;
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) played.Add(clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);

        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    /// <summary>The engine's frame, which the host runs: Start, Update, physics, Invoke, Destroy, scene load.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string sceneToLoad;
        /// <summary>Scaled seconds since the run began, as Invoke counts them.</summary>
        internal static float time;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame, as long as Application.targetFrameRate gives it (60 fps when unset).</summary>
        public static float Step()
        {
            float delta = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            // Start of every new component, also of those that another Start creates.
            List<MonoBehaviour> fresh;
            while ((fresh = Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            GameObject.scene.ForEach(g => g.awake |= g.active);
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started))
                Call(behaviour, "Update");

            float scaled = delta * Time.timeScale;
            PhysicsStep(scaled);
            time += scaled;
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.target.gameObject.destroyed) Call(invoke.target, invoke.method);
            }

            foreach (GameObject obj in toDestroy) Remove(obj);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                GameObject.scene.ToList().ForEach(Remove);
                invokes.Clear();
                string name = sceneToLoad;
                sceneToLoad = null;
                SceneManagement.SceneManager.Build(name);
            }
            Input.Clear();
            return delta;
        }

        /// <summary>Runs frames for the given real seconds.</summary>
        public static void Run(float seconds)
        {
            for (float elapsed = 0; elapsed < seconds;) elapsed += Step();
        }

        /// <summary>Sends OnApplicationQuit, as Unity does on exit.</summary>
        public static void Quit() => Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), b => Call(b, "OnApplicationQuit"));

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            obj.transform.parent = null;
            GameObject.scene.Remove(obj);
        }

        /// <summary>Calls a method by name, private ones too, as Unity sends its messages.</summary>
        static void Call(MonoBehaviour target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
                methods[key] = info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(target, args);
        }

        static void Send(GameObject target, string method, object arg)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, method, arg);
        }

        /// <summary>
        /// Moves each body by its velocity; a collider box it starts to overlap reflects the velocity
        /// on the axis of the smaller overlap and sends OnCollisionEnter to both objects.
        /// </summary>
        static void PhysicsStep(float delta)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                GameObject self = body.gameObject;
                if (!self.awake) continue;
                body.touching ??= Overlapping(self);
                self.transform.position += body.velocity * delta;
                HashSet<GameObject> now = Overlapping(self);
                foreach (GameObject other in now.Where(o => !body.touching.Contains(o)))
                {
                    Vector3 a = self.transform.position, b = other.transform.position;
                    float overlapX = Math.Min(self.transform.Max.x, other.transform.Max.x) - Math.Max(self.transform.Min.x, other.transform.Min.x);
                    float overlapY = Math.Min(self.transform.Max.y, other.transform.Max.y) - Math.Max(self.transform.Min.y, other.transform.Min.y);
                    Vector3 v = body.velocity;
                    if (overlapX < overlapY) v.x = Math.Abs(v.x) * (a.x < b.x ? -1 : 1);
                    else v.y = Math.Abs(v.y) * (a.y < b.y ? -1 : 1);
                    body.velocity = v;
                    Send(self, "OnCollisionEnter", new Collision(other));
                    Send(other, "OnCollisionEnter", new Collision(self));
                }
                body.touching = now;
            }
        }

        static HashSet<GameObject> Overlapping(GameObject self) =>
            Object.FindObjectsOfType<BoxCollider>().Select(c => c.gameObject).Where(o => o != self
                && self.transform.Min.x < o.transform.Max.x && o.transform.Min.x < self.transform.Max.x
                && self.transform.Min.y < o.transform.Max.y && o.transform.Min.y < self.transform.Max.y).ToHashSet();
    }
}
