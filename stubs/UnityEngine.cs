// Stand-in for Unity's UnityEngine, not the engine: only the members that the scripts, the example
// and the tests call, each doing its work plainly. Player.cs runs the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(Dot(this, this));
        /// <summary>
        /// A zero vector gives NaN components here, while Unity's normalized gives the zero vector
        /// for a very short vector.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, so log lines stay out of the standard output that the tests
        /// read, whereas Unity writes to its player log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);

        // Lines are drawn in the editor's Scene view only, never in the player.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }

    public static class Time
    {
        /// <summary>
        /// Advances only when Player.Frame adds a fixed step, not with real time as in Unity.
        /// </summary>
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Application
    {
        static int frameRate = -1;

        /// <summary>
        /// Only stores the value and prints it. No frame is paced here, but the value sets the time
        /// step of each frame.
        /// </summary>
        public static int targetFrameRate { get => frameRate; set { frameRate = value; Player.Say("frame rate " + value); } }
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "persistent");

        // The scene is built at the start of the next frame.
        public static void LoadLevelAsync(int index) => Player.pending = index;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the life of the process, whereas Unity saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => prefs.GetValueOrDefault(key, defaultValue);
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public class TextAsset
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/path.txt beside the program.
        public static object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored, and the result is always a TextAsset or null.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public class WWW : IDisposable
    {
        public readonly AssetBundle assetBundle;

        // Ready at once: a file:// address names a zip that stands for the bundle.
        public WWW(string url) { assetBundle = new AssetBundle { path = new Uri(url).LocalPath }; }

        // No request is held open here: the zip is opened only while an asset loads.
        public void Dispose() { }
    }

    public class AssetBundle
    {
        internal string path;

        // The clip stored as name.wav, its length from the WAV header; null when absent.
        public object LoadAsset(string name)
        {
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                ZipArchiveEntry entry = zip.GetEntry(name + ".wav");
                if (entry == null)
                {
                    return null;
                }
                byte[] header = new byte[44];
                using (Stream wav = entry.Open())
                {
                    wav.ReadExactly(header);
                }
                int channels = BitConverter.ToInt16(header, 22), bytesPerSample = BitConverter.ToInt16(header, 34) / 8;
                return AudioClip.Create(name, BitConverter.ToInt32(header, 40) / (channels * bytesPerSample), channels, BitConverter.ToInt32(header, 24), false);
            }
        }

        /// <summary>
        /// Does nothing here, whereas Unity frees the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool down, up, touch;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// At most one touch, and GetTouch ignores the index and always gives the Began phase.
        /// </summary>
        public static int touchCount => touch ? 1 : 0;

        /// <summary>
        /// The button number is ignored, so any button reads as the one pressed.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool self = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (value != self)
            {
                self = value;
                Player.Say(name + (value ? " shown" : " hidden"));
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Finds inactive objects too, so that the example can name any object of the scene.
        public static GameObject Find(string name) => Player.objects.Find(o => o.name == name);

        public override string ToString() => $"{name} {(self ? "shown" : "hidden")}: {string.Join("; ", components)}";
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent;

        /// <summary>
        /// Only the forward direction turns, with no rotation or up vector as in Unity.
        /// </summary>
        public void LookAt(Transform target) => forward = (target.position - position).normalized;
        public override string ToString() => $"at {position} facing {forward}";
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public void StartCoroutine(string methodName) => StartCoroutine((System.Collections.IEnumerator)Player.Method(this, methodName).Invoke(this, null));
        public void StartCoroutine(System.Collections.IEnumerator routine) => Player.Step(routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public override string ToString() => GetType().Name + (enabled ? " on" : " off");
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        // The nearest enabled box (position ± size/2, no rotation) on an active object.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (BoxCollider box in Player.Active<BoxCollider>().Where(b => b.enabled))
            {
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float low = box.transform.position[i] - box.size[i] / 2, high = low + box.size[i];
                    if (direction[i] == 0)
                    {
                        far = origin[i] < low || origin[i] > high ? -1 : far;
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * near };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Component
    {
        // The screen is 800 x 600 pixels, 100 to a unit, its centre on the camera's axis.
        Vector3 right => Vector3.Cross(new Vector3(0, 1, 0), transform.forward).normalized;
        Vector3 up => Vector3.Cross(transform.forward, right);

        public static Camera main => Player.Active<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + right * ((position.x - 400) / 100) + up * ((position.y - 300) / 100), transform.forward);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(400 + Vector3.Dot(offset, right) * 100, 300 + Vector3.Dot(offset, up) * 100, Vector3.Dot(offset, transform.forward));
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        // A trigger reads as a set bool; nothing here consumes it.
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Player.Say($"{gameObject.name} trigger {name}");
        }

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public bool GetBool(string name) => (bool)parameters.GetValueOrDefault(name, false);
        public float GetFloat(string name) => (float)parameters.GetValueOrDefault(name, 0f);

        void Set(string name, object value)
        {
            if (!value.Equals(parameters.GetValueOrDefault(name, Activator.CreateInstance(value.GetType()))))
            {
                parameters[name] = value;
                Player.Say($"{gameObject.name} {name} = {value}");
            }
        }

        public override string ToString() => "Animator " + string.Join(", ", parameters.Select(p => $"{p.Key} = {p.Value}"));
    }

    public class AudioClip
    {
        public string name;
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Component
    {
        AudioClip current;
        public float time;

        public bool isPlaying { get; private set; }
        public AudioClip clip { get => current; set { current = value; Player.Say($"{gameObject.name} clip {value?.name}"); } }

        public void Play() => Sound(true, "plays");
        public void Pause() => Sound(false, "pauses");

        public void Stop()
        {
            time = 0;
            Sound(false, "stops");
        }

        void Sound(bool playing, string what)
        {
            isPlaying = playing;
            Player.Say($"{gameObject.name} {what} {clip?.name}");
        }

        internal void Advance(float seconds)
        {
            // The clip length of a source that is playing must be known, and reaching it stops the
            // source and resets time to 0.
            if (isPlaying && (time += seconds) >= clip.length)
            {
                Stop();
            }
        }

        public override string ToString() => $"AudioSource {clip?.name} at {time:F2} s{(isPlaying ? ", playing" : "")}";
    }

    public class Mesh
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = value; }
        public Color[] colors = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();

        public override string ToString() => "colours " + string.Join(" ", mesh.colors);
    }

    public class Sprite
    {
        public string name;
    }
}
