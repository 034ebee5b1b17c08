// Stand-in for the Unity engine's player loop and services: frames, messages, coroutines, time,
// input, screen, immediate GUI, Resources, PlayerPrefs, WWW, Debug and Application.
// The Engine class is the host surface (not Unity's): run a frame, run seconds, forget every object.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Unity's Time.deltaTime varies from frame to frame; here every frame, Update and
        /// FixedUpdate alike, is exactly 0.02 s, so timing is the same on every run.
        /// </summary>
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        static int frame;

        class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public double until; public int frame; }

        /// <summary>Forgets every object, coroutine, the time and the host's input.</summary>
        public static void Reset()
        {
            objects.Clear(); toDestroy.Clear(); routines.Clear();
            time = 0; frame = 0;
            Input.mousePosition = Vector3.zero; Input.touches = new Touch[0]; Input.acceleration = Vector3.zero;
            Screen.width = 1280; Screen.height = 720;
            GUI.typedText = null; GUI.pressedLabel = null;
            Application.quitRequested = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
        }

        /// <summary>One fixed 0.02 s frame.</summary>
        public static void Frame()
        {
            foreach (var m in Behaviours().Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            Each("FixedUpdate");
            // Physics here only integrates velocity. Unlike Unity, no collision or trigger is ever
            // detected, so OnCollision and OnTrigger messages arrive only when the host sends
            // them.
            foreach (var rb in objects.ToList().Select(o => o.GetComponent<Rigidbody>()).Where(rb => rb != null))
            {
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * step;
                rb.transform.position += rb.velocity * step;
            }
            Each("Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed || r.owner.gameObject.destroyed) routines.Remove(r);
                else if (r.frame != frame && (r.wait is WaitForSeconds ? time >= r.until - 1e-6 : !(r.wait is WWW w) || w.isDone)) Advance(r);
            }
            Each("LateUpdate");
            foreach (var c in objects.ToList().Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled))
                foreach (var m in c.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) Call(m, "OnPreCull");
            Each("OnGUI");
            GUI.typedText = null; GUI.pressedLabel = null;
            DestroyPending();
            time += step;
            frame++;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        static void Each(string message)
        {
            foreach (var m in Behaviours())
                if (m.started && !m.destroyed && !m.gameObject.destroyed) Call(m, message);
        }

        /// <summary>Calls a message by name on a MonoBehaviour; an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour m)) return;
            var key = (m.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var mi))
                methods[key] = mi = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (mi == null) return;
            try
            {
                if (mi.Invoke(m, args) is IEnumerator it) StartCoroutine(m, it);
            }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) { routines.Remove(r); return; }
            }
            catch (Exception e) { Console.Error.WriteLine(e); routines.Remove(r); return; }
            r.wait = r.it.Current;
            r.frame = frame;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
        }

        static void DestroyPending()
        {
            foreach (var o in toDestroy.ToList())
            {
                if (o is GameObject g)
                    foreach (var d in objects.Where(x => x == g || x.transform.IsChildOf(g.transform)).ToList())
                    {
                        d.destroyed = true;
                        d.components.ForEach(c => c.destroyed = true);
                        objects.Remove(d);
                    }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            toDestroy.Clear();
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.step;
        public static float fixedDeltaTime => Engine.step;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    /// <summary>Set by the host.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 acceleration { get; set; }
    }

    /// <summary>1280 × 720 unless the host sets it.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public class GUIStyle { public int fontSize; }
    public class GUISkin { public GUIStyle textField = new GUIStyle(); }

    /// <summary>Draws nothing: the host types text and presses buttons by label for the next frame.</summary>
    public static class GUI
    {
        static readonly GUISkin standard = new GUISkin();
        static GUISkin skin_ = standard;
        public static string typedText, pressedLabel;

        /// <summary>Null gives the default skin.</summary>
        public static GUISkin skin { get => skin_; set => skin_ = value ?? standard; }

        public static string TextField(Rect position, string text, int maxLength) =>
            typedText == null ? text : typedText.Substring(0, Math.Min(maxLength, typedText.Length));

        public static bool Button(Rect position, string text) => pressedLabel == text;
    }

    public static class Resources
    {
        /// <summary>A Texture for Resources/path.png beside the program, else null.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            var png = File.ReadAllBytes(file);
            return new Texture
            {
                name = path,
                height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)),
            };
        }
    }

    /// <summary>Kept in a JSON file, written at every change, so the values outlive the program.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        static Dictionary<string, string> Read() =>
            File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            var d = Read();
            d[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(d));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") => Read().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() => File.Delete(path);
    }

    /// <summary>A real HTTP GET; a coroutine that yields it waits until it is done.</summary>
    public class WWW
    {
        static int pending;
        volatile bool done;

        /// <summary>Host surface: requests not yet done.</summary>
        public static int inFlight => pending;
        public bool isDone => done;
        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url)
        {
            Interlocked.Increment(ref pending);
            _ = Get(url);
        }

        async Task Get(string url)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                using var response = await client.GetAsync(url);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            finally
            {
                done = true;
                Interlocked.Decrement(ref pending);
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity writes this to its log. Here it goes to standard output, between the host's
        /// reports.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Host surface: set by Quit; the host ends the run.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }
}
