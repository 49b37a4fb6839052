// Stand-in for the Unity engine (UnityEngine.dll), which is not on these machines: only the members
// that the scripts call, doing the plain work. A host (the player) builds each scene and runs the
// frames through Host; what a device or an outside service would do is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>The host-facing part: the scene builder, and one frame of the game loop.</summary>
    public static class Host
    {
        public static Action<string> BuildScene;
        internal static string pendingScene;
        internal static bool loading;

        public static void Frame(float seconds)
        {
            Time.time += seconds;
            Time.deltaTime = seconds;
            Time.frameCount++;
            if (pendingScene != null)
            {
                GameObject.all.Clear();
                Time.levelLoadTime = Time.time;
                loading = true;
                BuildScene(pendingScene);
                pendingScene = null;
                loading = false;
                foreach (var root in GameObject.all.Where(g => g.transform.parent == null).ToList())
                    foreach (var script in GameObject.Scripts(root).ToList()) script.Enable();
            }
            foreach (var script in GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                if (!script.destroyed && script.gameObject.activeInHierarchy) script.Tick();
        }

        internal static void Safely(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e)); }
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>
        /// Only a GameObject can be copied here: a component as argument fails the cast, whereas
        /// Unity copies the component's whole object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = ((GameObject)(Object)original).Clone();
            copy.name = original.name + "(Clone)";
            if (!Host.loading) foreach (var script in GameObject.Scripts(copy).ToList()) script.Enable();
            return (T)(Object)copy;
        }

        /// <summary>
        /// Only components are removed, and at once; a GameObject passed here stays, whereas Unity
        /// destroys it with its children after the current frame's Update.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            components.Add(new RectTransform { gameObject = this });
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Finds an active object by name, or by the end of its path ("Panel/btnClose").</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            return all.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, names, names.Length - 1));
        }

        static bool Matches(Transform t, string[] names, int i)
        {
            return t != null && t.name == names[i] && (i == 0 || Matches(t.parent, names, i - 1));
        }

        /// <summary>
        /// A tag that was never defined gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var wasActive = Scripts(this).ToList();
            activeSelf = value;
            if (Host.loading) return;
            if (value) foreach (var script in Scripts(this).ToList()) script.Enable();
            else foreach (var script in wasActive) script.Disable();
        }

        /// <summary>The scripts on this object and its children that are active in the hierarchy.</summary>
        internal static IEnumerable<MonoBehaviour> Scripts(GameObject g)
        {
            return Tree(g).SelectMany(o => o.components.OfType<MonoBehaviour>());
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            if (!g.activeInHierarchy) return Enumerable.Empty<GameObject>();
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour script && activeInHierarchy && !Host.loading) script.Enable();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() { return Tree(this).SelectMany(g => g.components.OfType<T>()).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null) return t.GetComponent<T>();
            return default(T);
        }

        internal GameObject Clone()
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components = components.Select(c => c.Copy(copy)).ToList();
            foreach (var child in transform.children)
                child.gameObject.Clone().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public string method; public float time, rate; public int frame; }

        bool awake, started;
        List<Routine> routines = new List<Routine>();
        List<Routine> invokes = new List<Routine>();

        void Call(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Host.Safely(() => m.Invoke(this, null));
        }

        internal void Enable()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }

        internal void Disable()
        {
            if (enabled) Call("OnDisable");
            routines.Clear();
        }

        internal void Tick()
        {
            if (enabled && !started) { started = true; Call("Start"); }
            if (enabled) Call("Update");
            foreach (var invoke in invokes.ToList())
                while (invokes.Contains(invoke) && invoke.time <= Time.time)
                {
                    invoke.time += invoke.rate;
                    Call(invoke.method);
                }
            foreach (var routine in routines.ToList())
                if (routine.time <= Time.time && routine.frame <= Time.frameCount) Resume(routine);
        }

        public void StartCoroutine(IEnumerator body)
        {
            var routine = new Routine { body = body };
            routines.Add(routine);
            Resume(routine);
        }

        void Resume(Routine routine)
        {
            bool more = false;
            Host.Safely(() => more = routine.body.MoveNext());
            if (!more) { routines.Remove(routine); return; }
            var wait = routine.body.Current as WaitForSeconds;
            routine.time = Time.time + (wait == null ? 0 : wait.seconds);
            routine.frame = Time.frameCount + 1;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Routine { method = methodName, time = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }

        internal override Component Copy(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Copy(owner);
            copy.awake = copy.started = false;
            copy.routines = new List<Routine>();
            copy.invokes = new List<Routine>();
            return copy;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// worldPositionStays is ignored, so true keeps the local values, unlike Unity, which
        /// recomputes them to keep the world position.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        /// <summary>
        /// Matches only a direct child's name; Unity also follows a path such as a/b.
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Transform)base.Copy(owner);
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    /// <summary>A rectangle around its anchor, pivot at the centre: the offsets are its corners.</summary>
    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;

        public Vector2 sizeDelta
        {
            get { return offsetMax - offsetMin; }
            set { var centre = anchoredPosition; offsetMin = centre - value / 2; offsetMax = centre + value / 2; }
        }

        public Vector2 anchoredPosition
        {
            get { return (offsetMin + offsetMax) / 2; }
            set { var move = value - anchoredPosition; offsetMin = offsetMin + move; offsetMax = offsetMax + move; }
        }

        public Rect rect { get { var size = sizeDelta; return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// The upper bound is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    /// <summary>Simulated time: Host.Frame moves it on.</summary>
    public static class Time
    {
        internal static float levelLoadTime;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Equal to time, as no time scale is modelled.
        /// </summary>
        public static float unscaledTime { get { return time; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static int touchCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string persistentDataPath = AppContext.BaseDirectory;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path) { Console.WriteLine("PlayFullScreenMovie: " + path); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for this run; Unity stores them on the device.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out var v) && v is string s ? s : ""; }
    }

    /// <summary>Reads the Resources folder beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // Any type other than TextAsset and Sprite loads as an empty instance carrying only
            // the file's name, so an AudioClip holds no sound.
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) }
                : typeof(T) == typeof(Sprite) ? Sprite.Create(Texture2D.FromPng(File.ReadAllBytes(file)), new Rect(), new Vector2(), 100)
                : (Object)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }

        /// <summary>
        /// Treats the path as one asset and returns at most one; Unity's LoadAll gives every asset
        /// in a folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var asset = Load<T>(path);
            return asset == null ? new T[0] : new[] { asset };
        }
    }

    public class TextAsset : Object { public string text; }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Texture2D : Object
    {
        public int width, height;

        /// <summary>A texture with the size in a PNG's header; null when the bytes are no PNG.</summary>
        internal static Texture2D FromPng(byte[] bytes)
        {
            if (bytes.Length < 24 || Encoding.ASCII.GetString(bytes, 1, 3) != "PNG") return null;
            return new Texture2D { width = BigEndian(bytes, 16), height = BigEndian(bytes, 20) };
        }

        static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// Rect, pivot and pixelsPerUnit are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture }; }
    }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) { return bools.TryGetValue(name, out var b) && b; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Always false, whatever has been played, unlike Unity.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("PlayOneShot: " + (clip ? clip.name : "none")); }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Downloads at once, through the http_proxy setting; https is fetched as http.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        byte[] bytes = new byte[0];

        public WWW(string url)
        {
            if (url.StartsWith("https:")) url = "http:" + url.Substring(6);
            try { bytes = client.GetByteArrayAsync(url).Result; }
            catch (Exception) { }
        }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromPng(bytes); } }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
