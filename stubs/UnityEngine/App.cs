// Stand-in for Unity's engine (no drawing): Debug, PlayerPrefs, Application, Screen, SystemInfo, Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) => Write(message);
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception exception) => Write("Exception: " + exception);

        static void Write(object message)
        {
            // Messages go to standard error and are dropped while logEnabled is off, where Unity
            // writes them to its console and log file.
            if (unityLogger.logEnabled) Console.Error.WriteLine(message);
        }
    }

    // Kept in <UNITY_DATA_DIR, default PlayerData>/PlayerPrefs.json, written on every change.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static Store store;
        static string file;

        static Store S
        {
            get
            {
                string f = Path.GetFullPath(Path.Combine(Application.Setting("UNITY_DATA_DIR") ?? "PlayerData", "PlayerPrefs.json"));
                if (f != file)
                {
                    file = f;
                    store = File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), options) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            DeleteKey(key);
            S.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            DeleteKey(key);
            S.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            S.strings[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (S.ints.Remove(key) | S.floats.Remove(key) | S.strings.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            S.ints.Clear();
            S.floats.Clear();
            S.strings.Clear();
            Save();
        }

        public static void Save()
        {
            var s = S;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(s, options));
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
        /// <summary>
        /// Always reports a local network, unlike Unity, which reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// The working directory, where Unity gives the game's data folder.
        /// </summary>
        public static string dataPath => Directory.GetCurrentDirectory();

        // The stand-ins' settings come from the environment; an empty value counts as unset.
        internal static string Setting(string name)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? null : v;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size of 750 by 1334, where Unity reports the real screen.
        /// </summary>
        public static int width => 750;
        public static int height => 1334;
    }

    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        /// <summary>
        /// Always "PC", unlike Unity, which names the device's model.
        /// </summary>
        public static string deviceModel => "PC";
        public static string deviceUniqueIdentifier => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(deviceName))).ToLowerInvariant();
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // The game imports this namespace but loads no scene.
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Playables
{
    // The game imports this namespace but plays no timeline.
    public class PlayableDirector : Behaviour
    {
    }
}
