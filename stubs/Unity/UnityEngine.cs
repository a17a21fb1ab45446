// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the members
// that the game's scripts call, doing their work plainly so that the scripts run in a console program.
// EngineLoop.cs beside it is the host's side: waking the scene, running frames and coroutines, unloading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the given types only RectTransform is looked at, to pick the transform; Unity
            // also adds every other listed component.
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            scene.Add(this);
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        /// <summary>
        /// Only the flag changes here; Unity also runs OnEnable or OnDisable and makes the children
        /// inactive in the hierarchy.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        /// <summary>
        /// Only activeSelf is checked, so an object under an inactive parent is still found; Unity
        /// finds only objects active in the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.activeSelf && g.name == name); }

        /// <summary>Calls the named method, whatever its access, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            int arguments = value == null ? 0 : 1;
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments);
                // A name that no component has does nothing here; Unity, with its default options,
                // logs an error for a missing receiver.
                method?.Invoke(component, arguments == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.Run(this, routine); }
        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index) { return _children[index]; }
        public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }

        public void SetParent(Transform newParent)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
        }

        public void LookAt(Vector3 target)
        {
            double dx = target.x - position.x, dy = target.y - position.y, dz = target.z - position.z;
            double yaw = Math.Atan2(dx, dz), pitch = -Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz));
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>Degrees about z, then x, then y, as Unity turns them.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        private static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>Normalised lerp along the shorter way, as Unity's.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class Shader : Object
    {
        public Shader(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { name = source.name; shader = source.shader; mainTexture = source.mainTexture; }

        public Shader shader { get; set; }
        public Texture2D mainTexture { get; set; }
    }

    public class Texture2D : Object
    {
        private readonly byte[] _png = new byte[0];

        /// <summary>
        /// Width and height are ignored and EncodeToPNG then gives an empty array; Unity encodes
        /// the texture's pixels.
        /// </summary>
        public Texture2D(int width, int height) { }
        internal Texture2D(byte[] png) { _png = png; }

        public byte[] EncodeToPNG() { return _png; }
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public class AudioSource : Component
    {
        public void Play() { Console.WriteLine("[sound] " + name); }
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) { Console.WriteLine("[animator] " + name + " " + trigger); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    /// <summary>A plain text file under Application.persistentDataPath, one key and value a line.</summary>
    public static class PlayerPrefs
    {
        private static string _file;
        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (file != _file)
                {
                    _file = file;
                    _values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(_file, _values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>A real HTTP request: a GET, or a POST of the form's fields.</summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Task<byte[]> _request;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { _request = Fetch(url, form); }

        private static async Task<byte[]> Fetch(string url, WWWForm form)
        {
            var response = form == null ? await Client.GetAsync(url) : await Client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }

        public bool isDone { get { return _request.IsCompleted; } }
        public string error { get { return _request.IsFaulted ? _request.Exception.InnerException.Message : null; } }
        public string text { get { return _request.IsCompletedSuccessfully ? Encoding.UTF8.GetString(_request.Result) : string.Empty; } }
        public Texture2D texture { get { return _request.IsCompletedSuccessfully ? new Texture2D(_request.Result) : null; } }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");

        /// <summary>
        /// The index is recorded as the scene name, so index 0 shows as "0"; Unity loads the scene
        /// at that build index.
        /// </summary>
        public static void LoadLevelAsync(int index) { SceneManagement.SceneManager.LoadScene(index.ToString()); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name stands in here; Unity gives a per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Reaches the Android app's Java side: here its stand-in classes, by name and by reflection.</summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly object _instance;

        internal AndroidJavaObject(object instance) { _instance = instance; }

        public void Call(string methodName, params object[] args)
        {
            Invoke(_instance.GetType(), _instance, methodName, args);
        }

        protected static object Invoke(Type type, object instance, string methodName, object[] args)
        {
            Console.WriteLine("[java] " + methodName + "(" + string.Join(", ", args) + ")");
            var method = type.GetMethod(methodName);
            // A missing method gives null here; Unity throws an AndroidJavaException.
            return method == null ? null : method.Invoke(instance, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type _class;

        public AndroidJavaClass(string className) : base(null) { _class = Type.GetType(className, true); }

        public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(Invoke(_class, null, methodName, args));
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component { }

    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last loaded: recorded, not loaded, since scenes are not written here.</summary>
        public static string LoadedScene { get; internal set; }

        public static void LoadScene(string sceneName)
        {
            LoadedScene = sceneName;
            Console.WriteLine("[scene] " + sceneName);
        }
    }
}
