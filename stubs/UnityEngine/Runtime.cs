// Stand-ins for the game engine's runtime services: Time, Input, Application, Debug, Screen, SystemInfo,
// PlayerPrefs, Resources, TextAsset, WWW, scene loading and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        private static float s_fTimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }

        public static float timeScale
        {
            get { return s_fTimeScale; }
            set { s_fTimeScale = value; }
        }

        internal static void Advance(float realDelta)
        {
            // There is no upper limit on a frame here. Unity caps each frame's deltaTime at
            // Time.maximumDeltaTime, which is a third of a second by default.
            deltaTime = realDelta * s_fTimeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = 0f;
            s_fTimeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        // Not engine API: the host's way to press a key; GetKeyDown is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            s_pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_down.UnionWith(s_pressed);
            s_pressed.Clear();
        }

        internal static void Reset()
        {
            s_pressed.Clear();
            s_down.Clear();
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        // Not engine API: what the stand-in did for OpenURL and Quit.
        public static string lastOpenedURL;
        public static bool isQuit;

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            if (isQuit)
            {
                return;
            }
            EngineLoop.QuitAll();
            isQuit = true;
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            lastOpenedURL = null;
            isQuit = false;
        }
    }

    public static class Debug
    {
        // Not engine API: where log lines go (nowhere unless the host sets it).
        public static TextWriter Writer = TextWriter.Null;

        public static void Log(object message)
        {
            Writer.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Writer.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Writer.WriteLine("Error: " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Writer.WriteLine("Exception: " + exception);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed numbers that only the host or SetResolution change. Unity reads the real
        /// window or display size, and SetResolution there takes effect only once the current frame
        /// is finished.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static bool fullScreen = true;
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Host " + Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        // Stable for this machine, as the device's identifier is.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    // Kept in memory; written through to FilePath when the host sets one.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_dValues = new Dictionary<string, string>();
        private static string s_strFilePath;

        // Not engine API: the file the prefs are kept in; setting it loads what the file holds.
        public static string FilePath
        {
            get { return s_strFilePath; }
            set
            {
                s_strFilePath = value;
                s_dValues.Clear();
                if (value != null && File.Exists(value))
                {
                    foreach (string line in File.ReadAllLines(value))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                        {
                            s_dValues[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
            }
        }

        public static IDictionary<string, string> All
        {
            get { return new SortedDictionary<string, string>(s_dValues, StringComparer.Ordinal); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int result;
            // A value stored with SetString that parses as a number is returned here, so "42"
            // gives 42. Unity keeps ints and strings apart, so its GetInt would give defaultValue
            // for that key.
            return s_dValues.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return s_dValues.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static bool HasKey(string key)
        {
            return s_dValues.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            s_dValues.Clear();
            Save();
        }

        public static void Save()
        {
            if (s_strFilePath == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in All)
            {
                text.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            }
            File.WriteAllText(s_strFilePath, text.ToString());
        }

        private static void Set(string key, string value)
        {
            s_dValues[key] = value;
            // Each set writes the whole file at once. Unity keeps changes in memory until Save or
            // a normal quit.
            Save();
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char next = s[++i];
                    result.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
                }
                else
                {
                    result.Append(s[i]);
                }
            }
            return result.ToString();
        }
    }

    public class TextAsset : Object
    {
        private readonly string m_strText;

        public TextAsset(string text)
        {
            m_strText = text;
        }

        public string text
        {
            get { return m_strText; }
        }

    }

    public static class Resources
    {
        private static readonly string[] EXTENSIONS = { ".csv", ".txt", ".json", ".bytes" };
        private static readonly Dictionary<string, GameObject> s_dPrefabs = new Dictionary<string, GameObject>();

        // The folder Resources.Load reads files from, beside the built game.
        private static readonly string s_strRootFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Not engine API: a new prefab asset registered under path (replacing an earlier one). It is kept
        // out of the scene: no callbacks, not found by Find; objects parented under it are assets too.
        public static GameObject NewPrefab(string path)
        {
            int slash = path.LastIndexOf('/');
            GameObject prefab = new GameObject(path.Substring(slash + 1), false);
            prefab.m_isAsset = true;
            s_dPrefabs[path] = prefab;
            return prefab;
        }

        public static Object Load(string path)
        {
            GameObject prefab;
            if (s_dPrefabs.TryGetValue(path, out prefab))
            {
                return prefab;
            }
            // Only these four extensions are tried, in this order. Unity also loads other text
            // types, such as .xml or .yaml, as TextAsset.
            foreach (string extension in EXTENSIONS)
            {
                string file = Path.Combine(s_strRootFolder, path + extension);
                if (File.Exists(file))
                {
                    // A new TextAsset is made on each call, so two loads of one path give objects
                    // that differ under ==. Unity returns the same loaded asset each time.
                    TextAsset asset = new TextAsset(File.ReadAllText(file));
                    asset.name = Path.GetFileName(path);
                    return asset;
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        internal static void Reset()
        {
            s_dPrefabs.Clear();
        }
    }

    public static class WWW
    {
        // Escapes as a form does: a space becomes '+'.
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame: the scene's objects are dropped and the host builds the new one.
        public static void LoadScene(string sceneName)
        {
            EngineLoop.LoadScene(sceneName);
        }
    }
}
