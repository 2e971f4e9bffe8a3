// Stand-in for the Unity engine's player loop: scenes, frames, engine messages, coroutines, Invoke,
// input and triggers (Engine is the host's handle on it), with Time, Input, Application, Debug,
// PlayerPrefs, WaitForSeconds and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        const float Step = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static HashSet<string> pressed = new HashSet<string>();
        static int frameCount;
        internal static string nextScene;
        static bool loading;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float resumeAt; }

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        // Scenes are registered in build order, each with the code that builds it.
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        internal static bool HasScene(string name) { return scenes.Any(s => s.Key == name); }

        // A fresh start: no objects, no scenes, time at zero, PlayerPrefs read again from their file.
        public static void Reset()
        {
            foreach (var o in Objects) Destroy(o);
            scenes.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            pressed.Clear();
            nextScene = null;
            Time.time = 0;
            Time.timeScale = 1;
            Application.platform = RuntimePlatform.Android;
            PlayerPrefs.Reload();
        }

        // A button or key name, down in the next frame only.
        public static void Press(string name) { pressed.Add(name); }

        public static void Type(string text)
        {
            if (TouchScreenKeyboard.current == null) Debug.Log("No on-screen keyboard is open");
            else TouchScreenKeyboard.current.text += text;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - Step / 2; t += Step) Frame();
        }

        /// <summary>
        /// The order differs from Unity's loop. Here FixedUpdate runs once per frame after Update,
        /// coroutines and Invoke, and triggers come after LateUpdate. Unity runs FixedUpdate and
        /// physics triggers before Update, on a fixed step.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            // Always 1/60 times timeScale, where Unity measures the real frame time.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = pressed;
            pressed = new HashSet<string>();
            foreach (var b in Behaviours(false))
            {
                b.started = true;
                Call(b, "Start");
            }
            Broadcast("Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frameCount > r.frame && Time.time >= r.resumeAt) Resume(r);
            }
            foreach (var call in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.Item1) Call(call.Item1, call.Item2);
            }
            Broadcast("FixedUpdate");
            Broadcast("LateUpdate");
            Triggers();
            if (nextScene != null) LoadScene();
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToList())
                .OfType<MonoBehaviour>().Where(b => b.enabled && b.started == started).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (var b in Behaviours(true))
                if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
        }

        static void LoadScene()
        {
            string name = nextScene;
            nextScene = null;
            foreach (var o in Objects) if (!Kept(o)) Destroy(o);
            // Built objects wake once the whole scene stands, their fields set.
            loading = true;
            scenes.First(s => s.Key == name).Value();
            loading = false;
            foreach (var b in Find(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => !b.awoken).ToList()) Wake(b);
            foreach (var b in Find(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => b.enabled).ToList())
                Call(b, "OnLevelWasLoaded", scenes.FindIndex(s => s.Key == name));
        }

        static bool Kept(GameObject o) { return o.kept || o.transform.parent != null && Kept(o.transform.parent.gameObject); }

        internal static void Destroy(Object target)
        {
            if (!target) return;
            target.destroyed = true;
            if (target is Component)
            {
                ((Component)target).gameObject.components.Remove((Component)target);
                return;
            }
            var go = (GameObject)target;
            objects.Remove(go);
            go.transform.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.Children) Destroy(child.gameObject);
        }

        internal static IEnumerable<Object> Find(Type type)
        {
            foreach (var o in Objects.Where(o => o.activeInHierarchy))
            {
                if (type.IsInstanceOfType(o)) yield return o;
                foreach (var c in o.components.Where(type.IsInstanceOfType)) yield return c;
            }
        }

        internal static void Enable(GameObject go)
        {
            foreach (var c in go.components.ToList()) Wake(c);
            foreach (var child in go.transform.Children)
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || loading) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        // Engine messages are found by name, public or not; an exception is logged, as the engine does.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = Tuple.Create(b.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length) return null;
            try { return method.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine r)
        {
            var www = r.body.Current as WWW;
            // Blocks the whole loop until the answer arrives. In Unity, a yielded WWW lets frames
            // go on until it is done.
            if (www != null) www.Wait();
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.Log(e); more = false; }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            var wait = r.body.Current as WaitForSeconds;
            r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }

        // OnTriggerEnter goes to both objects when two enabled colliders begin to overlap.
        static void Triggers()
        {
            // Any two enabled colliders on different objects fire, with no Rigidbody or isTrigger
            // needed as in Unity. OnTriggerStay and OnTriggerExit are never sent.
            var colliders = Find(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.Centre - b.Centre).magnitude >= a.radius + b.radius) continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    SendTo(a.gameObject, "OnTriggerEnter", b);
                    SendTo(b.gameObject, "OnTriggerEnter", a);
                }
            touching = now;
        }

        static void SendTo(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Call(b, message, arg);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// Any name counts as a button. Unity throws for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }

    public static class Application
    {
        // The device the game runs on: Android unless the host is started with another.
        public static RuntimePlatform platform { get; set; }

        // The scene is built at the end of the frame; an unknown name loads nothing.
        public static void LoadLevel(string name)
        {
            if (Engine.HasScene(name)) Engine.nextScene = name;
            else Debug.Log("Level '" + name + "' is not in the build and can't be loaded");
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept in memory; Save writes them to PlayerPrefs.txt in the working folder.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FileName))
                    foreach (var line in File.ReadAllLines(FileName).Select(l => l.Split('\t')))
                        values[line[0]] = line[1] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }

        /// <summary>
        /// Values reach the file only through Save. Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A real HTTP POST; a coroutine that yields it waits for the answer.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> answer;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { answer = Post(url, postData, headers); }

        static async Task<string> Post(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                var response = await client.SendAsync(request);
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                Debug.Log("WWW error: " + e.Message);
                return "";
            }
        }

        internal void Wait() { answer.Wait(); }

        public string text { get { return answer.Result; } }
    }
}
