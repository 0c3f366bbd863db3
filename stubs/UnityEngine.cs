// Plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement):
// only the members the game's scripts call, and the frame loop the engine runs for a host that
// builds scenes in code. Nothing is drawn and no sound is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Zero comes back here only when the magnitude is exactly 0; Unity also gives zero for
        /// magnitudes below a small epsilon.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>
    /// Objects do not rotate here; a rotation is taken and ignored.
    /// </summary>
    public struct Quaternion
    {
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
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Reads "#RRGGBB".
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            // Only the six-digit form parses here; Unity also accepts #RGB, #RGBA, #RRGGBBAA and
            // some colour names such as red.
            if (htmlString.Length != 7 || htmlString[0] != '#'
                || !int.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, null, out int rgb))
            {
                return false;
            }

            color = new Color((rgb >> 16 & 255) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f, 1);
            return true;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned here, while Unity's
        /// float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode
    {
        P,
        S
    }

    /// <summary>
    /// The host presses a button or key for the next frame only.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void PressMouseButton(int button) => buttonsDown.Add(button);
        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    /// <summary>
    /// Player preferences, kept in a file in the working folder as on a device.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;

        /// <summary>
        /// Every SetInt rewrites the file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            File.WriteAllLines(path, Prefs.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Only this conversion treats a destroyed object as missing; == and != are not overloaded
        /// here, so a destroyed object compared with null gives false, whereas Unity's overloaded
        /// == reports it null.
        /// </summary>
        public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

        /// <summary>
        /// Copies the object with its components and their field values into the loaded scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.components.Clear();
            foreach (Component component in original.components)
            {
                // Components are copied memberwise, so a field that refers to the original or to
                // another object keeps that reference, and children are not copied; Unity copies
                // the whole hierarchy and points references within it at the copies. The started
                // flag is copied too, so a copy of a started script gets no Start.
                Component copy = component.Clone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }

            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Instantiate(original);
            clone.transform.position = position;
            return clone;
        }

        /// <summary>
        /// Takes the object out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.Active().SelectMany(obj => obj.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        /// <summary>
        /// A new object stands in the loaded scene; Engine.Prefab takes it out.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is ever sent; Unity runs Awake and OnEnable inside AddComponent
            // and Instantiate, while here a script's first call is Start at the end of a frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(obj => obj.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(obj => obj.tag == tag).ToArray();

        /// <summary>
        /// Calls a message method such as Update on every script of an active object, private ones too.
        /// </summary>
        internal void Send(string methodName, params object[] args)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy)
                {
                    script.Send(methodName, args);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>
    /// Positions are world positions; the parent only groups children.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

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
        internal IEnumerable<Transform> Children => children.ToList();

        internal override Component Clone()
        {
            Transform copy = (Transform)base.Clone();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.waits.Add(new Engine.Wait { owner = this, method = methodName, time = time });

        /// <summary>
        /// Runs the routine at once up to its first yield, then once a frame or after its WaitForSeconds.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Wait { owner = this, routine = routine });

        public void StopAllCoroutines() => Engine.waits.RemoveAll(wait => wait.owner == this && wait.routine != null);

        internal void Send(string methodName, object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));

        /// <summary>
        /// Orthographic: the view is orthographicSize * 2 high and as wide as the screen's aspect makes it.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = orthographicSize * 2;
            float width = height * Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - 0.5f) * width, eye.y + (position.y - 0.5f) * height, eye.z + position.z);
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        private Material instance;
        public Material material => instance ??= new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Vector2 size;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        private bool paused;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool mute;

        /// <summary>
        /// isPlaying stays true until Stop or Pause, since clips have no length here; in Unity it
        /// turns false when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No gravity or drag acts here: velocity changes only when a script sets it or a box
        /// reflects it, while Unity's Rigidbody falls under gravity unless useGravity is false.
        /// </summary>
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    /// <summary>
    /// Colliders are boxes of the object's scale in the x-y plane; a sphere's diameter is its scale.
    /// </summary>
    public class Collider : Component
    {
        internal Vector3 Half => transform.localScale * 0.5f;

        internal virtual bool Touches(BoxCollider box)
        {
            Vector3 d = transform.position - box.transform.position;
            return Math.Abs(d.x) < Half.x + box.Half.x && Math.Abs(d.y) < Half.y + box.Half.y;
        }
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// Turns back the part of the velocity that goes into the face of this box the other collider is least deep through.
        /// </summary>
        internal Vector3 Reflect(Collider other, Vector3 velocity)
        {
            Vector3 d = other.transform.position - transform.position;
            if (Half.x + other.Half.x - Math.Abs(d.x) < Half.y + other.Half.y - Math.Abs(d.y))
            {
                velocity.x = velocity.x * d.x < 0 ? -velocity.x : velocity.x;
            }
            else
            {
                velocity.y = velocity.y * d.y < 0 ? -velocity.y : velocity.y;
            }

            return velocity;
        }
    }

    public class SphereCollider : Collider
    {
        internal override bool Touches(BoxCollider box)
        {
            Vector3 centre = transform.position;
            Vector3 boxCentre = box.transform.position;
            float dx = centre.x - Mathf.Clamp(centre.x, boxCentre.x - box.Half.x, boxCentre.x + box.Half.x);
            float dy = centre.y - Mathf.Clamp(centre.y, boxCentre.y - box.Half.y, boxCentre.y + box.Half.y);
            return dx * dx + dy * dy < Half.x * Half.x;
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) =>
            Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(box =>
                Math.Abs(point.x - box.transform.position.x) < box.transform.localScale.x / 2
                && Math.Abs(point.y - box.transform.position.y) < box.transform.localScale.y / 2);
    }

    /// <summary>
    /// The engine's frame loop, run by the host: one call of Frame is one frame of 1/60 s: physics,
    /// Update, coroutines and Invoke, destroys, a scene load asked for, then Start for new scripts.
    /// </summary>
    public static class Engine
    {
        internal class Wait
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float time;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Wait> waits = new List<Wait>();
        private static HashSet<(Collider, BoxCollider)> contacts = new HashSet<(Collider, BoxCollider)>();

        internal static List<GameObject> Active() => scene.Where(obj => obj.activeInHierarchy).ToList();

        private static List<MonoBehaviour> Scripts() => Active().SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>
        /// Takes an object out of the scene, as a prefab that scripts copy with Instantiate.
        /// </summary>
        public static void Prefab(GameObject obj) => scene.Remove(obj);

        public static void Frame()
        {
            // Every frame is 1/60 s of game time however long it takes; Unity measures real time
            // and runs physics at its own fixed step, not once per frame.
            Time.deltaTime = Time.timeScale / 60;

            Physics();

            foreach (MonoBehaviour script in Scripts().Where(script => script.started && script.gameObject.activeInHierarchy))
            {
                script.Send("Update", null);
            }

            foreach (Wait wait in waits.ToList())
            {
                wait.time -= Time.deltaTime;
                if (!wait.owner)
                {
                    waits.Remove(wait);
                }
                else if (wait.time <= 0)
                {
                    waits.Remove(wait);
                    if (wait.routine != null)
                    {
                        Resume(wait);
                    }
                    else
                    {
                        wait.owner.Send(wait.method, null);
                    }
                }
            }

            foreach (GameObject obj in destroying.ToList())
            {
                Remove(obj);
            }
            destroying.Clear();
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
            SceneManager.LoadPending();

            // Start runs for new scripts at the end of the frame, before their first Update.
            List<MonoBehaviour> starting;
            while ((starting = Scripts().Where(script => !script.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour script in starting.Where(script => script.gameObject.activeInHierarchy))
                {
                    script.started = true;
                    script.Send("Start", null);
                }
            }
        }

        /// <summary>
        /// The engine's quit: OnApplicationQuit on every active script.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject obj in Active())
            {
                obj.Send("OnApplicationQuit");
            }
        }

        internal static void Resume(Wait wait)
        {
            if (wait.routine.MoveNext())
            {
                // A yielded IEnumerator here only waits one frame, where Unity runs it as a nested
                // coroutine; the frame loop drops a wait only when its owner is destroyed, so
                // coroutines go on while the object is inactive, which Unity stops.
                wait.time = wait.routine.Current is WaitForSeconds delay ? delay.seconds : 0;
                waits.Add(wait);
            }
        }

        /// <summary>
        /// Moves each body that is not kinematic by its velocity, then reflects it off each box it
        /// has newly touched and calls OnCollisionEnter on both objects.
        /// </summary>
        private static void Physics()
        {
            List<GameObject> active = Active();
            List<BoxCollider> boxes = active.SelectMany(obj => obj.components.OfType<BoxCollider>()).ToList();
            HashSet<(Collider, BoxCollider)> touching = new HashSet<(Collider, BoxCollider)>();
            foreach (Rigidbody body in active.SelectMany(obj => obj.components.OfType<Rigidbody>()).Where(body => !body.isKinematic).ToList())
            {
                body.transform.position += body.velocity * Time.deltaTime;
                Collider collider = body.GetComponent<Collider>();
                foreach (BoxCollider box in boxes.Where(box => collider != null && box.gameObject != body.gameObject && collider.Touches(box)))
                {
                    touching.Add((collider, box));
                    if (!contacts.Contains((collider, box)))
                    {
                        // The turned-back velocity keeps its full speed; in Unity the default
                        // physics material has no bounce.
                        body.velocity = box.Reflect(collider, body.velocity);
                        body.gameObject.Send("OnCollisionEnter", new Collision(box.gameObject));
                        box.gameObject.Send("OnCollisionEnter", new Collision(body.gameObject));
                    }
                }
            }
            contacts = touching;
        }

        private static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            scene.Remove(obj);
            obj.transform.parent = null;
            foreach (Transform child in obj.transform.Children)
            {
                Remove(child.gameObject);
            }
        }

        internal static void Unload()
        {
            foreach (GameObject obj in scene.ToList())
            {
                Remove(obj);
            }
            destroying.Clear();
            waits.Clear();
            contacts.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Scenes are built by builders that the host registers by name; a load asked for during a
    /// frame happens at its end.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string loaded;
        private static string next;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = loaded };
        public static void LoadScene(string sceneName) => next = sceneName;
        /// <summary>
        /// LoadSceneAsync returns nothing here and loads at the same point as LoadScene; Unity
        /// returns an AsyncOperation and finishes the load over later frames.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => next = sceneName;

        internal static void LoadPending()
        {
            if (next == null)
            {
                return;
            }

            Engine.Unload();
            loaded = next;
            next = null;
            builders[loaded]();
        }
    }
}
