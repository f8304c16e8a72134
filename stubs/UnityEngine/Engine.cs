// Stand-in for the Unity engine (UnityEngine): the frame loop and scene loading that the start in
// host/ drives, and the engine services the scripts call (time, input, application, saved prefs,
// resources, camera, 2D raycast, audio, text). Audio, logs and scene loads are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The engine's own loop; not part of Unity's API.</summary>
    public static class Engine
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal float left, rate; }

        public static TextWriter Out = Console.Out;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static bool quit;
        internal static bool building;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string nextScene;
        internal static AsyncOperation loading;
        /// <summary>Plug-ins hook in here: input before the scripts' Update, tweens after it.</summary>
        internal static event Action BeforeUpdate, AfterUpdate;

        public static void Print(string line) { Out.WriteLine(line); }

        /// <summary>An exception thrown by a script is printed and the frame goes on, as in Unity.</summary>
        internal static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("error: " + e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
            }
        }

        /// <summary>All objects in hierarchy order: each root, then its children depth first.</summary>
        public static IEnumerable<(GameObject, int)> Hierarchy()
        {
            IEnumerable<(GameObject, int)> Walk(Transform t, int depth) { return new[] { (t.gameObject, depth) }.Concat(t.children.SelectMany(c => Walk(c, depth + 1))); }
            return objects.Where(o => o.transform.parent == null).ToList().SelectMany(o => Walk(o.transform, 0));
        }

        internal static void Activate(GameObject g, bool on)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour m) { if (on) m.Wake(); else m.Sleep(); }
            foreach (var child in g.transform.children.ToArray())
                if (child.gameObject.active) Activate(child.gameObject, on);
        }

        internal static void Kill(GameObject g)
        {
            if (g == null) return;
            foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
            if (g.activeInHierarchy) Activate(g, false);
            foreach (var c in g.components)
                if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); if (m.awoken) m.Call("OnDestroy"); }
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method, frame = frame };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else one frame.</summary>
        static void Resume(Coroutine c)
        {
            bool more = false;
            Safe(() => more = c.routine.MoveNext());
            c.done |= !more;
            c.wait = more && c.routine.Current is WaitForSeconds w ? w.seconds : 0;
        }

        /// <summary>Loads a scene now: the old one's objects (but DontDestroyOnLoad ones) are destroyed, the new one is built and wakes.</summary>
        public static void LoadScene(string name)
        {
            nextScene = null;
            if (loading != null) loading.isDone = true;
            loading = null;
            if (!scenes.TryGetValue(name, out var build)) { Print("no scene " + name); return; }
            foreach (var g in objects.Where(o => !o.keep && o.transform.parent == null).ToList()) Kill(g);
            Print("scene " + name);
            sceneName = name;
            building = true;
            try { build(); } finally { building = false; }
            foreach (var g in objects.ToList())
                foreach (var c in g.components.ToList())
                    if (c is MonoBehaviour m && !m.awoken && g.activeInHierarchy) m.Wake();
        }

        /// <summary>One frame: input, Start and Update, coroutines and invokes, tweens, then destroys and a pending scene load.</summary>
        public static void Step()
        {
            frame++;
            // deltaTime is a fixed step here, timeScale over targetFrameRate (1/60 of a second at
            // scale 1), unlike Unity, which measures the time the last frame took.
            Time.deltaTime = Time.timeScale / Application.targetFrameRate;
            BeforeUpdate?.Invoke();
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            bool Live(MonoBehaviour m) { return m.enabled && m.awoken && !m.destroyed && m.gameObject.activeInHierarchy; }
            foreach (var m in scripts)
                if (!m.started && Live(m)) { m.started = true; m.Call("Start"); }
            foreach (var m in scripts)
                if (m.started && Live(m)) m.Call("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.frame == frame || (c.wait -= Time.deltaTime) > 1e-4f) continue;
                Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToList())
            {
                if (i.owner == null || (i.left -= Time.deltaTime) > 1e-4f) continue;
                var owner = i.owner;
                if (i.rate < 0) i.owner = null; else i.left += i.rate;
                owner.Call(i.method);
            }
            invokes.RemoveAll(i => i.owner == null);
            AfterUpdate?.Invoke();
            foreach (var g in doomed.ToList()) Kill(g);
            doomed.Clear();
            Input.key = KeyCode.None;
            Input.mouse = false;
            if (nextScene != null && (loading == null || loading.allowSceneActivation)) LoadScene(nextScene);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape, Space }

    /// <summary>Set for one frame by the start: a key press, or mouse button 0 down over the touched object.</summary>
    public static class Input
    {
        internal static KeyCode key;
        internal static bool mouse;
        internal static GameObject pointed;
        /// <summary>
        /// Always zero in this stub, unlike Unity, which gives the pointer's pixel position;
        /// touches reach scripts through pointed instead.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && key == k; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone;
    }

    /// <summary>Settings come from the environment (see README).</summary>
    public static class Application
    {
        public static int targetFrameRate = 60;
        internal static string Setting(string name, string fallback) { return Environment.GetEnvironmentVariable(name) is string v && v != "" ? v : fallback; }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Setting("GAME_DATA_DIR", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cat-office"))).FullName; }
        }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
        public static NetworkReachability internetReachability
        {
            get { return Setting("GAME_ONLINE", "1") == "0" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.nextScene = name; Engine.loading = null; }
        /// <summary>
        /// The scene is built at the end of this same frame while allowSceneActivation stays true,
        /// unlike Unity, which loads an async scene over later frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { Engine.nextScene = name; return Engine.loading = new AsyncOperation(); }
        public static void Quit() { Engine.Print("quit"); Engine.quit = true; }
    }

    /// <summary>Kept in a file in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                            if (line.IndexOf('=') is int at && at > 0) values[line.Substring(0, at)] = line.Substring(at + 1);
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public class TextAsset : Object { public string text; }
    public class AudioClip : Object { }
    public class Texture2D : Object { }

    public static class Resources
    {
        /// <summary>Text assets are read from Resources/ beside the program; art that is not there comes back blank.</summary>
        public static Object Load(string path, Type type)
        {
            if (type != typeof(TextAsset)) { var blank = (Object)Activator.CreateInstance(type); blank.name = path; return blank; }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    /// <summary>Reads a local file; the jar:file path of a packaged asset maps to the file in dataPath.</summary>
    public class WWW
    {
        /// <summary>
        /// The file is read at once in the constructor and isDone is already true, unlike Unity's
        /// WWW, which loads in the background and reports done later.
        /// </summary>
        public bool isDone = true;
        public byte[] bytes;
        public WWW(string url)
        {
            var path = url.Replace("jar:file://", "").Replace("!/assets/", "/");
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + message); }
    }

    public enum CameraClearFlags { Skybox, Color }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
        public static Camera[] allCameras
        {
            get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); }
        }
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
        /// <summary>
        /// Gives the position back unchanged, unlike Unity, which maps screen pixels to world space
        /// through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class BoxCollider : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider?.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>Hits the object under the start's touch when it is active with an enabled 2D collider.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // origin and direction are ignored in this stub, unlike Unity, which casts a ray from
            // origin along direction.
            var box = Input.pointed != null && Input.pointed.activeInHierarchy ? Input.pointed.GetComponent<BoxCollider2D>() : null;
            return new RaycastHit2D { collider = box != null && box.enabled ? box : null };
        }
    }

    /// <summary>Prints what it plays; at volume 0 the sound is marked muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip sound) { Engine.Print("sound " + sound?.name + (volume == 0 ? " (muted)" : "")); }
    }

    public class TextMesh : Component
    {
        public string text;
        public bool richText;
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public static class QualitySettings
    {
        public static int vSyncCount, antiAliasing, shadowCascades;
        public static float shadowDistance;
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which returns the quality level in use.
        /// </summary>
        public static int GetQualityLevel() { return 0; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 640, height = 1136, sleepTimeout;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Application.Setting("GAME_DEVICE_MODEL", "Android phone"); } }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { }
}

namespace UnityEngine.SceneManagement
{
}
