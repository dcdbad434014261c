// Stand-in for Unity's runtime services: settings, Time, Input, Debug, Application, Screen, PlayerPrefs
// (a file in persistentDataPath), JsonUtility (hands on to Newtonsoft.Json), Resources (files under
// Resources/, blank sprites, prefab templates), audio, particles, TextMesh and the phone (AndroidJava*).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>The one settings file (settings.json, or the file PROGRAM_SETTINGS names); relative paths are relative to it.</summary>
    public static class EngineSettings
    {
        public static string DataRoot, PersistentDataPath, Version = "1.0.0";
        public static Dictionary<string, string> HostMap = new Dictionary<string, string>();

        static EngineSettings()
        {
            var file = Environment.GetEnvironmentVariable("PROGRAM_SETTINGS") ?? Locate(Environment.CurrentDirectory) ?? Locate(AppDomain.CurrentDomain.BaseDirectory);
            var dir = file != null ? Path.GetDirectoryName(Path.GetFullPath(file)) : Environment.CurrentDirectory;
            var json = file != null ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            string P(string key, string def) => Path.GetFullPath(Path.Combine(dir, (string)json[key] ?? def));
            DataRoot = P("dataRoot", ".");
            PersistentDataPath = P("persistentDataPath", "persistent");
            Version = (string)json["version"] ?? Version;
            HostMap = json["hostMap"]?.ToObject<Dictionary<string, string>>() ?? HostMap;
            Environment.SetEnvironmentVariable("PROGRAM_FILE_DIALOG", (string)json["fileDialogPath"] ?? "");
        }
        static string Locate(string d)
        {
            for (; d != null; d = Path.GetDirectoryName(d))
                if (File.Exists(Path.Combine(d, "settings.json"))) return Path.Combine(d, "settings.json");
            return null;
        }
        public static string MapUrl(string url)
        {
            var u = new Uri(url);
            return HostMap.TryGetValue(u.Authority, out var to) || HostMap.TryGetValue(u.Host, out to) ? u.Scheme + "://" + to + u.PathAndQuery : url;
        }
    }

    public static class Time
    {
        public static float time, deltaTime = Engine.Step;
        public static int frameCount;
    }

    public enum KeyCode { None, Escape }
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        public static void Press(KeyCode k) => s_down.Add(k);
        public static bool GetKeyDown(KeyCode k) => s_down.Contains(k);
    }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;
        public void Log(string tag, object message) { if (logEnabled) Engine.Print(tag + ": " + message); }
        public void Log(object message) { if (logEnabled) Engine.Print(message?.ToString()); }
    }
    public static class Debug
    {
        public static Logger unityLogger = new Logger();
        public static void Log(object m) => unityLogger.Log(m);
    }

    public enum SystemLanguage { Chinese = 6, ChineseSimplified = 40 }
    public static class Application
    {
        public static string persistentDataPath => EngineSettings.PersistentDataPath;
        public static string streamingAssetsPath => Path.Combine(EngineSettings.DataRoot, "StreamingAssets");
        public static string dataPath => EngineSettings.DataRoot;
        public static string version => EngineSettings.Version;
        /// <summary>
        /// Fixed values here: systemLanguage is always ChineseSimplified and the screen below
        /// always 720 by 1280, whatever machine runs the program.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static void OpenURL(string url) => Engine.Print("Application.OpenURL " + url);
        public static void Quit() { Engine.Print("Application.Quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class PlayerPrefs
    {
        internal static string s_file;
        static Dictionary<string, object> s_values = new Dictionary<string, object>();
        static Dictionary<string, object> Values
        {
            get
            {
                var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (f != s_file)
                {
                    s_file = f;
                    s_values = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f)) : new Dictionary<string, object>();
                }
                return s_values;
            }
        }
        static T Get<T>(string k, T d) => Values.TryGetValue(k, out var v) ? (T)Convert.ChangeType(v, typeof(T)) : d;
        /// <summary>
        /// Every Set rewrites the whole file at once, where Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string k, object v) { Values[k] = v; Save(); }
        public static int GetInt(string k, int d = 0) => Get(k, d);
        public static float GetFloat(string k, float d = 0) => Get(k, d);
        public static string GetString(string k, string d = "") => Get(k, d);
        public static void SetInt(string k, int v) => Set(k, v);
        public static void SetFloat(string k, float v) => Set(k, v);
        public static void SetString(string k, string v) => Set(k, v);
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(s_file, JsonConvert.SerializeObject(s_values, Formatting.Indented));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings { ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { SerializeCompilerGeneratedMembers = false } };
        /// <summary>
        /// Newtonsoft.Json also fills public properties and dictionaries, which Unity's JsonUtility
        /// skips, and needs no [Serializable] on nested classes.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, s_settings);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }
    /// <summary>Missing art: a blank placeholder that keeps its path as its name.</summary>
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(EngineSettings.DataRoot, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            var key = path + "|" + type.Name;
            if (s_cache.TryGetValue(key, out var o) && o != null) return o;
            // A sprite or audio clip is made for any path, file or not, where Unity's
            // Resources.Load gives null for a missing asset.
            if (type == typeof(Sprite)) o = new Sprite { name = path };
            else if (type == typeof(AudioClip)) o = new AudioClip { name = Path.GetFileName(path) };
            else if (path.StartsWith("prefabs/", StringComparison.OrdinalIgnoreCase) && (type == typeof(Object) || type == typeof(GameObject)))
            {
                var go = new GameObject(Path.GetFileName(path), true);
                Engine.PrefabTable(path.Substring(8), go);
                o = go;
            }
            else
            {
                var dir = Path.GetDirectoryName(Path.Combine(Root, path));
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Concat(Directory.GetFiles(dir, Path.GetFileName(path))).FirstOrDefault() : null;
                if (file != null && (type == typeof(Object) || type == typeof(TextAsset))) o = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return s_cache[key] = o;
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T)) as T).Where(x => x != null).ToArray();
        }
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since nothing here plays the clip to its end, unlike
        /// Unity, where a non-looping clip stops by itself.
        /// </summary>
        public void Play() { isPlaying = clip != null; if (clip != null) Engine.Print("[audio] play " + clip.name + (loop ? " (loop)" : "")); }
        public void Stop() => isPlaying = false;
    }

    public partial class ParticleSystem : Component
    {
        public void Play() => Engine.Print("[particles] " + name + " play");
        public void Stop() { }
    }

    public partial class TextMesh : Component { public string text = ""; }

    /// <summary>The phone: each call is printed readably and answers a plain value.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal string m_desc;
        public AndroidJavaObject(string className, params object[] args)
        {
            m_desc = args.Length == 0 ? className : string.Join(" ", args.Select(Describe));
        }
        internal static string Describe(object a) => a is AndroidJavaObject o ? o.m_desc : a is object[] arr ? string.Join(" ", arr.Select(Describe)) : Convert.ToString(a);
        public void Call(string method, params object[] args) => Engine.Print("[device] " + method + (args.Length > 0 ? " " + Describe(args) : ""));
        public T Call<T>(string method, params object[] args) { Call(method, args); return Answer<T>(method, args); }
        public T CallStatic<T>(string method, params object[] args) => Answer<T>(method, args);
        public T GetStatic<T>(string field) => Answer<T>(field, new object[0]);
        /// <summary>
        /// No Java is called: an object answer describes its name or arguments, a bool is always
        /// true, a string empty, anything else its default.
        /// </summary>
        static T Answer<T>(string name, object[] args)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("") { m_desc = name.StartsWith("ACTION_") ? name.Substring(7) : args.Length > 0 ? Describe(args) : name };
            if (typeof(T) == typeof(bool)) return (T)(object)true;
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default;
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Operations are complete from the start, so a coroutine waiting on one goes on at its
        /// next resume, where Unity finishes loads over later frames.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
