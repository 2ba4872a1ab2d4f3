// Stand-in for the game engine's player (UnityEngine): the player loop with its messages and
// coroutines, scene loading through loaders that the host registers, input that the host
// injects, time, screen, PlayerPrefs kept in a file, and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal float since;
        internal int frame;
        internal bool done;
    }

    /// What the host drives: frames, scene loading and input.
    public static class PlayerLoop
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> _loaders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        static bool _loading;
        static string _pendingLevel;
        static int _frame;

        /// <summary>
        /// Every frame advances time by this fixed step whatever the wall clock does, unlike Unity,
        /// where deltaTime is the measured length of the last frame.
        /// </summary>
        public static float frameTime = 1 / 30f;
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly List<KeyCode> keysDown = new List<KeyCode>();

        internal static IEnumerable<GameObject> Objects() { return _objects.ToArray(); }
        internal static void Add(GameObject go) { _objects.Add(go); }

        /// Takes an object and its children out of the scene, to be copied by Instantiate.
        public static void MakePrefab(GameObject go)
        {
            _objects.Remove(go);
            foreach (var c in go.components) _behaviours.Remove(c as MonoBehaviour);
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
        }

        internal static void Created(MonoBehaviour b)
        {
            _behaviours.Add(b);
            if (!_loading && b.gameObject.active) Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Send(Component c, string message, params object[] args)
        {
            var key = c.GetType().FullName + "." + message;
            MethodInfo m;
            if (!_messages.TryGetValue(key, out m))
                _messages[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            try
            {
                if (m != null) m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        public static void RegisterLevel(string name, Action loader) { _loaders[name] = loader; }

        internal static void LoadLevel(string name) { _pendingLevel = name; }

        /// Destroys every object that is not kept across loads, then builds the named scene.
        public static void Load(string name)
        {
            _pendingLevel = null;
            foreach (var go in _objects.ToArray())
                if (go.transform.parent == null && !go.keep) Destroy(go, true);
            Application.loadedLevelName = name;
            _loading = true;
            // A name with no registered loader throws KeyNotFoundException here, after the old
            // objects are already destroyed; Unity logs an error for a level not in the build and
            // loads nothing.
            try { _loaders[name](); }
            finally { _loading = false; }
            foreach (var b in _behaviours.ToArray())
                if (!b.awoken && b.gameObject.active && !b.destroyed) Awake(b);
        }

        public static void Frame()
        {
            _frame++;
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            foreach (var b in _behaviours.ToArray())
                if (!b.destroyed && b.gameObject.active && !b.awoken) Awake(b);
            foreach (var b in _behaviours.ToArray())
                if (!b.destroyed && b.gameObject.active && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in _behaviours.ToArray())
                if (!b.destroyed && b.gameObject.active && b.started) Send(b, "Update");
            foreach (Animation a in Object.FindObjectsOfType(typeof(Animation))) a.Advance(frameTime);
            for (var pass = 0; pass < 50 && Resume(false); pass++) { }
            Resume(true);
            foreach (var o in _destroyQueue.ToArray()) Destroy(o, true);
            _destroyQueue.Clear();
            keysDown.Clear();
            if (_pendingLevel != null) Load(_pendingLevel);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            Step(c);
            if (!c.done) _coroutines.Add(c);
            return c;
        }

        /// Runs the coroutine to its next yield; like a message, an exception is logged and ends it.
        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = !c.owner.destroyed && c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.since = Time.time;
            c.frame = _frame;
        }

        static bool Resume(bool endOfFrame)
        {
            var resumed = false;
            foreach (var c in _coroutines.ToArray())
            {
                // Only a destroyed owner ends a coroutine here; Unity also stops an object's
                // coroutines when its GameObject is deactivated.
                if (c.done || c.owner.destroyed)
                {
                    c.done = true;
                    _coroutines.Remove(c);
                    continue;
                }
                bool ready;
                if (c.wait is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (c.wait is WaitForSeconds) ready = Time.time - c.since >= ((WaitForSeconds)c.wait).seconds - 1e-4f;
                else if (c.wait is Coroutine) ready = ((Coroutine)c.wait).done;
                else ready = c.frame < _frame;
                if (!ready) continue;
                resumed = true;
                Step(c);
                if (c.done) _coroutines.Remove(c);
            }
            return resumed;
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (!now)
            {
                _destroyQueue.Add(obj);
                return;
            }
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour)
                {
                    _behaviours.Remove((MonoBehaviour)c);
                    Send(c, "OnDestroy");
                }
                return;
            }
            foreach (Transform child in go.transform) Destroy(child.gameObject, true);
            foreach (var c in go.components.ToArray())
                if (!(c is Transform)) Destroy(c, true);
            go.transform.parent = null;
            go.transform.destroyed = go.destroyed = true;
            _objects.Remove(go);
        }

        public static void Quit()
        {
            foreach (var b in _behaviours.ToArray()) Send(b, "OnApplicationQuit");
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }
    public enum ScreenOrientation { LandscapeLeft }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        public static int touchCount { get { return PlayerLoop.touches.Count; } }
        public static Touch GetTouch(int index) { return PlayerLoop.touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keysDown.Contains(key); }
    }

    public static class Time
    {
        public static float time, deltaTime;
        /// <summary>
        /// This always equals time here, while in Unity fixedTime advances in the fixed-timestep
        /// steps of the physics update.
        /// </summary>
        public static float fixedTime { get { return time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed and can be set here; in Unity they are read-only and report the
        /// actual display.
        /// </summary>
        public static int width = 960, height = 640;
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static string loadedLevelName;
        public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name); }
        /// <summary>
        /// This only prints the URL, whereas Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[device] open URL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Both draw nothing here; in the Unity editor they draw into the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// Values kept in a file of lines "key<TAB>i|s<TAB>value"; with no file set, in memory only.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string _path;

        public static string path
        {
            get { return _path; }
            set { _path = value; _values = null; }
        }

        static Dictionary<string, string> Values()
        {
            if (_values != null) return _values;
            _values = new Dictionary<string, string>();
            if (_path != null && File.Exists(_path))
                foreach (var line in File.ReadAllLines(_path))
                {
                    var parts = line.Split('\t');
                    _values[parts[0]] = parts[1] + parts[2];
                }
            return _values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            if (_path == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            // The whole file is rewritten on every set, while Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(_path, _values.Select(p => p.Key + "\t" + p.Value[0] + "\t" + p.Value.Substring(1)));
        }

        static string Get(string key, char kind)
        {
            string v;
            return Values().TryGetValue(key, out v) && v[0] == kind ? v.Substring(1) : null;
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static void DeleteAll() { Values().Clear(); if (_path != null) File.Delete(_path); }
    }
}
