// Stand-in for the Unity engine, which is not rebuilt here: the player loop that the host and the
// tests step (lifecycle, coroutines, time, input, scene loading), saved settings and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Steps the game by hand. Each frame sets a fixed time step and calls Start, then Update, on
    /// scripts of active objects. It then resumes the coroutines that were already waiting, clears
    /// one-frame input and applies any pending scene load.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>The live objects of the loaded scene; a prefab is held outside it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static float step = 1f / 30;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool building;

        /// <summary>Awake for each script of an active object that has not had it.</summary>
        public static void wakeAll()
        {
            if (building) return;
            foreach (MonoBehaviour script in scripts())
                if (!script.awoken && script)
                {
                    script.awoken = true;
                    script.call("Awake");
                }
        }

        static List<MonoBehaviour> scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static Coroutine start(MonoBehaviour owner, IEnumerator body)
        {
            Coroutine c = new Coroutine(owner, body);
            if (!c.done) routines.Add(c);
            return c;
        }

        /// <summary>One frame: time, Start, Update, then the coroutines that were waiting.</summary>
        public static void frame()
        {
            List<Coroutine> waiting = routines.ToList();
            // deltaTime is a fixed step scaled by timeScale, unlike Unity, which measures the real
            // frame time.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = scripts();
            foreach (MonoBehaviour script in live)
                if (!script.started && script && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.call("Start");
                }
            foreach (MonoBehaviour script in live)
                if (script.started && script && script.gameObject.activeInHierarchy)
                    script.call("Update");
            foreach (Coroutine c in waiting)
                c.resume();
            routines.RemoveAll(c => c.done);
            Input.endFrame();
            SceneManagement.SceneManager.endFrame();
        }

        public static void run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
                frame();
        }

        /// <summary>A fresh start: every object, kept ones too, and every coroutine gone.</summary>
        public static void reset()
        {
            foreach (GameObject o in objects.ToList())
                o.destroy();
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.setMouse(0, 0, false);
            Input.endFrame();
        }
    }

    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator body;
        internal bool done;

        // The body runs at once up to its first yield.
        internal Coroutine(MonoBehaviour owner, IEnumerator body)
        {
            this.owner = owner;
            this.body = body;
            resume();
        }

        internal void resume()
        {
            // Only a destroyed owner ends the coroutine here; Unity also stops coroutines when
            // their object is deactivated.
            if (!owner) { done = true; return; }
            if (body.Current is WaitForSeconds s && Time.time < s.until) return;
            if (body.Current is WaitWhile w && w.predicate()) return;
            done = !body.MoveNext();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        /// <summary>
        /// The deadline is fixed when this object is built, while Unity counts the wait from the
        /// moment it is yielded.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    public class WaitWhile
    {
        internal readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// The button argument is ignored in this stub; Unity answers for each mouse button
        /// separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>The pointer for the next frame: where it is and whether the button is held.</summary>
        public static void setMouse(float x, float y, bool down)
        {
            mousePosition = new Vector3(x, y, 0);
            held = down;
        }

        public static void pressKey(KeyCode key) => keys.Add(key);

        internal static void endFrame()
        {
            wasHeld = held;
            keys.Clear();
            touches = new Touch[0];
        }
    }

    /// <summary>Saved in a small file, so a choice survives a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

        static Dictionary<string, int> read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => read().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output instead of Unity's log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The builder of each scene, registered by the host.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string current;
        static string next;

        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void endFrame()
        {
            if (next == null) return;
            string name = next;
            next = null;
            load(name);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void load(string name)
        {
            foreach (GameObject o in PlayerLoop.objects.ToList())
                if (!o.kept && o.transform.parent is null)
                    o.destroy();
            current = name;
            Console.WriteLine("[scene] " + name);
            PlayerLoop.building = true;
            scenes[name]();
            PlayerLoop.building = false;
            PlayerLoop.wakeAll();
        }
    }
}
