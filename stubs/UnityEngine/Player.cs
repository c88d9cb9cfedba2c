// Stand-in for the Unity 4 engine (UnityEngine.dll), not the engine itself: the player loop that
// sends the scripts' messages frame by frame, and the engine's time, screen, input, application,
// log and PlayerPrefs services. Player is the stand-in's own surface for the start and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Scene
    {
        public string Name;
        public Action Build;
        public Scene(string name, Action build) { Name = name; Build = build; }
    }

    public static class Player
    {
        public static List<Scene> BuildList = new List<Scene>();
        public static readonly List<string> Printed = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static bool Echo;
        public static bool HasQuit { get; internal set; }
        public static List<GUI.Record> LastGUI { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building, constructing;
        internal static int frame, levelStartFrame, loadedLevel, pendingLevel = -1;
        internal static Vector3? tap;
        static GameObject touched;
        static HashSet<string> loggedBefore = new HashSet<string>(), loggedNow = new HashSet<string>();
        static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        public static void Reset()
        {
            Unload();
            frame = levelStartFrame = loadedLevel = 0;
            pendingLevel = -1;
            HasQuit = false;
            Printed.Clear();
            Errors.Clear();
            loggedBefore.Clear();
            PlayerPrefs.values = new Dictionary<string, object>();
            Resources.loaded.Clear();
            Input.axes.Clear();
            Screen.width = 800;
            Screen.height = 480;
        }

        public static void Print(string line)
        {
            Printed.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        public static void LoadScene(int index)
        {
            Unload();
            loadedLevel = index;
            levelStartFrame = frame;
            Print("scene " + index + ": " + BuildList[index].Name);
            building = true;
            try { BuildList[index].Build(); }
            finally { building = false; }
            foreach (var o in objects.ToList())
                if (o.activeInHierarchy) foreach (var b in o.Scripts()) Wake(b);
        }

        static void Unload()
        {
            foreach (var o in objects.ToList()) Kill(o);
            objects.Clear();
            overlaps.Clear();
            destroyQueue.Clear();
            LastGUI = new List<GUI.Record>();
        }

        // Destroys an object: its scripts get OnDisable (if active) and OnDestroy (if awoken).
        static void Kill(GameObject o)
        {
            foreach (var b in o.Scripts())
            {
                if (o.activeInHierarchy) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
            }
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
        }

        public static void Frame()
        {
            var scripts = objects.ToList().SelectMany(o => o.Scripts()).ToList();
            foreach (var b in scripts)
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
            if (touched != null && touched.activeInHierarchy) Send(touched, "OnMouseDown", null);
            touched = null;
            // Exactly one FixedUpdate runs per frame here; Unity runs it on its own fixed
            // timestep, so a frame may get none or several.
            Each(scripts, "FixedUpdate");
            Physics.Step();
            Each(scripts, "Update");
            Each(scripts, "LateUpdate");
            GUI.records = new List<GUI.Record>();
            foreach (var b in scripts)
            {
                if (!Alive(b)) continue;
                GUI.BeginScript();
                // OnGUI runs once per script per frame here; Unity calls it several times a frame,
                // once per GUI event such as layout and repaint.
                Call(b, "OnGUI");
            }
            LastGUI = GUI.records;
            tap = null;
            foreach (var o in destroyQueue.ToList())
            {
                var go = o as GameObject;
                if (go != null)
                {
                    objects.Remove(go);
                    Kill(go);
                }
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            destroyQueue.Clear();
            frame++;
            loggedBefore = loggedNow;
            loggedNow = new HashSet<string>();
            Input.EndFrame();
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadScene(level);
            }
        }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 60));
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        // A tap at a point in GUI coordinates (origin top left): a press frame, then a release frame.
        public static void Tap(float x, float y)
        {
            MouseDown(x, y);
            MouseUp(x, y);
        }

        public static void MouseDown(float x, float y)
        {
            Input.Mouse(x, y);
            Input.mouseDown = Input.mouseHeld = true;
            Frame();
        }

        public static void MouseMove(float x, float y)
        {
            Input.Mouse(x, y);
            Frame();
        }

        public static void MouseUp(float x, float y)
        {
            Input.Mouse(x, y);
            Input.mouseHeld = false;
            Input.mouseUp = true;
            tap = new Vector3(x, y, 0);
            Frame();
        }

        // Touches a scene object's collider: it gets OnMouseDown.
        public static void Touch(GameObject target)
        {
            touched = target;
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.keysDown.Add(key);
            Frame();
            Input.keysUp.Add(key);
            Frame();
        }

        public static void Axis(string name, float value) { Input.axes[name] = value; }

        public static Dictionary<string, object> Prefs() { return new Dictionary<string, object>(PlayerPrefs.Values); }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (var b in scripts) if (Alive(b) && b.started) Call(b, message);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            Call(b, "OnEnable");
        }

        static MethodInfo Method(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }

        // Calls a message on one script whatever its access; an exception is logged, as Unity does.
        internal static bool Call(MonoBehaviour b, string name, object value = null)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            return true;
        }

        internal static bool Send(GameObject o, string name, object value)
        {
            bool found = false;
            foreach (var b in o.Scripts()) found |= Call(b, name, value);
            return found;
        }

        internal static void Log(string line, bool error)
        {
            loggedNow.Add(line);
            if (error) Errors.Add(line);
            // A non-error line that was also logged the frame before is not printed again; Unity's
            // log writes every call.
            if (error || !loggedBefore.Contains(line)) Print(error ? "error: " + line : line);
        }

        internal static HashSet<Tuple<Collider, Collider>> Overlaps(HashSet<Tuple<Collider, Collider>> now)
        {
            var before = overlaps;
            overlaps = now;
            return before;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s per frame, so time and timeSinceLevelLoad just count frames; in Unity
        /// deltaTime follows the real frame rate.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return Player.frame / 60f; } }
        public static float timeSinceLevelLoad { get { return (Player.frame - Player.levelStartFrame) / 60f; } }
    }

    public enum ScreenOrientation { Landscape, LandscapeLeft }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static ScreenOrientation orientation { get; set; }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseDown, mouseHeld, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Always zero, so no touch is ever reported, unlike Unity on a touch device.
        /// </summary>
        public static int touchCount { get { return 0; } }

        internal static void Mouse(float x, float y) { mousePosition = new Vector3(x, Screen.height - y, 0); }

        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            mouseDown = mouseUp = false;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        /// <summary>
        /// True only in the frame the key is pressed, like GetKeyDown; Unity's GetKey stays true
        /// for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Touch GetTouch(int index) { throw new IndexOutOfRangeException("no touch"); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static int loadedLevel { get { return Player.loadedLevel; } }
        public static string loadedLevelName { get { return Player.BuildList[Player.loadedLevel].Name; } }
        /// <summary>
        /// Fixed values: always Android and never the editor, whereas Unity reports where it runs.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        public static void LoadLevel(int index) { Player.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(Player.BuildList.FindIndex(s => s.Name == name)); }

        public static void Quit()
        {
            Player.HasQuit = true;
            Player.Print("quit");
        }

        public static void OpenURL(string url) { Player.Print("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Log(message + "", false); }
        public static void LogError(object message) { Player.Log(message + "", true); }
        /// <summary>
        /// Empty here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    // Saved to PlayerPrefs.txt in the working folder and read back on first use in a later run.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        internal static Dictionary<string, object> values;

        internal static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FileName))
                        foreach (var parts in File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                            values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : parts[1] == "f" ? (object)float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture) : parts[2];
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        /// <summary>
        /// Only this call writes the file; Unity also writes PlayerPrefs on its own when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
                Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
        }
    }
}
