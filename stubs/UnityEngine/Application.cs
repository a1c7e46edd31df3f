// Stand-in for Unity's Application, Time, Debug, Screen, SystemInfo, PlayerPrefs, Resources, their enums and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>
        /// Android by default and a writable field, where Unity's Application.platform is a
        /// read-only property of the running player.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>Set by the host (default ReachableViaLocalAreaNetwork).</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>Set by the host (default "PersistentData" beside the running assembly); the folder is created on read.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        /// <summary>Takes effect at the end of the frame (a registered scene, else an error is printed).</summary>
        public static void LoadLevel(int index) { Host.RequestLoad(index, null); }
        public static void LoadLevel(string name) { Host.RequestLoad(-1, name); }

        public static void Quit()
        {
            // Only sets a flag the host can read; the process keeps running, unlike Unity, which
            // closes the player.
            Host.QuitRequested = true;
            Host.Show("app", "quit");
        }

        /// <summary>
        /// Only prints the URL; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Host.Show("url", url); }
    }

    /// <summary>The simulated clock: every frame lasts Host.FrameSeconds.</summary>
    public static class Time
    {
        /// <summary>
        /// A fixed length for every frame, where Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return Host.FrameSeconds; } }
        /// <summary>
        /// Follows the simulated clock, not the wall clock that Unity's value counts.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Host.clock; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Show("log", Text(message)); }
        public static void LogError(object message) { Host.Show("error", Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields with fixed defaults, where Unity's Screen.width and height are read-only
        /// properties giving the device's resolution.
        /// </summary>
        public static int width = 640;
        public static int height = 1136;
    }

    public static class SystemInfo
    {
        /// <summary>As an Android device reports it.</summary>
        public static string operatingSystem = "Android OS 4.4.2 / API-19 (KOT49H/1234567)";
    }

    /// <summary>Kept in persistentDataPath/shared_prefs/PlayerPrefs.json (a sub-folder, as Android keeps them apart
    /// from the app's files); loaded on first use, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "shared_prefs", "PlayerPrefs.json"); } }

        static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string[]>();
                return prefs;
            }
        }

        internal static void Forget() { prefs = null; }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        static void Set(string key, string type, string value)
        {
            Prefs[key] = new[] { type, value };
            // Every change is written to the file at once; Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        static string Get(string key, string type)
        {
            string[] entry;
            return Prefs.TryGetValue(key, out entry) && entry[0] == type ? entry[1] : null;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "int");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "float");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key)) Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Files under the "Resources" folder beside the running assembly: .txt gives a TextAsset,
    /// .png / .jpg a Texture2D; null when there is none. The same path gives the same object.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (cache.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
                asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
            else
            {
                foreach (string ext in new[] { ".png", ".jpg" })
                    if (File.Exists(file + ext))
                    {
                        var tex = new Texture2D(0, 0);
                        tex.LoadImage(File.ReadAllBytes(file + ext));
                        asset = tex;
                        break;
                    }
            }
            if (asset != null) asset.name = Path.GetFileName(path);
            cache[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
