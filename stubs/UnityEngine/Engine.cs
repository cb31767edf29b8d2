// Stand-in for the Unity engine's player loop and scene loading, and for Time, Input, Application,
// PlayerPrefs, WaitForSeconds and AsyncOperation. Engine itself is the host's handle, not Unity API:
// the host registers scene builders, opens the first scene and runs frames of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> handlers = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> toWake;
        static string pending;
        internal static AsyncOperation loading;
        internal static double time;
        static int frame;
        static float fixedTime;

        public static string scene { get; private set; }
        public static bool quit { get; internal set; }
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Ends everything, kept objects too, and opens the scene afresh, as a new start of the game.</summary>
        public static void Start(string name)
        {
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            routines.Clear();
            loading = null;
            pending = null;
            quit = false;
            time = 0;
            Time.timeScale = 1;
            Input.Clear();
            Load(name);
        }

        internal static void Request(string name) { pending = name; }

        static void Load(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.kept && go.transform.parent == null) Object.Destroy(go);
            scene = name;
            toWake = new List<MonoBehaviour>();
            scenes[name]();
            List<MonoBehaviour> created = toWake;
            toWake = null;
            foreach (MonoBehaviour m in created) Wake(m);
            foreach (MonoBehaviour m in created) StartScript(m);
        }

        internal static void Created(MonoBehaviour m)
        {
            if (toWake != null) toWake.Add(m);
            else Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (m.destroyed || m.awoken || !m.gameObject.activeInHierarchy) return;
            m.awoken = true;
            Send(m, "Awake");
        }

        static void StartScript(MonoBehaviour m)
        {
            if (m.started || !Live(m)) return;
            m.started = true;
            Send(m, "Start");
        }

        static bool Live(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) all.Add(m);
            return all;
        }

        /// <summary>Calls the script's method of that name, if it has one; the look-up is kept per type, as every frame repeats it.</summary>
        internal static void Send(MonoBehaviour m, string message, params object[] args)
        {
            (Type, string) key = (m.GetType(), message);
            if (!handlers.TryGetValue(key, out MethodInfo method))
                handlers[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, args.Select(a => a.GetType()).ToArray(), null);
            try
            {
                if (method != null) method.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e);
            }
        }

        /// <summary>Prints a script's exception in one line, as Unity logs it, so that the game goes on.</summary>
        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            MethodBase site = e.TargetSite;
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (site != null && site.DeclaringType.Assembly != typeof(object).Assembly ? " in " + site.DeclaringType.Name + "." + site.Name : ""));
        }

        /// <summary>One frame: Start for new scripts, fixed steps with physics, Update, coroutines, LateUpdate, then a scene switch.</summary>
        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour m in scripts) StartScript(m);
            for (fixedTime += Time.deltaTime; fixedTime >= FrameTime - 1e-4f; fixedTime -= FrameTime)
            {
                foreach (MonoBehaviour m in scripts) if (Live(m)) Send(m, "FixedUpdate");
                foreach (GameObject go in objects.ToArray())
                    if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body) body.Step(FrameTime);
            }
            foreach (MonoBehaviour m in scripts) if (Live(m)) Send(m, "Update");
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.frame < frame && time >= r.until - 1e-6) Advance(r);
            routines.RemoveAll(r => r.done);
            foreach (MonoBehaviour m in scripts) if (Live(m)) Send(m, "LateUpdate");
            Input.EndFrame();
            SwitchScene();
        }

        /// <summary>The switch at the end of a frame, which the host also calls after a command, as the command is that frame's input.</summary>
        public static void SwitchScene()
        {
            if (pending != null) { string next = pending; pending = null; loading = null; Load(next); }
            else if (loading != null && loading.allowSceneActivation) { string next = loading.sceneName; loading = null; Load(next); }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++) Frame();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public double until;
            public int frame;
            public bool done;
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            MethodInfo method = owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            Begin(owner, name, (IEnumerator)method.Invoke(owner, null));
        }

        static void Begin(MonoBehaviour owner, string name, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, name = name, steps = steps };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            try
            {
                if (r.owner.destroyed || !r.steps.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e)
            {
                Report(e);
                r.done = true;
                return;
            }
            r.frame = frame;
            r.until = r.steps.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && (name == null || r.name == name)) r.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string name, float seconds) { Begin(owner, null, Later(owner, name, seconds)); }

        static IEnumerator Later(MonoBehaviour owner, string name, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Send(owner, name);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime is always 0.02 s times timeScale here; Unity measures the real frame time.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, Escape }

    /// <summary>Keys by the names the scripts use ("up", "down", "left", "right", "escape"), set by the host.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), went = new HashSet<string>();
        /// <summary>
        /// Settable by the host here; Unity's acceleration is read-only and comes from the device.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return went.Contains(key.ToString().Replace("Arrow", "").ToLowerInvariant()); }

        public static void SetKey(string name, bool down)
        {
            if (!down) held.Remove(name);
            else if (held.Add(name)) went.Add(name);
        }

        internal static void EndFrame() { went.Clear(); }
        internal static void Clear() { held.Clear(); went.Clear(); acceleration = Vector3.zero; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub; Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void LoadLevel(string name) { Engine.Request(name); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            // The scene switches whole at the end of a frame once allowSceneActivation is true;
            // this AsyncOperation has no progress or isDone, unlike Unity's, which loads over
            // several frames.
            Engine.loading = new AsyncOperation { sceneName = name };
            return Engine.loading;
        }

        /// <summary>
        /// Only prints the address; Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Only sets the flag that ends the host's loop and frame runs; Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    /// <summary>Kept in the file that PLAYERPREFS_FILE names, else PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

        public static Dictionary<string, int> All
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) { return All.TryGetValue(key, out int v) ? v : 0; }

        public static void SetInt(string key, int value)
        {
            All[key] = value;
            // Writes the file at once on every SetInt, where Unity keeps changes until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
