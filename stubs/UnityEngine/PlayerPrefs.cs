// Stand-in for the Unity engine: saved settings (kept in memory), the log and the clock.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// Save does nothing in this stub, so values last only while the process runs, unlike
        /// Unity, which writes them to disk.
        /// </summary>
        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    // Follows the host's frames.
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.now; } }
    }
}
