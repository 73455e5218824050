// Part of the plain engine stand-in (not Unity): Debug, Time, Application, PlayerPrefs, SceneManager, JsonUtility, Android and device statics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { if (EngineHost.ShowLogs) Console.WriteLine(Text(message)); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        /// <summary>
        /// A warning is printed the same way as a plain message, and only when EngineHost.ShowLogs
        /// is set, whereas Unity logs it as a warning.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { EngineHost.LogError(Text(message)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Time
    {
        /// Seconds of game time: each frame the host steps adds deltaTime.
        public static float time { get { return (float)EngineHost.time; } }
        /// <summary>
        /// Every frame counts as exactly 1/30 of a second, whatever time really passes, whereas
        /// Unity measures each frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 30; } }
        public static int frameCount { get { return EngineHost.frame; } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string persistent, streaming;

        /// A folder of this run: a new temp folder unless the host sets one.
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null) persistent = Directory.CreateTempSubdirectory("engine-").FullName;
                Directory.CreateDirectory(persistent);
                return persistent;
            }
            set { persistent = value; }
        }

        /// Unless the host sets it: the first folder named StreamingAssets up from the current or the program's folder.
        public static string streamingAssetsPath
        {
            get
            {
                if (streaming != null) return streaming;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "StreamingAssets"))) return streaming = Path.Combine(d.FullName, "StreamingAssets");
                return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");
            }
            set { streaming = value; }
        }

        /// <summary>
        /// This stub always reports a local network connection, whereas Unity reports the device's
        /// actual network state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The stub only sets a flag for the host to read and nothing exits here, whereas a Unity
        /// player quits.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
        /// <summary>
        /// The URL is only written to the log and nothing is opened, whereas Unity opens it outside
        /// the player.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    /// Values are kept in PlayerPrefs.txt under persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (path == file) return values;
            file = path;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] kv = line.Split('\t');
                    if (kv.Length == 2) values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key)
        {
            float f;
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
        }

        internal static void Clear()
        {
            if (file != null && File.Exists(file)) File.Delete(file);
            file = null;
            values = null;
        }
    }

    /// Unity's JsonUtility.ToJson: public and [SerializeField] fields, base class first, of plain values,
    /// enums (as numbers), [Serializable] classes and structs, arrays and List<T>; a null string is "".
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, 0);
            return sb.ToString();
        }

        static void WriteObject(StringBuilder sb, object obj, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Serial.Fields(obj.GetType()))
            {
                Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                // Fields that hold Unity objects, alone or in an array or list, are left out of
                // the JSON entirely, whereas Unity writes them as instance ID references.
                if (typeof(Object).IsAssignableFrom(t)) continue;
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.FieldType, f.GetValue(obj), depth + 1);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, Type t, object v, int depth)
        {
            if (t == typeof(string)) WriteString(sb, (string)v ?? "");
            else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
            else if (t.IsEnum || t == typeof(char)) sb.Append(Convert.ToInt64(v));
            else if (t == typeof(float) || t == typeof(double))
            {
                string s = t == typeof(float) ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : ((double)v).ToString("R", CultureInfo.InvariantCulture);
                sb.Append(s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s);
            }
            else if (t.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (t.IsArray || t.IsGenericType)
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                int i = 0;
                if (v != null)
                    foreach (object x in (IEnumerable)v)
                    {
                        if (i++ > 0) sb.Append(',');
                        WriteValue(sb, e, x, depth);
                    }
                sb.Append(']');
            }
            else if (depth > 10) sb.Append("{}");
            else WriteObject(sb, v ?? New(t), depth);
        }

        // Like Unity, a null nested object is written as a new one.
        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    /// There is no Android device here: calls do nothing; typed calls give the type's default ("" for a string,
    /// an inert object for an AndroidJavaObject).
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public void CallStatic(string methodName, params object[] args) { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(methodName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            // No movie plays; the path is logged and true is returned at once, whereas Unity plays
            // the movie on a handheld device.
            Debug.Log("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// No input devices: no key is down and nothing touches the screen.
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always reported as 1280 by 720, whereas Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only the built-in layer names are found; any other name gives -1, whereas Unity also
        /// finds layers defined in the project.
        /// </summary>
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName); }
    }

    /// With no camera projection, a screen point is taken as a world point.
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    public class TextEditor
    {
        /// What Copy put on the (stand-in) clipboard.
        internal static string clipboard;
        public string text;

        public void OnFocus() { }
        public void Copy() { clipboard = text; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    /// A load happens at the end of the frame: the old scene's objects but DontDestroyOnLoad ones go,
    /// then EngineHost.SceneLoading fills the new one.
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(EngineHost.activeScene); }

        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName, null); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.BuildScenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in EngineHost.BuildScenes.");
                return;
            }
            LoadScene(EngineHost.BuildScenes[sceneBuildIndex]);
        }

        /// Loaded (progress 0.9) at once; it becomes the active scene at the end of a frame once allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { progress = 0.9f };
            EngineHost.RequestScene(sceneName, op);
            return op;
        }
    }
}
